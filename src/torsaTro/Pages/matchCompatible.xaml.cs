/*
 * Shows a compatibility verdict. Each time the page appears it reads the "bdMM" JSON from the
 * application properties and posts it to match/getCompatible with the selected language index. It
 * then puts the response's "result" value in a label. Two small helpers show and hide the shared
 * loading page.
 */
using torsaTro.Gen_Classes;
using torsaTro.Interfaces;
using torsaTro.Models;
using Newtonsoft.Json;
using RestSharp;
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace torsaTro.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class matchCompatible : ContentPage
    {
        /// <summary>
        /// Replaced from the stored JSON on every appearance.
        /// </summary>
        public clsTorsatroMM bdMM;
        public matchCompatible()
        {
            InitializeComponent();
            clsGen.CurrentPage = "matchCompatible";
            lblHeading.Text = clsLanguage.getLanguageString("Compatibility");

        }

        /// <summary>
        /// Shows the shared loading page through the platform service.
        /// </summary>
        void startindicator()
        {
            DependencyService.Get<IActivityIndicator>().ShowLoadingPage("Loading...");
        }

        void stopindicator()
        {
            DependencyService.Get<IActivityIndicator>().HideLoadingPage();
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            setData();
        }

        public void setData()
        {
            // "bdMM" must already be stored as JSON; a missing key throws. Re-serialising the
            // object sends only clsTorsatroMM's fields.
            bdMM = JsonConvert.DeserializeObject<clsTorsatroMM>(Application.Current.Properties["bdMM"].ToString());

            string jsonResult = JsonConvert.SerializeObject(bdMM);
            // The response must be a flat JSON object of string values, or it cannot be read into
            // a Dictionary<string, string>.
            Dictionary<string, string> pairs = JsonConvert.DeserializeObject<Dictionary<string, string>>(clsApi.PostApijson("match/getCompatible?lang=" + clsGen.getselectLangIndex(), jsonResult, "https://api.astrology.example/", false));

            // A response without a "result" key throws KeyNotFoundException.
            lblCompatibilityResult.Text = pairs["result"];
        }
    }
}
