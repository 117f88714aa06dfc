/*
 * Shows this year's prediction, read as a JSON string array from the application property
 * "DailyPrediction". On first appearance, if online, appearPage fills that property through
 * clsPredictions when it is missing, then sets the heading and result labels.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using torsaTro.Gen_Classes;
using Newtonsoft.Json;

namespace torsaTro.Pages.Numerology
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class pgYearlyPred : ContentPage

    {
        /// <summary>
        /// Becomes true only after the labels are filled, so a failed or offline load retries on
        /// the next appearance.
        /// </summary>
        bool appear = false;
        public string[] text
        {
            get { return new string[] { lblHeading.Text, lblRes.Text }; }
        }
        public pgYearlyPred()
        {
            InitializeComponent();
        }
        protected override void OnAppearing()
        {
            if (!appear){
                if (!clsGen.NetConnected) { DisplayAlert("Kundli Chakra 2023", "Internet Required to Continue", "Ok"); return; }
                appearPage();
            }
        }
        public void appearPage()
        {
            try
            {
                    // Reading the key only probes for it; a missing key throws and the catch
                    // fetches the predictions.
                    string str = Application.Current.Properties["DailyPrediction"].ToString();
                
            }
            catch (Exception e)
            {
                torsaTro.AstroClasses.clsPredictions.getDailyPredictionres();
            }
            try
            {
                string[] resultArr = JsonConvert.DeserializeObject<string[]>(Application.Current.Properties["DailyPrediction"].ToString());
                DateTime curDT = DateTime.Now;
                lblHeading.Text = clsLanguage.getLanguageString("The Year") + " " +   curDT.Year.ToString() + clsLanguage.getLanguageString(" for You");
                
                // Index 2 of the stored array holds the yearly text.
                lblRes.Text = resultArr[2];

                appear = true;
            }
            catch (Exception e)
            {
            }

        }
    }
}
