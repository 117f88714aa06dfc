/*
 * Fetches per-planet rashi predictions from a web API and shows them in nine pairs of labels.
 * OnAppearing checks for a network connection, shows a loader and runs setData on the main thread.
 * setData calls getResult, which posts the serialized clsAstroCalc.pp data and returns the JSON
 * reply. Setting appear at the end of setData stops later appearances from loading again.
 */
using torsaTro.AstroClasses;
using torsaTro.Gen_Classes;
using torsaTro.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace torsaTro.Pages.Predictions
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class pgRashiPhal : ContentPage
    {
        /// <summary>
        /// Stays false until setData finishes, so a failed load is tried again the next time the
        /// page appears.
        /// </summary>
        public bool appear;
        public pgRashiPhal()
        {
            InitializeComponent();

            clsGen.CurrentPage = nameof(pgRashiPhal);
        }
        public string[] text
        {
            get
            {
                // Returns nine strings, one per prediction label, each with a period added even
                // when the label is empty.
                return new string[] { lbl1Rasph1.Text + ".", lbl1Rasph2.Text + ".", lbl1Rasph3.Text + ".",
                    lbl1Rasph4.Text + ".",
                lbl1Rasph5.Text + ".",
                lbl1Rasph6.Text + ".",
                lbl1Rasph7.Text + ".",
                lbl1Rasph8.Text + ".",
                lbl1Rasph9.Text + ".",};

            }
        }
        protected override async void OnAppearing()
        {
            try
            {
                if (!clsGen.NetConnected)
                {
                    DisplayAlert("Kundli Chakra 2023", "Internet Required to Continue", "Ok").ConfigureAwait(false);
                    return;
                }
                if (!appear)
                {
                    DependencyService.Get<IActivityIndicator>().ShowLoadingPage("Loading...");
                    await Task.Run(() =>
                    {
                        // setData runs on the main thread because it touches labels; the loader
                        // hides after it finishes.
                        return Device.InvokeOnMainThreadAsync(() => setData());
                    });
                    DependencyService.Get<IActivityIndicator>().HideLoadingPage();
                }
            }
            catch (Exception)
            {
                DependencyService.Get<IActivityIndicator>().HideLoadingPage();
            }
        }

        public void setData()
        {
            string[] planets = clsAstroCalc.getPlanetNamesFull();
            string[] rashi = clsAstroCalc.getRashiNames(false);
            var pp = Newtonsoft.Json.JsonConvert.DeserializeObject<Dictionary<String, String>>(getResult());
            // j numbers both the labels (lblpl1 to lblpl9, lbl1Rasph1 to lbl1Rasph9) and the
            // planet name, so planets[0] is never shown and entries after the ninth are ignored.
            int j = 1;
            foreach (var i in pp)
            {
                if (j > 9)
                    break;
                // The second underscore-separated part of the key is the rashi index, so a key
                // whose second part is 4 selects rashi[4].
                int r = Convert.ToInt32(i.Key.Split('_')[1]);
                this.FindByName<Label>("lblpl" + j.ToString()).Text = planets[j] + " (" + rashi[r] + ")";
                List<string> dd = Newtonsoft.Json.JsonConvert.DeserializeObject<List<string>>(i.Value);
                if (dd.Any(x => !string.IsNullOrEmpty(x)))
                    this.FindByName<Label>("lbl1Rasph" + j.ToString()).Text += string.Join("\n", dd);
                j++;
            }
            appear = true;
        }

        private string getResult()
        {
            string data = Newtonsoft.Json.JsonConvert.SerializeObject(clsAstroCalc.pp);
            var RestUrl = "Pred/getRashiPhal?lang=" + clsGen.getselectLangIndex();
            return clsApi.PostApijson(RestUrl, data, "https://astro.example/", false);
        }
    }
}
