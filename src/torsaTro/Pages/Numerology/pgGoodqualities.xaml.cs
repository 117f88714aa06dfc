/*
 * Fills the numerology page with good-quality and drawback predictions, loading them only on the
 * first appearance that passes a network check. Prediction JSON comes from the "Prediction"
 * application property, which clsNumerology fills if the key is absent. The JSON is deserialized,
 * split by type markers, and appended line by line to two labels. The text property pairs fixed
 * headings with the current label contents.
 */
using torsaTro.Gen_Classes;
using torsaTro.Models;
using Newtonsoft.Json;
using RestSharp;
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace torsaTro.Pages.Numerology
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class pgGoodqualities : ContentPage
    {
        /// <summary>
        /// Builds a four-item array that alternates a heading with its label text; the
        /// good-qualities text gets a trailing period.
        /// </summary>
        public string[] text
        {
            get
            {
                return new string[]
                {
                    "Good Qualities", lbltext.Text+ ".", "Drawbacks", lbltextdraw.Text
                };
            }
        }
        #region basiic

        public pgGoodqualities()
        {
            InitializeComponent();
        }

        protected override void OnAppearing()
        {
            // If the network check fails, appear stays false, so the next appearance retries the
            // load.
            if (!appear)
            {
                #region check net

                if (!torsaTro.Gen_Classes.clsGen.NetConnected)
                {
                    DisplayAlert("Kundli Chakra 2023", "Internet Required to Continue", "Ok");
                    return;
                }

                #endregion check net

                appearPage();
                appear = true;
            }
        }

        #endregion basiic

        bool appear = false;

        public void appearPage()
        {
            string result = "";
            try
            {
                // Reading a missing key throws, so the catch fetches the predictions and then
                // reads the key again.
                result = Application.Current.Properties["Prediction"].ToString();
            }
            catch (Exception)
            {
                clsNumerology.getnumPRedictionres();
                result = Application.Current.Properties["Prediction"].ToString();
            }
            try
            {
                lblh1.Text = clsLanguage.getLanguageString("Good Qualities");
                lblh2.Text = clsLanguage.getLanguageString("Drawbacks");
                bdshort data = (bdshort)Application.Current.Properties["NumerologyInput"];
                var lst = JsonConvert.DeserializeObject<List<clsnumprediction>>(result);
                // Contains matches any type that includes "qg" or "qd", not only an exact value.
                var good = lst.Where(x => x.type.Contains("qg")).ToList();
                var bad = lst.Where(x => x.type.Contains("qd")).ToList();
                good.ForEach(x =>
                {
                    // Texts are appended, so a second load would duplicate them; the appear flag
                    // prevents that.
                    lbltext.Text += x.prediction + "\n";
                });
                bad.ForEach(x =>
                {
                    lbltextdraw.Text += x.prediction + "\n";
                });
            }
            catch (Exception ex)
            {
            }
        }
    }
}
