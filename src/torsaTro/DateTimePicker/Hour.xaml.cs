using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace torsaTro.DateTimePicker
{
    /// <summary>
    /// Picker panel for the hour (0 to 23): bdnew shows it over its form and reads the tapped button's Text
    /// from the btnHourChange event.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Hour : NumberPanel
    {
        public Hour()
        {
            InitializeComponent();
            AddButtons(grdValues, 24, (sender, e) => btnHourChange?.Invoke(sender, e));
        }
        public event System.EventHandler btnHourChange;
    }
}
