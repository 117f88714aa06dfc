using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace torsaTro.DateTimePicker
{
    /// <summary>
    /// Picker panel for the minutes (0 to 59): bdnew shows it over its form and reads the tapped button's Text
    /// from the btnMinutes event.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Minutes : NumberPanel
    {
        public Minutes()
        {
            InitializeComponent();
            AddButtons(grdValues, 60, (sender, e) => btnMinutes?.Invoke(sender, e));
        }
        public event System.EventHandler btnMinutes;
    }
}
