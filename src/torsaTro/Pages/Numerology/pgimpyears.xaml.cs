/*
 * Shows the important-years numerology predictions. On first appearance it checks for a
 * connection, makes sure the prediction JSON is stored in application properties, then keeps
 * entries whose type contains "importantyears" and appends each to the label.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using torsaTro.Gen_Classes;
using torsaTro.Models;
using Newtonsoft.Json;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace torsaTro.Pages.Numerology {
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class pgimpyears : ContentPage {
        public pgimpyears() {
            InitializeComponent();
        }

        /// <summary>
        /// This is set only after a connected pass, so an offline visit shows the alert again next
        /// time.
        /// </summary>
        bool appear;
        protected override void OnAppearing() {

            if (!appear) {

                if (!clsGen.NetConnected) {
                    DisplayAlert("Kundli Chakra 2023", "Internet Required to Continue", "Ok");
                    return;
                }

                // Not stored yet: built first, as the good-qualities page does.
                if (!Application.Current.Properties.ContainsKey("Prediction")) clsNumerology.getnumPRedictionres();
                var predictions = Application.Current.Properties["Prediction"].ToString();
                try {
                    
                    var data = (bdshort)Application.Current.Properties["NumerologyInput"];

                    // This is a substring match, so any type text containing "importantyears"
                    // qualifies.
                    var pred = (from item in JsonConvert.DeserializeObject<List<clsnumprediction>>(predictions)
                    where item.type.Contains("importantyears")
                    select item).ToList();
                    foreach (var item in pred) {

                        // Text is appended rather than replaced, so the appear guard keeps a
                        // repeat visit from duplicating lines.
                        lbltext.Text += item.prediction + "\n";
                    }
                    
                } catch (Exception) {
                   
                }

                // This is reached even when deserializing or the casts throw, so the label stays
                // as it was and is not retried.
                appear = true;

            }

        }
    }
}
