/*
 * Shows numerology drawback predictions. On the first appearance with a network connection, it
 * reads the stored prediction JSON, keeps the entries whose type contains "qd", and appends each
 * prediction's text to the label.
 */
using System;
using System.Collections.Generic;
using System.Linq;


using Newtonsoft.Json;

using torsaTro.Models;
using torsaTro.Gen_Classes;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace torsaTro.Pages.Numerology
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class pgDrawbacks : ContentPage
    {
        /// <summary>
        /// This is set only after a connected first load, so a visit made offline tries again on
        /// the next appearance.
        /// </summary>
        bool appear = false;
        public pgDrawbacks()
        {
            InitializeComponent();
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
                // Not stored yet: built first, as the good-qualities page does.
                if (!App.Current.Properties.ContainsKey("Prediction")) clsNumerology.getnumPRedictionres();
                var J = App.Current.Properties["Prediction"].ToString();
                try
                {
                    var B = (bdshort)App.Current.Properties["NumerologyInput"];
                    List<clsnumprediction> model = JsonConvert.DeserializeObject<List<clsnumprediction>>(J);
                    // Each match adds its text plus a newline, so the label ends with a trailing
                    // line break.
                    model.Where(x => x.type.Contains("qd")).ToList().ForEach(x => { lbltext.Text += x.prediction + "\n"; });
                }
                catch (Exception)
                {

                }



                appear = true;

            }

        }
    }
}
