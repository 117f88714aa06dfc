/*
 * Shows married-life numerology predictions on a page. On the first appearance with a network
 * connection, it reads cached prediction JSON from the application properties, filters the entries
 * by the stored input's gender and appends each entry's text to a label.
 */
using torsaTro.Gen_Classes;
using torsaTro.Models;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;


namespace torsaTro.Pages.Numerology
{


    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class pgmarriedlife : ContentPage
    {

        /// <summary>
        /// This is set only after a successful load, so an appearance while offline is retried the
        /// next time the page appears.
        /// </summary>
        bool appear;
        public pgmarriedlife()
        {
            InitializeComponent();
        }



        public string[] text
        {
            get
            {
                // Returns one element: all accumulated label text plus a period.
                return new string[] { lbltext.Text + "."
                };
            }
        }



        protected override void OnAppearing()
        {
            if (!appear)
            {

                if (!clsGen.NetConnected)
                {
                    DisplayAlert("Kundli Chakra 2023", "Internet Required to Continue", "Ok");
                    return;
                }

                appearPage();
                appear = true;
            }
        }


        public void appearPage()
        {
            string prediction = "";
            try
            {
                // A missing key makes the indexer throw. The catch then calls
                // clsNumerology.getnumPRedictionres and reads again, and a second failure escapes
                // appearPage.
                prediction = Application.Current.Properties["Prediction"].ToString();
            }
            catch (Exception a)
            {
                clsNumerology.getnumPRedictionres();
                prediction = Application.Current.Properties["Prediction"].ToString();
            }
            try
            {
                this.lblh.Text = clsLanguage.getLanguageString("Married Life");
                var bn = (bdshort)Application.Current.Properties["NumerologyInput"];
                var rr = JsonConvert.DeserializeObject<List<clsnumprediction>>(prediction);
                List<clsnumprediction> data;
                // Gender "0" or "Male" selects the husband texts; any other value selects the wife texts.
                if (bn.gender == "0" || bn.gender == "Male")
                {
                    data = rr.Where(x => x.type.Contains("husband")).ToList();
                }
                else
                {
                    data = rr.Where(x => x.type.Contains("wife")).ToList();
                }

                data.ForEach(x =>
                {
                    // This appends to any existing label text, ending every prediction with a
                    // newline.
                    lbltext.Text += x.prediction + "\n";
                });
            }
            catch (Exception e)
            {

            }

        }


    }
}
