/*
 * Loads and shows upcoming transit aspects for a chart, once per page instance. On first
 * appearance, setData builds a torsatro record from the JSON stored under "bd" in application
 * properties, or from the current time and fixed defaults when none is stored. It adds the transit
 * place from clsGen, posts the record to the aspects API through getResult, and binds the returned
 * list to lstAspects. The appear flag keeps later appearances from repeating the request.
 */
using System;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using torsaTro.Gen_Classes;
using torsaTro.Models;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace torsaTro.Pages.Transit
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TransitAspects : ContentPage
    {
        ObservableCollection<clsTransitAspects> obcoll = new ObservableCollection<clsTransitAspects>();
        /// <summary>
        /// Public flag, set after the first setData call, so returning to the page does not reload
        /// the list.
        /// </summary>
        public bool appear = false;
        public TransitAspects()
        {
            InitializeComponent();
            lblheading.Text= clsLanguage.getLanguageString("Upcoming period in your life as per Transit and Planetry Aspects");
            this.BindingContext = this;
        }

        protected override void OnAppearing()
        {
            if (!appear)
            {
                // setData is async void, so it runs only up to its first await and then returns
                // here; appear is set while loading is still going on.
                setData();
                appear = true;
            }
        }
        async void setData()
        {
            DateTime date = DateTime.Now;
            if (!appear)
            {
                DependencyService.Get<Interfaces.IActivityIndicator>().ShowLoadingPage("Loading...");
                // Yields once before the synchronous work and network call that follow.
                await Task.Delay(100);

                torsatro bd = null;
                if (clsGen.CheckPropertiesContains("bd"))
                {
 
                    bd = Newtonsoft.Json.JsonConvert.DeserializeObject<torsatro>(Application.Current.Properties["bd"].ToString());
                    // Stored birth data without a transit date takes the current moment as the
                    // transit time, and its birth fields are kept as stored.
                    if (String.IsNullOrEmpty(bd.TransitDate))
                    {
                        bd.TransitDate = date.Day.ToString();
                        bd.TransitMonth = date.Month.ToString();
                        bd.TransitYear = date.Year.ToString();
                        bd.TransitHour = date.Hour.ToString();
                        bd.TransitMinutes = date.Minute.ToString();
                        bd.TransitSeconds = date.Second.ToString();
                    }
                }
                else
                {
                    // With no stored data, the birth and transit moments are both the current
                    // time, with fixed coordinates and time zone plus the app's ayanamsha and
                    // rahuketu settings.
                    bd = new torsatro();
                    bd.Date = date.Day.ToString();
                    bd.Month = date.Month.ToString();
                    bd.Year = date.Year.ToString();
                    bd.Hour = date.Hour.ToString();
                    bd.Minutes = date.Minute.ToString();
                    bd.Seconds = date.Second.ToString();
                    bd.Lattitude = "28.40N";
                    bd.Longitude = "77.13E";
                    bd.TimeZone = "5.30";
                    bd.ayanmasa = clsAppSettings.Ayanamsha;
                    bd.rahuketu = clsAppSettings.rahuketu;
                    bd.WarTimeHour = 0;
                    bd.WarTimeMin = 0;
                    bd.WartimeSign = "0";

                    bd.TransitDate = date.Day.ToString();
                    bd.TransitMonth = date.Month.ToString();
                    bd.TransitYear = date.Year.ToString();
                    bd.TransitHour = date.Hour.ToString();
                    bd.TransitMinutes = date.Minute.ToString();
                    bd.TransitSeconds = date.Second.ToString();
                }
                placeList pl = clsGen.getTransitPlace();
                // Each coordinate is its value joined with its sign, the same shape as the default
                // strings above.
                bd.TransitLongitude = pl.longitude + pl.longsign;
                bd.TransitLattitude = pl.latitude + pl.latsign;
                bd.TransitTimeZone = pl.Timezone;
                bd.TransitCity = pl.cityname;
                bd.TransitPlace = pl.placename;
                bd.TransitCountry = pl.country;

                try
                {
                    String res = getResult(bd);
                    // If the call or the parsing throws, the exception is swallowed and the list
                    // keeps its previous source.
                    obcoll = Newtonsoft.Json.JsonConvert.DeserializeObject<ObservableCollection<clsTransitAspects>>(res);
                    lstAspects.ItemsSource = obcoll;
                }
                catch (Exception)
                {
                }
            }

            // Runs on every path, including when the loading block was skipped.
            clsGen.stopindicator();
        }

        String getResult(torsatro bd)
        {
            String json= Newtonsoft.Json.JsonConvert.SerializeObject(bd);
            // The lang query value is the index of the selected language.
            String res = clsApi.PostApijson("Transit/aspectTransit?lang="+clsGen.getselectLangIndex().ToString(), json, "https://api.example/", false);
            return res;

        }
    }
}
