/*
 * Shows a grid of 28 consecutive years in a popup and pages through them with buttons or swipes.
 * LoadValues writes the years into buttons btn1 to btn28 in order, and each paging handler works
 * out the new first year from the text now on btn1 or btn28, so the button text is the only record
 * of the visible range. Clicking a year highlights it, clears the earlier highlight and raises
 * btnYearChange, while the other handlers just forward events to subscribers.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Rg.Plugins.Popup.Pages;

namespace torsaTro.DateTimePicker
{
    [XamlCompilation(XamlCompilationOptions.Compile)]

    public partial class Yearpopup : PopupPage
    {
        /// <summary>
        /// Button highlighted by the last year click; null until the first click.
        /// </summary>
        private Button btnPrevious;
        private Button btnCurrent;
        public event EventHandler btnYearChange;
        public event EventHandler btnNextChange;
        public event EventHandler btnPreviousChange;
        public event EventHandler btnClose;
        public Yearpopup()
        {
            InitializeComponent();
            DateTime now = DateTime.Now;
            // Starting 27 years back puts the current year on btn28, so a current year Y fills
            // Y-27 through Y.
            LoadValues(now.Year - 27);
        }
        private void LoadValues(int year)
        {
            // Buttons btn1 to btn28 must exist, since a missing name makes the cast yield null and
            // setting Text throws.
            for (int i = 1; i < 29; i++)
            {              
                ((Button)FindByName("btn" + i)).Text = year.ToString();
                year++;
            }
          }
        private void btnCancel(object sender,EventArgs e)
        {
            if (btnClose != null)

                btnClose(sender, e);
        }
        private void previousbtn_click(object sender, EventArgs e)
        {
            int btnClick = Convert.ToInt32(btn1.Text);
            // Subtracting 28 shows the years just before btn1 with no overlap: btn1 at 50 loads 22
            // to 49.
            LoadValues(btnClick - 28);
        }
        private void nextbtn_Click(object sender, EventArgs e)
        {
            var btnClick = Convert.ToInt32(btn28.Text);
            LoadValues(btnClick + 1);
        }
        private void SwipeGestureRecognizer_Swiped(object sender, SwipedEventArgs e)
        {
            int btnClick = 0;
            switch (e.Direction)
            {
                case SwipeDirection.Right:
                    btnClick = Convert.ToInt32(btn28.Text);
                    // Starting from btn28's own year makes it the new btn1, so swiped pages share
                    // one year; a left swipe uses btn1 minus 27 so the old first year becomes the
                    // new last.
                    LoadValues(btnClick);
                    break;
                case SwipeDirection.Left:
                    btnClick = Convert.ToInt32(btn1.Text);
                    LoadValues(btnClick -27);
                    break;

            }
        }
        /// <summary>
        /// Same paging as the other swipe handler with the directions swapped.
        /// </summary>
        void yearSwipe(object sender, SwipedEventArgs e)
        {
            int btnClick = 0;
            switch (e.Direction)
            {
                case SwipeDirection.Left:
                    btnClick = Convert.ToInt32(btn28.Text);
                    LoadValues(btnClick);
                    break;
                case SwipeDirection.Right:
                    btnClick = Convert.ToInt32(btn1.Text);
                    LoadValues(btnClick - 27);
                    break;

            }
        }
        private void btnPrevious_Click(object sender, EventArgs e)
        {
            if (btnPreviousChange != null)
            {
                // Subscribers receive the popup, not the tapped button, as sender.
                btnPreviousChange(this, EventArgs.Empty);
            }
        }
        private void btnNext_Click(object sender, EventArgs e)
        {
            if (btnNextChange != null)
            {
                btnNextChange(this, EventArgs.Empty);
            }
        }
        private void Button_Clicked(object sender, EventArgs e)
        {
            var selectedYearBtn = (Button)sender;
            btnCurrent = selectedYearBtn;
            btnCurrent.BackgroundColor = Color.LightGreen;
            // On the first click both fields point at the same button, so the reset below is
            // skipped; clicking the same button again keeps it green.
            if (btnPrevious == null)
            {
                btnPrevious = selectedYearBtn;
                btnPrevious.BackgroundColor = Color.LightGreen;
            }
            if (btnPrevious != btnCurrent)
            {
                btnPrevious.BackgroundColor = Color.Transparent;
                btnPrevious = selectedYearBtn;
                
            }
            if (btnYearChange != null)
            {
                // The clicked Button is passed as sender, so subscribers read the year from its
                // Text.
                btnYearChange(sender, e);
            }
        }
    }
}
