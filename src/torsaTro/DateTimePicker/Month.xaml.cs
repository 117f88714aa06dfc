/*
 * A month-picker view that turns its button clicks into four events for the host. Cancel passes
 * the original sender on. Next and previous send the view itself. A clicked month button is
 * highlighted light green, and the earlier selection is cleared, before the month event fires.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace torsaTro.DateTimePicker
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Month : ContentView
    {
        /// <summary>
        /// Track which month button is highlighted, so only one stays green at a time.
        /// </summary>
        Button btnPrevious, btnCurrent;
        public Month()
        {
            InitializeComponent();
        }
        #region Events Handler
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
                // Sends this view and empty arguments rather than the clicked button.
                btnNextChange(this, System.EventArgs.Empty);
            }
        }

        private void btnPrevious_Click(object sender, System.EventArgs e)
        {
            if (btnPreviousChange != null)
            {
                btnPreviousChange(this, System.EventArgs.Empty);
            }
        }
        #endregion
        public event System.EventHandler btnMonthChange;
        public event System.EventHandler btnNextChange;
        public event System.EventHandler btnPreviousChange;
        public event System.EventHandler btnClose;
        private void Button_Clicked(object sender, System.EventArgs e)
        {
            Button month = (Button)sender;
            btnCurrent = month;
            btnCurrent.BackgroundColor = Color.LightGreen;
            // On the first click there is no earlier selection, so the clicked button becomes it,
            // and the next check then finds them equal.
            if (btnPrevious == null)
            {
                btnPrevious = month;
                btnPrevious.BackgroundColor = Color.LightGreen;
            }
            // Clicking a different month resets the old button to transparent. Clicking the same
            // month again leaves it green.
            if (btnPrevious != btnCurrent)
            {
                btnPrevious.BackgroundColor = Color.Transparent;
                btnPrevious = month;
            }
            // Subscribers receive the clicked Button as sender, so they can tell which month was
            // chosen.
            if (btnMonthChange != null)
            {
                btnMonthChange(sender, e);
            }
        }
    }
}
