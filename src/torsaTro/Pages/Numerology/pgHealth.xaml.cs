/*
 * Shows health predictions on a numerology page. On its first appearance it checks connectivity,
 * then reads a JSON prediction list cached in application properties and fills the labels from it;
 * when opened for name matching, it clears the heading labels instead.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace torsaTro.Pages.Numerology
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class pgHealth : ContentPage
    {
        /// <summary>
        /// Set only after loading has run, so a failed connectivity check lets the next appearance
        /// try again.
        /// </summary>
        bool appear;
        bool openfromMatch;

        public string[] text
        {
            get
            {
                // Adds a period after the first label's text.
                return new string[] { lbltext.Text + ".", lbltext2.Text };
            }
        }

        public pgHealth()
        {
            InitializeComponent();
        }

        public pgHealth(bool matchbyname)
        {
            InitializeComponent();
            // The argument's value is not read: calling this constructor always selects the match
            // path.
            openfromMatch = true;
        }

        protected override void OnAppearing()
        {
            if (!appear)
            {
                if (!torsaTro.Gen_Classes.clsGen.NetConnected)
                {
                    DisplayAlert("Kundli Chakra 2023", "Internet Required to Continue", "Ok");
                    return;
                }
                if (!openfromMatch)
                {
                    appearPage();
                } else
                {
                    appearMatchPage();
                }
                appear = true;
            }
        }

        private void appearMatchPage()
        {
                    try {
                        // A missing key throws here and leaves the labels as they are.
                        string pred = Application.Current.Properties["Prediction"].ToString();
                        lblh.Text = "";
                        lblh2.Text = "";
           
                    }
                    catch(Exception) {

                    }

         
        }

        public void appearPage()
        {
            string pred = "";
            try
            {
                pred = Application.Current.Properties["Prediction"].ToString();
            }
            catch(Exception)
            {
                // If the cached prediction is missing, it is fetched and the key is read again; a
                // second failure escapes appearPage uncaught.
                torsaTro.Gen_Classes.clsNumerology.getnumPRedictionres();
                pred = Application.Current.Properties["Prediction"].ToString();
            }

            try
            {
                lblh.Text = torsaTro.Gen_Classes.clsLanguage.getLanguageString("Health");
                torsaTro.Models.bdshort objography = (torsaTro.Models.bdshort)Xamarin.Forms.Application.Current.Properties["NumerologyInput"];

                // String.Contains is ordinal and case-sensitive, so only types containing
                // lowercase "health" are kept.
                List<torsaTro.Models.clsnumprediction> lst = JsonConvert.DeserializeObject<List<torsaTro.Models.clsnumprediction>>(pred).Where(x => x.type.Contains("health")).ToList();
                lst.ForEach(x =>
                {
                    // Each prediction is appended on its own line; the appear flag stops a second
                    // pass from repeating them.
                    lbltext.Text += x.prediction + "\n";
                }
                );
             
            }
            catch (Exception)
            {

            }
        }
    }
}
