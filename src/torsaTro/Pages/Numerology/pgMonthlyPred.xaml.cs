/*
 * Shows this month's prediction: on first appearance with a network connection, it reads a JSON
 * string array stored in the application properties under "DailyPrediction", fetching it when
 * reading throws, and fills two labels from element 1. Without a connection it shows an alert and
 * tries again on the next appearance.
 */
using System;
using Newtonsoft.Json;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using static torsaTro.Gen_Classes.clsLanguage;
using static torsaTro.Gen_Classes.clsGen;

namespace torsaTro.Pages.Numerology
{
    [XamlCompilation(XamlCompilationOptions.Compile)]

    public partial class pgMonthlyPred : ContentPage
    {
        /// <summary>
        /// Set only after both labels are filled, so an offline visit or a failed parse retries on
        /// the next OnAppearing.
        /// </summary>
        bool appear = false;
        public pgMonthlyPred()
        {
            InitializeComponent();
        }

        protected override void OnAppearing()
        {
            if (!appear)
            {
                if (!Gen_Classes.clsGen.NetConnected)
                {
                    DisplayAlert("Kundli Chakra 2023", "Internet Required to Continue", "Ok");

                    return;
                }

                appearPage();
            }
        }

        public string[] text
        {
            get
            {
                // Heading text first, then the prediction body.
                return new string[] { lblthisMonth.Text, lblthiosmonthres.Text };
            }
        }

        public void appearPage()
        {
            DateTime dt = DateTime.Now;
            string ss = "";
            try
            {
                ss = Application.Current.Properties["DailyPrediction"].ToString();
            }
            catch (Exception)
            {
                // Not stored yet: fetched here, as the yearly page does.
                torsaTro.AstroClasses.clsPredictions.getDailyPredictionres();
                ss = Application.Current.Properties["DailyPrediction"].ToString();
            }

            try
            {
                string[] strPred = JsonConvert.DeserializeObject<string[]>(ss)[1].Split('.');
                // dt.Month runs 1 to 12, so March reads monthname[2].
                lblthisMonth.Text = getLanguageString("This Month") + " " + getLanguageString(monthname[dt.Month - 1]) + getLanguageString(" for You");
                lblthiosmonthres.Text = string.Join("\n", strPred);
                appear = true;
            }
            catch (Exception)
            {
            }
        }
    }
}
