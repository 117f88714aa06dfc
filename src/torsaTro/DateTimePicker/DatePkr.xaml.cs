using System;
using System.Linq;
using System.Threading.Tasks;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace torsaTro.DateTimePicker
{
    /// <summary>
    /// Date picker popup over the Date, Month and Year views. It opens on the view given by popup
    /// (0 date, 1 month, 2 year); picking runs date, then month, then year, and the year choice
    /// or Ok closes it. date, month and year hold the chosen values (the month as its number).
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DatePkr : PopupPage
    {
        TaskCompletionSource<string> taskCompletionSource = new TaskCompletionSource<string>();
        public Task PopupClosedTask => taskCompletionSource.Task;

        public string date, month, year;

        public DatePkr(string date, string month, string year, int popup)
        {
            InitializeComponent();
            this.date = date;
            this.month = month;
            this.year = year;
            dateview.IsVisible = popup == 0;
            monthview.IsVisible = popup == 1;
            yearview.IsVisible = popup == 2;
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            taskCompletionSource.TrySetResult("Ok");
        }

        void close()
        {
            taskCompletionSource.TrySetResult("Ok");
            if (PopupNavigation.Instance.PopupStack.Contains(this))
            {
                PopupNavigation.Instance.RemovePageAsync(this, true);
            }
        }

        void view_btnClose(object sender, EventArgs e)
        {
            close();
        }

        async void dateview_btnDateChange(object sender, EventArgs e)
        {
            date = ((Button)sender).Text;
            await Task.Delay(500);
            dateview.IsVisible = false;
            monthview.IsVisible = true;
        }

        void dateview_btnNextChange(object sender, EventArgs e)
        {
            dateview.IsVisible = false;
            monthview.IsVisible = true;
        }

        async void monthview_btnMonthChange(object sender, EventArgs e)
        {
            // ClassId holds the month number, 1 to 12.
            month = ((Button)sender).ClassId;
            await Task.Delay(500);
            monthview.IsVisible = false;
            yearview.IsVisible = true;
        }

        void monthview_btnNextChange(object sender, EventArgs e)
        {
            monthview.IsVisible = false;
            yearview.IsVisible = true;
        }

        void monthview_btnPreviousChange(object sender, EventArgs e)
        {
            monthview.IsVisible = false;
            dateview.IsVisible = true;
        }

        void yearview_btnYearChange(object sender, EventArgs e)
        {
            year = ((Button)sender).Text;
            close();
        }

        void yearview_btnPreviousChange(object sender, EventArgs e)
        {
            yearview.IsVisible = false;
            monthview.IsVisible = true;
        }
    }
}
