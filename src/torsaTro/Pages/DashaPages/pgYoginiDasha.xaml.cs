/*
 * Shows the yogini dasha view for stored birth data, or for the present moment when none is
 * stored. On its first appearance, and again when Quickshow_ChangeData fires, setData reads the
 * JSON saved under the "bd" application property. Where that gives nothing, it builds default data
 * from the current time, fixed coordinates and a fixed time zone. It then passes the data to
 * vbasic and puts a new viewYogniDasha in the scroll viewer, with a loading overlay around the
 * work.
 */
using torsaTro.ContentViews;
using torsaTro.Gen_Classes;
using torsaTro.Interfaces;
using torsaTro.Models;
using Newtonsoft.Json;
using System;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace torsaTro.Pages.DashaPages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class pgYoginiDasha : ContentPage
    {
        /// <summary>
        /// Set at the end of setData; once it is true, OnAppearing leaves the page unchanged, so
        /// returning to the page keeps the last view.
        /// </summary>
        bool blnAppear = false;
        public pgYoginiDasha()
        {
            InitializeComponent();
            clsGen.CurrentPage = GetType().Name;
        }

        protected override async void OnAppearing()
        {
            if(!blnAppear)
                setData();

        }

        void setData()
        {
            // startindicator is not awaited, so setData carries on at once while its short delay
            // runs separately.
            startindicator();

            torsatro bd = null;
            // The property is read only when the key exists, and a stored value that deserializes
            // to null also falls through to the defaults below.
            if (clsGen.CheckPropertiesContains("bd"))
                bd = JsonConvert.DeserializeObject<torsatro>(Application.Current.Properties["bd"].ToString());

            if (bd == null)
            {
                bd = new torsatro();
                var dt = DateTime.Now;
                bd.Date = dt.Day.ToString();
                bd.Month = dt.Month.ToString();
                bd.Year = dt.Year.ToString();
                bd.Hour = dt.Hour.ToString();
                bd.Minutes = dt.Minute.ToString();
                bd.Seconds = dt.Second.ToString();
                bd.Lattitude = "28.40N";
                bd.Longitude = "77.13E";
                bd.TimeZone = "5.30";
                bd.ayanmasa = clsAppSettings.Ayanamsha;
                bd.rahuketu = clsAppSettings.rahuketu;

                bd.WarTimeHour = 0;
                bd.WarTimeMin = 0;
                bd.WartimeSign = "0";

                // The transit fields repeat the birth moment and place, so with no stored data
                // both sets of values describe the same time.
                bd.TransitDate = dt.Day.ToString();
                bd.TransitMonth = dt.Month.ToString();
                bd.TransitYear = dt.Year.ToString();

                bd.TransitHour = dt.Hour.ToString();
                bd.TransitMinutes = dt.Minute.ToString();
                bd.TransitSeconds = dt.Second.ToString();

                bd.TransitLattitude = "28.40N";
                bd.TransitLongitude = "77.13E";
                bd.TransitTimeZone = "5.30";
            }
            vbasic.SetValues(bd);
            scrlvwr.Content = new viewYogniDasha() { Margin = new Thickness(10) };

            stopindicator();
            blnAppear = true;
        }

        void Quickshow_ChangeData(object sender, EventArgs e)
        {
            setData();
        }

        async void startindicator()
        {
            DependencyService.Get<IActivityIndicator>().ShowLoadingPage("Loading...");
            await Task.Delay(20);
        }

        void stopindicator()
        {
            DependencyService.Get<IActivityIndicator>().HideLoadingPage();
        }
    }
}
