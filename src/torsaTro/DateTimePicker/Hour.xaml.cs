using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace torsaTro.DateTimePicker
{
    /// <summary>
    /// Picker panel for the hour (0 to 23), in the form of Date and Month: bdnew shows it over
    /// its form and reads the tapped button's Text from the btnHourChange event.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Hour : ContentView
    {
        Button btnPrevious, btnCurrent;
        public Hour()
        {
            InitializeComponent();
            // Six buttons a row, in order from 0.
            for (int i = 0; i < 24; i++)
            {
                var btn = new Button
                {
                    Text = i.ToString(),
                    Padding = 0,
                    BackgroundColor = Color.Transparent,
                    FontSize = Device.GetNamedSize(NamedSize.Medium, typeof(Button)),
                    HorizontalOptions = LayoutOptions.CenterAndExpand,
                    VerticalOptions = LayoutOptions.Center
                };
                btn.Clicked += Button_Clicked;
                grdValues.Children.Add(btn, i % 6, i / 6);
            }
        }
        public event System.EventHandler btnHourChange;
        public event System.EventHandler btnPreviousChange;
        public event System.EventHandler btnClose;

        /// <summary>
        /// Raised by the Ok button.
        /// </summary>
        private void btnCancel(object sender, System.EventArgs e)
        {
            if (btnClose != null)
            {
                btnClose(sender, e);
            }
        }

        private void btnNext_Click(object sender, System.EventArgs e)
        {
            if (btnNextChange != null)
            {
                btnNextChange(this, System.EventArgs.Empty);
            }
        }
        public event System.EventHandler btnNextChange;

        private void btnPrevious_Click(object sender, System.EventArgs e)
        {
            if (btnPreviousChange != null)
            {
                btnPreviousChange(this, System.EventArgs.Empty);
            }
        }

        private void Button_Clicked(object sender, System.EventArgs e)
        {
            Button btnClicked = (Button)sender;
            btnCurrent = btnClicked;
            btnCurrent.BackgroundColor = Color.LightGreen;
            if (btnPrevious == null)
            {
                btnPrevious = btnClicked;
                btnPrevious.BackgroundColor = Color.LightGreen;
            }
            if (btnPrevious != btnCurrent)
            {
                btnPrevious.BackgroundColor = Color.Transparent;
                btnPrevious = btnClicked;
            }
            // The host gets the pressed button as sender and reads its Text.
            if (btnHourChange != null)
            {
                btnHourChange(sender, e);
            }
        }
    }
}
