/*
 * Shows a saved birth profile and the panchang values a web service computes for it. When the page
 * appears it needs a network connection, and it loads its data once unless appear is cleared.
 * setData reads the profile JSON from the application properties and fills the header labels. It
 * then calls setPanchang and passes the profile to vbasic. setPanchang posts the profile with the
 * selected language index, parses the reply and puts each named value, passed through the language
 * lookup, into its label.
 */
using torsaTro.Gen_Classes;
using torsaTro.Models;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace torsaTro.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PanchangDetails : ContentPage
    {
        /// <summary>
        /// Set true at the end of setData, so that OnAppearing does not reload the page when the
        /// user comes back to it.
        /// </summary>
        public bool appear;

        /// <summary>
        /// Replaced by a freshly deserialized profile on each setData call.
        /// </summary>
        torsatro bd = new torsatro();

        public PanchangDetails()
        {
            InitializeComponent();
            clsGen.CurrentPage = "PanchangDetails";
        }

        async System.Threading.Tasks.Task startindicator()
        {
            activity.IsRunning = true;
            activity.IsEnabled = true;
            activity.IsVisible = true;
            // The short await yields to the UI loop so the spinner can draw before the calls that
            // follow, none of which are awaited.
            await System.Threading.Tasks.Task.Delay(200);
        }

        void stopindicator()
        {
            activity.IsEnabled = false;
            activity.IsVisible = false;
            activity.IsRunning = false;
        }

        public void share()
        {

        }

        protected override async void OnAppearing()
        {
            // Without a connection the page shows an alert and returns, and appear stays false, so
            // the next appearance tries to load again.
            if (clsGen.NetConnected == false)
            {

                await DisplayAlert("Kundli Chakra 2023", "Internet Required", "Ok");
                return;
            }

            if (appear == false)
            {
                setData();
            }

        }

        /// <summary>
        /// Order matters: the spinner starts first, then labels are translated, the profile is
        /// read, the panchang is filled and vbasic is set, and only then are appear marked and the
        /// spinner stopped.
        /// </summary>
        public async void setData()
        {
            await startindicator();

            clsLanguage lang = new clsLanguage();

            // Translation of the grid's labels is skipped when English is the default, since the
            // XAML text is used as it is.
            if (clsAppSettings.DefaultLanguage != language.English)
                lang.LoadLanguage(mainGrid);


            // The "bd" key must already be in Application.Current.Properties, or this indexer
            // throws.
            bd = JsonConvert.DeserializeObject<torsatro>(Xamarin.Forms.Application.Current.Properties["bd"].ToString());

            lblname.Text = bd.Name;

            lblBirthDate.Text = clsGen.getDateTime(bd.Date, bd.Month, bd.Year, bd.Hour, bd.Minutes, bd.Seconds);

            lblBirthPlace.Text = bd.Place + ", " + bd.City + ", " + bd.Country;

            // Together these three labels read as one tuple, e.g. lat 28.6, long 77.2, zone 5.5
            // gives "( 28.6, 77.2, 5.5 )".
            lblLatitude.Text = "( " + bd.Lattitude + ", ";
            lblLongitude.Text = bd.Longitude + ", ";
            lblTimezone.Text = bd.TimeZone + " )";

            setPanchang(bd);
            vbasic.SetValues(bd);

            appear = true;

            stopindicator();

            return;

        }

        private void setPanchang(torsatro bd)
        {
            var data = JsonConvert.SerializeObject(bd);

            // The lang query value is the index of the selected language, so the service returns
            // text for that language.
            string response = clsApi.PostApijson("panchang/getPanchangDetails?lang=" + clsGen.getselectLangIndex().ToString(), data, "https://api.astrology.example/", false);

            JContainer jo;
            try
            {
                // If the reply cannot be parsed, the method returns and leaves the panchang labels
                // as they were, and setData carries on.
                jo = (JContainer)JsonConvert.DeserializeObject(response);
            }
            catch (JsonReaderException jex)
            {
                return;
            }
            catch (Exception ex)
            {
                return;
            }
            // Re-parsed as a JObject so that each value below can be found by its top-level
            // property name.
            var response_main = JObject.Parse(jo.ToString());

            // The token names must match the reply's keys exactly, including the spelling
            // "Titi_Endign_Time"; a missing key yields null.
            lblVikram.Text = clsLanguage.getLanguageString((string)response_main.SelectToken("Vikram_Samvat"));
            lblSaka.Text = clsLanguage.getLanguageString((string)response_main.SelectToken("Saka_Samvat"));
            lblMonth.Text = clsLanguage.getLanguageString((string)response_main.SelectToken("Month"));
            lblPaksha.Text = clsLanguage.getLanguageString((string)response_main.SelectToken("Paksha"));

            lblSunsunrise.Text = clsLanguage.getLanguageString((string)response_main.SelectToken("Sun_At_Sunrise"));
            lblMoonsunrise.Text = clsLanguage.getLanguageString((string)response_main.SelectToken("Moon_At_Sunrise"));

            lblSunbirth.Text = clsLanguage.getLanguageString((string)response_main.SelectToken("Sun_At_Birth"));
            lblMoonbirth.Text = clsLanguage.getLanguageString((string)response_main.SelectToken("Moon_At_Birth"));

            lblTithisunrise.Text = clsLanguage.getLanguageString((string)response_main.SelectToken("Tithi_At_Sunrise"));
            lblTithiending.Text = clsLanguage.getLanguageString((string)response_main.SelectToken("Titi_Endign_Time"));
            lblTithibirth.Text = clsLanguage.getLanguageString((string)response_main.SelectToken("Tithi_At_Birth"));

            lblNaksunrise.Text = clsLanguage.getLanguageString((string)response_main.SelectToken("Nak_At_Sunrise"));
            lblNakending.Text = clsLanguage.getLanguageString((string)response_main.SelectToken("Nak_Ending_Time"));
            lblNakbirth.Text = clsLanguage.getLanguageString((string)response_main.SelectToken("Nak_At_Birth"));

            lblYogasunrise.Text = clsLanguage.getLanguageString((string)response_main.SelectToken("Yoga_At_Sunrise"));
            lblYogaending.Text = clsLanguage.getLanguageString((string)response_main.SelectToken("Yoga_Ending_Time"));
            lblYogabirth.Text = clsLanguage.getLanguageString((string)response_main.SelectToken("Yoga_At_Birth"));

            lblKaransunrise.Text = clsLanguage.getLanguageString((string)response_main.SelectToken("Karan_At_Sunrise"));
            lblKaranending.Text = clsLanguage.getLanguageString((string)response_main.SelectToken("Karan_Ending_Time"));
            lblKaranabirth.Text = clsLanguage.getLanguageString((string)response_main.SelectToken("Karan_At_Birth"));

        }


        private void setAvkahda(torsatro bd)
        {
        }

        private void Quickshow_ChangeData(object sender, EventArgs e)
        {
            // Runs the whole load again, including a new service request, whatever the value of
            // appear.
            setData();
        }
    }
}
