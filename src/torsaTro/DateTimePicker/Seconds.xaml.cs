using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace torsaTro.DateTimePicker
{
    /// <summary>
    /// Picker panel for the seconds (0 to 59): bdnew shows it over its form and reads the tapped button's Text
    /// from the btnSeconds event.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Seconds : NumberPanel
    {
        public Seconds()
        {
            InitializeComponent();
            AddButtons(grdValues, 60, (sender, e) => btnSeconds?.Invoke(sender, e));
        }
        public event System.EventHandler btnSeconds;
    }
}
