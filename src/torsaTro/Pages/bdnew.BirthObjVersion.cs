/*
 * Runs a birth-details form. Each date, month, year, hour, minute or second button opens a picker
 * view seeded from the shared birthObj.DateofBirth. The picker's events write the chosen part back
 * into that same value. Close events apply the pick, queue the matching Bind call and then call
 * SaveDateTimeTolocal, while change events apply and bind without saving. Next and previous events
 * reopen the picker. A place picked in a search popup goes to MakeMap, and both submit handlers
 * need a non-empty name before opening twoDC with birthObj and a gender read from the radio
 * buttons.
 */
using torsaTro.Helpers;
using torsaTro.Helpers.DbHelpers;
using torsaTro.Models;
using Rg.Plugins.Popup.Extensions;
using System;
using System.Collections.Generic;
using Plugin.ContactService.Shared;
using System.Threading.Tasks;
using Plugin.Permissions;
using Plugin.Permissions.Abstractions;
using Supremes.Attribute;
using Supremes.Exceptions;
using Plugin.Media;
using Plugin.Media.Abstractions;
using SkiaSharp;
using Xamarin.Forms;
using Xamarin.Essentials;
using Xamarin.Forms.Xaml;
using torsaTro.Resources;
using Newtonsoft.Json;
using Microsoft.Win32;
using torsaTro.Pages;
namespace torsaTro.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class bdnew : ContentPage
    {
        #region public variable
        #endregion

        #region Constructor
        public bdnew()
        {
            InitializeComponent();
            // Bindings on this page resolve against a From2DCViewModel that receives this page's
            // Navigation, not against the page itself.
            this.BindingContext = new From2DCViewModel(Navigation);
        }
        #endregion

        #region private methods
        /// <summary>
        /// Appearing fires each time the page becomes visible, so SetCurrentLocation runs again
        /// whenever the user returns to this page.
        /// </summary>
        private void ContentPage_Appearing(object sender, EventArgs e)
        {
            this.SetCurrentLocation();
        }
        #endregion

        void imgHome_Tapped(object sender, EventArgs e)
        {
            // Assigning MainPage replaces the app's whole root page, so this page and any stack
            // beneath it are dropped rather than popped.
            Application.Current.MainPage = new listView();


        }

        void newbd_Tapped(object sender, EventArgs e)
        {
            Navigation.PushModalAsync(new manageSubscription());
        }

        void openButton_Tapped(object sender, EventArgs e)
        {

            Navigation.PushModalAsync(new loadPage());

        }

        void saveButton_Tapped(object sender, EventArgs e)
        {
            MethodActions();

        }
        public async void MethodActions()
        {
        }

        void btnDate_Clicked(object sender, EventArgs e)
        {
            // The view and its selectedDate are set on the UI thread; BindDate and the other Bind
            // calls in this file are queued there the same way.
            Device.BeginInvokeOnMainThread(() =>
            {
                dateview.IsVisible = true;
                dateview.selectedDate = birthObj.DateofBirth;
            });
        }
        async void dateview_btnClose(object sender, EventArgs e)
        {
            dateview.IsVisible = false;
            // A month of 0 or less is read as no pick. Closing then keeps the birth date and time.
            if (dateview.selectedmonth > 0)
            {
                // birthObj is updated before BindDate is queued, so SaveDateTimeTolocal below
                // already reads the new value even if the binding has not run yet.
                birthObj.DateofBirth = dateview.selectedDate;
                Device.BeginInvokeOnMainThread(() => { BindDate(); });
            }
            else
                return;

            // Only a picked date is stored.
            SaveDateTimeTolocal();
        }
        void dateview_btnNextChange(object sender, EventArgs e)
        {
            // Next does not shift the date by itself; it reopens the picker, which sets
            // selectedDate from birthObj.DateofBirth again.
            btnDate_Clicked(null, null);
        }

        /// <summary>
        /// Applies a pick the same way as the close handler but never calls SaveDateTimeTolocal.
        /// </summary>
        void dateview_btnDateChange(object sender, EventArgs e)
        {
            dateview.IsVisible = false;
            if (dateview.selectedmonth > 0)
            {
                birthObj.DateofBirth = dateview.selectedDate;
                Device.BeginInvokeOnMainThread(() => { BindDate(); });
            }
        }
        #region Month
        void btnMonth_Clicked(object sender, EventArgs e)
        {

            Device.BeginInvokeOnMainThread(() =>
            {
                Monthview.IsVisible = true;
                Monthview.selectedDate = birthObj.DateofBirth;
            });
        }
        async void Monthview_btnClose(object sender, EventArgs e)
        {
            Monthview.IsVisible = false;
            if (Monthview.selectedmonth > 0)
            {
                // The month moves by the gap between the picked and current month, and the year
                // stays the same. For example, 31 March with month 2 picked gives AddMonths(-1),
                // and because AddMonths clamps the day, the result is the last day of February.
                birthObj.DateofBirth = birthObj.DateofBirth.AddMonths(Monthview.selectedmonth - birthObj.DateofBirth.Month);
                Device.BeginInvokeOnMainThread(() => { BindMonth(); });
            }
            else
                return;
            SaveDateTimeTolocal();
        }
        void Monthview_btnNextChange(object sender, EventArgs e)
        {
            // Reopening the picker re-seeds it from the current birthObj.DateofBirth.
            btnMonth_Clicked(null, null);
        }

        void Monthview_btnMonthChange(object sender, EventArgs e)
        {
            Monthview.IsVisible = false;
            if (Monthview.selectedmonth > 0)
            {
                // Uses the same month-gap arithmetic as Monthview_btnClose, with the same day
                // clamping, but does not save.
                birthObj.DateofBirth = birthObj.DateofBirth.AddMonths(Monthview.selectedmonth - birthObj.DateofBirth.Month);
                Device.BeginInvokeOnMainThread(() => { BindMonth(); });
            }
        }

        void Monthview_btnPreviousChange(object sender, EventArgs e)
        {
            btnMonth_Clicked(null, null);
        }
        #endregion
        #region year
        void btnyear_Clicked(object sender, EventArgs e)
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                yearview.IsVisible = true;
                yearview.selectedDate = birthObj.DateofBirth;
            });
        }
        async void yearview_btnClose(object sender, EventArgs e)
        {
            yearview.IsVisible = false;
            // Year and month treat 0 as no pick, while the hour, minute and second handlers below
            // accept 0 because hour 0, minute 0 and second 0 are real values.
            if (yearview.selectedyear > 0)
            {
                // AddYears by the year gap keeps the month, day and time. The one exception is 29
                // February moved into a common year, which AddYears clamps to 28 February.
                birthObj.DateofBirth = birthObj.DateofBirth.AddYears(yearview.selectedyear - birthObj.DateofBirth.Year);
                Device.BeginInvokeOnMainThread(() => { BindYear(); });
            }
            else
                return;

            SaveDateTimeTolocal();
        }
        void yearview_btnNextChange(object sender, EventArgs e)
        {
            btnyear_Clicked(null, null);
        }

        void yearview_btnPreviousChange(object sender, EventArgs e)
        {
            btnyear_Clicked(null, null);
        }

        void yearview_btnYearChange(object sender, EventArgs e)
        {
            yearview.IsVisible = false;
            if (yearview.selectedyear > 0)
            {
                // Uses the same year-gap arithmetic as yearview_btnClose, but does not save.
                birthObj.DateofBirth = birthObj.DateofBirth.AddYears(yearview.selectedyear - birthObj.DateofBirth.Year);
                Device.BeginInvokeOnMainThread(() => { BindYear(); });
            }
        }
        #endregion

        #region Hour
        void btnHour_Clicked(object sender, EventArgs e)
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                hourview.IsVisible = true;
                hourview.selectedDate = birthObj.DateofBirth;
            });
        }
        async void hourview_btnClose(object sender, EventArgs e)
        {
            hourview.IsVisible = false;
            // Only a negative hour means no pick. For a pick from 0 to 23 the date does not
            // change: hour 14 with 9 picked gives AddHours(-5), and minutes and seconds stay as
            // they were.
            if (hourview.selectedhour >= 0)
            {
                birthObj.DateofBirth = birthObj.DateofBirth.AddHours(hourview.selectedhour - birthObj.DateofBirth.Hour);
                Device.BeginInvokeOnMainThread(() => { BindHour(); });
            }
            else
                return;

            SaveDateTimeTolocal();
        }
        void hourview_btnNextChange(object sender, EventArgs e)
        {
            btnHour_Clicked(null, null);
        }

        void hourview_btnHourChange(object sender, EventArgs e)
        {
            hourview.IsVisible = false;
            if (hourview.selectedhour >= 0)
            {
                // Uses the same hour-gap arithmetic as hourview_btnClose, but does not save.
                birthObj.DateofBirth = birthObj.DateofBirth.AddHours(hourview.selectedhour - birthObj.DateofBirth.Hour);
                Device.BeginInvokeOnMainThread(() => { BindHour(); });
            }

        }

        void hourview_btnPreviousChange(object sender, EventArgs e)
        {
            btnHour_Clicked(null, null);
        }
        #endregion
        #region minutes
        void btnMinutes_Clicked(object sender, EventArgs e)
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                minutesview.IsVisible = true;
                minutesview.selectedDate = birthObj.DateofBirth;
            });
        }
        async void minutesview_btnClose(object sender, EventArgs e)
        {
            minutesview.IsVisible = false;
            if (minutesview.selectedminutes >= 0)
            {
                // The minute changes by the gap to the pick. For example, minute 45 with 10 picked
                // gives AddMinutes(-35), and a pick from 0 to 59 keeps the same hour and date.
                birthObj.DateofBirth = birthObj.DateofBirth.AddMinutes(minutesview.selectedminutes - birthObj.DateofBirth.Minute);
                Device.BeginInvokeOnMainThread(() => { BindMinutes(); });
            }

            else
                return;

            SaveDateTimeTolocal();
        }
        void minutesview_btnNextChange(object sender, EventArgs e)
        {
            btnMinutes_Clicked(null, null);
        }

        void minutesview_btnMinutes(object sender, EventArgs e)
        {
            minutesview.IsVisible = false;
            if (minutesview.selectedminutes >= 0)
            {
                // Uses the same minute-gap arithmetic as minutesview_btnClose, but does not save.
                birthObj.DateofBirth = birthObj.DateofBirth.AddMinutes(minutesview.selectedminutes - birthObj.DateofBirth.Minute);
                Device.BeginInvokeOnMainThread(() => { BindMinutes(); });
            }
        }

        void minutesview_btnPreviousChange(object sender, EventArgs e)
        {
            btnMinutes_Clicked(null, null);
        }
        #endregion
        #region seconds
        void btnSeconds_Clicked(object sender, EventArgs e)
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                secondsview.IsVisible = true;
                secondsview.selectedDate = birthObj.DateofBirth;
            });
        }
        async void secondsview_btnClose(object sender, EventArgs e)
        {
            secondsview.IsVisible = false;
            if (secondsview.selectedseconds >= 0)
            {
                // The second changes by the gap to the pick. For example, second 5 with 50 picked
                // gives AddSeconds(45), and a pick from 0 to 59 keeps the same minute.
                birthObj.DateofBirth = birthObj.DateofBirth.AddSeconds(secondsview.selectedseconds - birthObj.DateofBirth.Second);
                Device.BeginInvokeOnMainThread(() => { BindSeconds(); });
            }

            else
                return;
            SaveDateTimeTolocal();
        }
        void secondsview_btnPreviousChange(object sender, EventArgs e)
        {
            btnSeconds_Clicked(null, null);

        }

        void secondsview_btnSeconds(object sender, EventArgs e)
        {
            secondsview.IsVisible = false;
            if (secondsview.selectedseconds >= 0)
            {
                // Uses the same second-gap arithmetic as secondsview_btnClose, but does not save.
                birthObj.DateofBirth = birthObj.DateofBirth.AddSeconds(secondsview.selectedseconds - birthObj.DateofBirth.Second);
                Device.BeginInvokeOnMainThread(() => { BindSeconds(); });
            }
        }
        #endregion

        async void btnSearchPlace_Clicked(object sender, EventArgs e)
        {
            var popups = new SearchPlacePopup();

            // The handler is attached before the popup is shown, so a place raised through
            // playerAdded reaches Onit_Selected.
            popups.playerAdded += Onit_Selected;

            // The popup is pushed on App.navPage, not on this page's Navigation.
            await App.navPage.PushModalAsync(popups);


        }

        async void getCurrentLocation_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Receives the Place raised by the popup's playerAdded event and hands it straight to
        /// MakeMap.
        /// </summary>
        void Onit_Selected(Place List)
        {
            MakeMap(List);
        }

        void Button_Clicked(object sender, EventArgs e)
        {
            // With an empty name, the handler focuses the name entry and shows a warning instead
            // of navigating.
            if (birthObj.Name.Length == 0)
            {
                entName.Focus();
                DisplayAlert("Warning", "Please Enter Name", "Ok");
            }
            else
            {
                // Recent data is saved only on this path; showKundli_Tapped opens the same page
                // without calling SaveReacentdataTofile.
                SaveReacentdataTofile();
                // Gender is Male if rbtnMale is checked, otherwise Female if rbtnFemale is
                // checked, otherwise Neutral.
                Navigation.PushAsync(new twoDC(birthObj, rbtnMale.IsChecked == true ? kundli.Male : rbtnFemale.IsChecked == true ? kundli.Female : kundli.Neutral));
            }
        }

        /// <summary>
        /// Runs the same name check and gender choice as Button_Clicked, but pushes twoDC modally
        /// and does not save recent data.
        /// </summary>
        void showKundli_Tapped(object sender, EventArgs e)
        {
            if (birthObj.Name.Length == 0)
            {
                entName.Focus();
                DisplayAlert("Warning", "Please Enter Name", "Ok");
            }

            else
                Navigation.PushModalAsync(new twoDC(birthObj, rbtnMale.IsChecked == true ? kundli.Male : rbtnFemale.IsChecked == true ? kundli.Female : kundli.Neutral));
        }
    }
}
