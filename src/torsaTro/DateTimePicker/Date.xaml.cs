using System;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace torsaTro.DateTimePicker
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Date : ContentView
    {
        public Date()
        {
            InitializeComponent();
        }
        public event System.EventHandler btnDateChange;
        private Button btnCurrent;
        private Button btnPrevious;

        private void btnNext_Click(System.Object sender, System.EventArgs e)
        {
            if (btnNextChange != null)
            {
                btnNextChange(sender, e);
            }
        }
        public event System.EventHandler btnNextChange;

        /// <summary>
        /// Raised by the Ok button.
        /// </summary>
        private void btnCancel(System.Object sender, System.EventArgs e)
        {
            if (btnClose != null)
            {
                btnClose(sender, e);
            }
        }
        public event System.EventHandler btnClose;


        // When the button is cliked, we match the pervious and current buttons to show user the current click
        /// <summary>
        /// Handles the Clicked event of the Button control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void Button_Clicked(System.Object sender, System.EventArgs e)
        {
            var btnClicked = (Button)sender;
            btnCurrent = btnClicked;
            btnCurrent.BackgroundColor = Color.LightGreen;
            // On the first press there is no earlier day, so the pressed button becomes its own
            // previous and the check below clears nothing.
            if (btnPrevious == null)
            {
                btnPrevious = btnClicked;
                btnPrevious.BackgroundColor = Color.LightGreen;
            }
            // Skipped when the same day is pressed twice, so its highlight stays on; otherwise the
            // old day is cleared before becoming the new previous.
            if (btnPrevious != btnCurrent)
            {
                btnPrevious.BackgroundColor = Color.Transparent;
                btnPrevious = btnClicked;
            }
            // The host gets the pressed day button as sender.
            if (btnDateChange != null)
            {
                btnDateChange(sender, e);
            }
        }
    }
}
