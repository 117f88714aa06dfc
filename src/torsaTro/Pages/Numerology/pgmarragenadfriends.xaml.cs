/*
 * Shows marriage-and-friends predictions: on first appearance, if the network check passes, it
 * reads a JSON prediction list from the application Properties store (generating it when absent)
 * and appends matching entries to a label, which the text property then exposes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using torsaTro.Models;
using Newtonsoft.Json;


namespace torsaTro.Pages.Numerology
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class pgmarragenadfriends : ContentPage
    {
        public pgmarragenadfriends()
        {
            InitializeComponent();
        }
        public string[] text {

            get
            {
                
                // Returns a one-element array; for an empty label it is just ".".
                return new string[] {  lbltext.Text+"." };
            }

        }
        

        bool appear = false;
        protected override void OnAppearing()
        {
            // An offline first visit leaves the flag false, so the next appearance retries
            // loading.
            if (appear == false)
            {
                if (!Gen_Classes.clsGen.NetConnected)
                {
                    DisplayAlert("Kundli Chakra 2023", "Internet Required to Continue", "Ok");
                    return;

                }
                
         

                appearPage();

                appear = true;


            }


        }
        public void appearPage() {
            string prediction = "";
            try
            { prediction = Application.Current.Properties["Prediction"].ToString();
            }
            catch (Exception ex)
            {
                // A missing Prediction key throws, so the list is computed and read again; a
                // second failure escapes this method.
                Gen_Classes.clsNumerology.getnumPRedictionres();
                prediction = Application.Current.Properties["Prediction"].ToString();
            }

            try
            {
                lblh.Text = Gen_Classes.clsLanguage.getLanguageString("Marriage & Friends");

                var bd = (bdshort)Application.Current.Properties["NumerologyInput"];


                List<clsnumprediction> res = JsonConvert.DeserializeObject<List<clsnumprediction>>(prediction);




                // Entries are appended with a newline each, so text ends with a newline before its
                // period.
                res.Where(x => x.type.Contains("marriageandfriends")).ToList().ForEach(x => { lbltext.Text += x.prediction + "\n"; });


            }
            catch (Exception ex) { 
            
            
            }
        }
    }
}
