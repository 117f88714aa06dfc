/*
 * Shows suggested names for the current birth data: on first appearance it posts that data as JSON
 * to a web API, reads back a JSON array of two strings, and shows the first in a label and the
 * second, itself JSON, as name and meaning rows in a list.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using torsaTro.Gen_Classes;
using torsaTro.Pages;
namespace torsaTro.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class pgNamkaranSuggest : ContentPage
    {
    /// <summary>
    /// Makes the API call run only on the page's first appearance, not each time it is shown again.
    /// </summary>
    private bool appear = false;
        public pgNamkaranSuggest()
        {
            InitializeComponent();
            Title = torsaTro.Gen_Classes.clsLanguage.getLanguageString("Naamkaran");

        }

        protected override void OnAppearing()
        {
            if (!appear)
            {
                setResult();
                appear = true;
            }
        }
        private async void setResult()
        {
            await torsaTro.Gen_Classes.clsGen.startindicator();
            try
            {
                var bd = AstroClasses.clsAstroCalc.currentBirthdta;
                // The response is a string array: element 0 is the label text, element 1 is a
                // further JSON string that holds the name list.
                string[] data = JsonConvert.DeserializeObject<string[]>(getResult(bd));
                var result = JsonConvert.DeserializeObject<List<clsName>>(data[1]);
                lstViewNames.ItemsSource = result;
                lblNaamakshar.Text = data[0];
            }
            catch (Exception)
            {
            }
            finally
            {
                // Runs even when the call or parsing throws, so the busy indicator is always
                // stopped.
                torsaTro.Gen_Classes.clsGen.stopindicator();
            }
        }
        private string getResult(Models.torsatro bd)
        {
            string json = JsonConvert.SerializeObject(bd);
            return clsApi.PostApijson("Common/getNames", json, "https://astro.example/", false);


        }

    }
    /// <summary>
    /// Newtonsoft fills these properties from matching keys in the name list's JSON.
    /// </summary>
    public class clsName
    {
        public string Name { get; set; }
        public string Meaning { get; set; }
    }
}
