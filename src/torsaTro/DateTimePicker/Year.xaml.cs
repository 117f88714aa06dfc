/*
 * Fills a grid of 28 buttons with consecutive years, pages that range backward or forward by taps
 * and swipes, and highlights the tapped year. The button selection and the navigation and close
 * buttons are passed on to subscribers through events. The fields btnPrevious and btnCurrent carry
 * the highlight from one tap to the next.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace torsaTro.DateTimePicker
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Year : ContentView
    {
        Button btnPrevious, btnCurrent;
        public event EventHandler btnYearChange, btnNextChange, btnPreviousChange, btnClose;
        public Year()
        {
            InitializeComponent();

            DateTime date = DateTime.Now;
            // Starting 27 years back makes btn28 show the current year.
            LoadValues(date.Year - 27);
        }

        // method to load a 4 column x 7 row Button grid layout with sequential 'YEAR' values
        void LoadValues(int year)
        {
            // Buttons btn1 to btn28 must exist in the XAML; a missing name leaves value null and
            // the Text assignment throws.
            for (int i = 1; i < 29; i++)
            {
                var value = (Button)this.FindByName("btn" + i.ToString());
                value.Text = year.ToString();
                year++;
            }
        }

        private void btnCancel(object sender, EventArgs e)
        {
            if (btnClose!=null)
                btnClose(sender, e);
        }

        void previousbtn_click(object sender, EventArgs e)
        {
            int number = Convert.ToInt32(btn1.Text);
            // Pages back a full grid: if btn1 shows 2000, the grid becomes 1972 to 1999.
            LoadValues(number - 28);
        }

        void nextbtn_Click(object sender, EventArgs e)
        {
            int number = Convert.ToInt32(btn28.Text);
            // Continues right after the last year: 1999 in btn28 starts the grid at 2000.
            LoadValues(number + 1);
        }

        void SwipeGestureRecognizer_Swiped(object sender, SwipedEventArgs e)
        {
            int number = 0;
            switch (e.Direction)
            {
                case SwipeDirection.Right:

                    // Right swipe keeps btn28's year as the new btn1, so one year overlaps; a left
                    // swipe moves btn1's year to btn28.
                    number = Convert.ToInt32(btn28.Text);
                    LoadValues(number);

                    break;
                case SwipeDirection.Left:

                    number = Convert.ToInt32(btn1.Text);
                    LoadValues(number - 27);

                    break;
            }
        }

        void yearSwipe(object sender, SwipedEventArgs e)
        {
            int number = 0;
            switch (e.Direction)
            {
                case SwipeDirection.Right:

                    // Same paging as SwipeGestureRecognizer_Swiped, including the one-year
                    // overlap.
                    number = Convert.ToInt32(btn28.Text);
                    LoadValues(number);

                    break;
                case SwipeDirection.Left:

                    number = Convert.ToInt32(btn1.Text);
                    LoadValues(number - 27);

                    break;
            }
        }

        void btnPrevious_Click(object sender, EventArgs e)
        {
            if (btnPreviousChange != null)
                btnPreviousChange(this, EventArgs.Empty);

        }

        void btnNext_Click(object sender, EventArgs e)
        {
            if (btnNextChange != null)
                btnNextChange(this, EventArgs.Empty);

        }

        void Button_Clicked(object sender, EventArgs e)
        {
            var b = (Button)sender;
            // The highlight belongs to the Button, not to its year, so it stays on that position
            // after paging.
            btnCurrent = b; btnCurrent.BackgroundColor = Color.LightGreen;
            if (btnPrevious == null)
            { btnPrevious = b; btnPrevious.BackgroundColor = Color.LightGreen; }

            if (btnPrevious != btnCurrent)
            { btnPrevious.BackgroundColor = Color.Transparent; btnPrevious = b; }

            if (btnYearChange != null)
                btnYearChange(sender, e);
        }
    }
}
