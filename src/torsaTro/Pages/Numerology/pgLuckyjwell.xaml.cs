/*
 * On first appearance, lists in a label the numerology predictions whose type mentions lucky
 * jewels and stones, parsed from JSON kept in the application properties.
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
    public partial class pgLuckyjwell : ContentPage
    {
        /// <summary>
        /// Guards the one-time load so predictions are not appended again when the page reappears.
        /// </summary>
        bool appear = false;
        public pgLuckyjwell()
        {
            InitializeComponent();
        }
        protected override void OnAppearing()
        {
            if (appear == false)
            {
                if (clsGen.NetConnected == false)
                {
                    DisplayAlert("Kundli Chakra 2023", "Internet Required to Continue", "Ok");
                    // Returning before the flag is set means the next appearance shows the alert
                    // or retries the load.
                    return;
                }
                var apidata = Application.Current.Properties["Prediction"].ToString();
                try
                {
                    lblh.Text = clsLanguage.getLanguageString("Lucky Jewellery");
                    bdshort model = (bdshort)Application.Current.Properties["NumerologyInput"];

                    // Matching uses Contains, so any type holding "luckyjewelsandstones" is listed;
                    // each prediction ends with a newline.
                    var p = JsonConvert.DeserializeObject<List<clsnumprediction>>(apidata).Where(x => x.type.Contains("luckyjewelsandstones")).ToList();
                    p.ForEach(x =>
                    {
                        // Text is appended to the label's existing content, which is why the load
                        // must run only once.
                        lbltext.Text = lbltext.Text + x.prediction + "\n";
                    });
                }
                catch (Exception)
                {
                }
                // Set even after a swallowed exception, so a failed parse is not retried.
                appear = true;
            }
        }
    }
}
