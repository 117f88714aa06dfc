/*
 * Fills a Xamarin.Forms page with four numerology sections the first time it appears online. It
 * reads a JSON prediction list from the application properties, asking clsNumerology to produce it
 * if reading fails. It then deserializes the list, filters entries by type keyword and appends
 * each prediction as a line to one of four labels. The text property pairs each heading with its
 * label's text.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using torsaTro.Gen_Classes;
using torsaTro.Models;
using Newtonsoft.Json;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace torsaTro.Pages.Numerology
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class pgfortunatedays : ContentPage
    {
        /// <summary>
        /// Set only after a successful load, so going offline leaves it false and the next
        /// appearance tries again.
        /// </summary>
        bool appear;
        public pgfortunatedays()
        {

            InitializeComponent();
        }
    
        public string[] text
        {

            get
            {
                // Headings and bodies alternate. Because each body line ends with "\n", the period
                // added to Fortunate Days lands on its own line.
                string[] str = { "Fortunate Days", lbltext.Text + ".", "Lucky Colours", lbltextcolor.Text, "Important Years", lbltextyears.Text,"Lucky Jewellery",lbltextnum.Text };
                return str;
            }
        }
        protected override void OnAppearing()
        {
            if (!appear)
            {
                if(clsGen.NetConnected == false)
                {
                    DisplayAlert("Kundli Chakra 2023", "Internet Required to Continue", "Ok");
                    return;
                }
                this.appearPage();
                appear = true;

            }
        }
        public void appearPage()
        {
            string str = "";
            try
            {
                // A missing key or null value throws here. The catch then builds the prediction
                // and reads again, and a second failure is not caught inside this method.
                str = Application.Current.Properties["Prediction"].ToString();

            }
            catch (System.Exception)
            {
                clsNumerology.getnumPRedictionres();
                str = Application.Current.Properties["Prediction"].ToString();

            }
            try
            {
                lblh1.Text = clsLanguage.getLanguageString("Fortunate Days");
                lblh2.Text = clsLanguage.getLanguageString("Lucky Colours");
                lblh3.Text = clsLanguage.getLanguageString("Important Years");
                lblh4.Text = clsLanguage.getLanguageString("Lucky Jewellery");

                bdshort model = (bdshort)Application.Current.Properties["NumerologyInput"];


                // Matching uses Contains, a substring test, so any type containing the keyword
                // joins that group.
                List<clsnumprediction> mainmodel =
                JsonConvert.DeserializeObject
                <List<clsnumprediction>>(str);

                //Fortunate Days
                List<clsnumprediction> fortunatedays = mainmodel.Where(x => x.type.Contains("fortunatedays")).ToList();
                //Lucky Colours
                List<clsnumprediction> luckycolors = mainmodel.Where(x => x.type.Contains("luckycolors")).ToList();
                //Important Years
                List<clsnumprediction> importantyears = mainmodel.Where(x => x.type.Contains("importantyears")).ToList();
                //Lucky Jewellery
                List<clsnumprediction> luckytjewells = mainmodel.Where(x => x.type.Contains("luckyjewelsandstones")).ToList();

                luckytjewells.ForEach(x => {
                    // Text is appended rather than replaced, which relies on the appear flag to
                    // prevent duplicates. Jewellery is filled first, so a later exception in the
                    // outer try leaves it shown while other sections stay empty.
                    lbltextnum.Text += x.prediction + "\n";
                });
                

                //set fortunatedays
                fortunatedays.ForEach(x =>
                {

                    lbltext.Text += x.prediction + "\n";
                });


                //set luckycolors
                luckycolors.ForEach(x =>
                {

                    lbltextcolor.Text += x.prediction + "\n";
                });

                //set importantyears
                importantyears.ForEach(x =>
                {

                    lbltextyears.Text += x.prediction + "\n";
                });

            }
            catch (System.Exception)
            {
            }

        }
    }
}
