/*
 * Shows a stored birth record and its Avakhda chart values on a Xamarin.Forms page. When the page
 * appears with a network connection and nothing is loaded yet, setData shows a spinner and
 * translates the grid if needed. It then reads the record from the application properties, fills
 * the header labels and sends the record to two web endpoints, Avakhda and Ghat. The Avakhda JSON
 * fields become label texts after a language lookup. The appear flag stops later appearances from
 * reloading, while the quick-show handler reloads every time.
 */
using torsaTro.Gen_Classes;
using torsaTro.Models;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Rg.Plugins.Popup.Services;

using System;
using System.Collections.Generic;
using System.Threading.Tasks;


using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace torsaTro.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class pgAvkahda : ContentPage
    {
        torsatro bd;
        /// <summary>
        /// Set to true only when setData reaches its end, so a load that throws partway leaves it
        /// false and the next appearance tries again.
        /// </summary>
        public Boolean appear = false;
        public pgAvkahda()
        {
            InitializeComponent();
            clsGen.CurrentPage = "pgAvkahda";


        }


        private async Task startindicator()
        {
            activity.IsRunning = true;
            activity.IsEnabled = true;
            activity.IsVisible = true;
            // The short await yields to the UI loop after the indicator is switched on and before
            // setData starts its synchronous work.
            await Task.Delay(200);
        }
        private void stopindicator()
        {
            activity.IsEnabled = false;
            activity.IsVisible = false;
            activity.IsRunning = false;
        }
        protected override async void OnAppearing()
        {
            // Without a connection the page only alerts and returns, and appear stays false, so
            // the check runs again on the next appearance.
            if (clsGen.NetConnected == false)
            {
                await DisplayAlert("Kundli Chakra 2023", "Internet Required", "Ok");
                return;
            }
            if (appear == false) { setData(); }
        }

        /// <summary>
        /// As async void it cannot be awaited by OnAppearing or the change handler, and its
        /// exceptions are not returned to those callers.
        /// </summary>
        public async void setData()
        {
            await startindicator();
            clsLanguage lang = new clsLanguage();
            // With English the grid keeps its XAML texts unchanged.
            if (clsAppSettings.DefaultLanguage != language.English)
                lang.LoadLanguage(mainGrid);

            // Requires the "bd" property to already hold a serialized torsatro; a missing key
            // throws here.
            bd = JsonConvert.DeserializeObject<torsatro>(Xamarin.Forms.Application.Current.Properties["bd"].ToString());

            lblname.Text = bd.Name;
            lblBirthDate.Text = clsGen.getDateTime(bd.Date, bd.Month, bd.Year, bd.Hour, bd.Minutes, bd.Seconds);
            lblBirthPlace.Text = bd.Place + ", " + bd.City + ", " + bd.Country;
            // Latitude, longitude and timezone are split over three labels that together read as
            // one tuple, for example "( 28.6, " then "77.2, " then "5.5 )".
            lblLatitude.Text = "( " + bd.Lattitude + ", ";
            lblLongitude.Text = bd.Longitude + ", ";
            lblTimezone.Text = bd.TimeZone + " )";
            vbasic.SetValues(bd);

            // The two requests run one after the other with the same record, and both finish
            // before appear is set.
            setAvkahda(bd);
            getGhat(bd);

            appear = true;
            stopindicator();

        }


        private void setAvkahda(torsatro bd)
        {
            String jsonData = JsonConvert.SerializeObject(bd);
            // The selected language index goes into the query string, so the server answers in
            // that language before each value is looked up again locally.
            String json = clsApi.PostApijson("AvakhdaChakra/getAvakhda?lang=" + clsGen.getselectLangIndex().ToString(), jsonData, "https://service.example/", false);

            JContainer jsonResult;
            try
            {
                // A response that is not valid JSON ends the method, and the Avakhda labels keep
                // whatever text they had before.
                jsonResult = (JContainer)JsonConvert.DeserializeObject(json);
            }
            catch (JsonReaderException) { return; }

            JObject oValue = JObject.Parse(jsonResult.ToString());

            lblVarna.Text = clsLanguage.getLanguageString((string)oValue.SelectToken("Varna"));
            lblVashya.Text = clsLanguage.getLanguageString((string)oValue.SelectToken("Vashya"));
            lblTara.Text = clsLanguage.getLanguageString((string)oValue.SelectToken("Tara"));
            lblYoni.Text = clsLanguage.getLanguageString((string)oValue.SelectToken("Yoni"));
            lblGrahamaitri.Text = clsLanguage.getLanguageString((string)oValue.SelectToken("Graha_Maitri"));
            lblGrahagana.Text = clsLanguage.getLanguageString((string)oValue.SelectToken("Graha_Gana"));
            lblBhakoot.Text = clsLanguage.getLanguageString((string)oValue.SelectToken("Bhakoot"));
            lblNadi.Text = clsLanguage.getLanguageString((string)oValue.SelectToken("Nadi"));
            lblYunja.Text = clsLanguage.getLanguageString((string)oValue.SelectToken("Yunja"));
            lblHansak.Text = clsLanguage.getLanguageString((string)oValue.SelectToken("Hansak"));

            lblJanamAlphabet.Text = clsLanguage.getLanguageString((string)oValue.SelectToken("Janam_Alphabet"));
            lblNamakshar.Text = clsLanguage.getLanguageString((string)oValue.SelectToken("Namakshar_Varga"));
            lblJanamRashiPaya.Text = clsLanguage.getLanguageString((string)oValue.SelectToken("Janam_Rashi_paya"));
            lblJanamNakPaya.Text = clsLanguage.getLanguageString((string)oValue.SelectToken("Janam_Nak_Paya"));
            lblJanamRashiLord.Text = clsLanguage.getLanguageString((string)oValue.SelectToken("Janam_Rashi_Lord"));
            lblJanamNak.Text = clsLanguage.getLanguageString((string)oValue.SelectToken("Janam_Nak_Charan"));
            lblJanamNakLord.Text = clsLanguage.getLanguageString((string)oValue.SelectToken("Janam_Nak_Lord"));




        }

        private void getGhat(torsatro bd)
        {
            String jsonData = JsonConvert.SerializeObject(bd);
            String json = clsApi.PostApijson("GhatChakra/getGhat?lang=" + clsGen.getselectLangIndex().ToString(), jsonData, "https://service.example/", false);
            // The first element of the status check decides the outcome, and "0" ends the method
            // before the body is parsed.
            if (clsApi.chkErrstatus(json)[0] == "0")
            { return; }

            var Ghat = JsonConvert.DeserializeObject<Dictionary<string, string>>(json);

        }

        /// <summary>
        /// Calls setData directly and skips the appear check, so this event always reloads the
        /// page.
        /// </summary>
        private void Quickshow_ChangeData(object sender, EventArgs e)
        {
            setData();
        }
    }
}
