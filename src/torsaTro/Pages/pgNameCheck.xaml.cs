/*
 * Looks up suggested names for the typed text and the chosen gender: a search tap runs a
 * background POST, parses the returned JSON into clsName items and shows them in the list, with
 * the indicator started before the call and stopped after it.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using torsaTro.Gen_Classes;
using torsaTro.AstroClasses;
using Newtonsoft.Json;

namespace torsaTro.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class pgNameCheck : ContentPage
    {
        bool appear = false;
        public pgNameCheck()
        {
            InitializeComponent();

            // Selecting the first gender here keeps SelectedItem non-null when setResult reads it.
            pkrGender.SelectedIndex = 0;
            Title = clsLanguage.getLanguageString("Name Search");
        }
        async void setResult()
        {
            await clsGen.startindicator();
            // Control values are read on the UI thread before Task.Run, so the background lambda
            // works only with these copies.
            string name = entName.Text, gender = pkrGender.SelectedItem.ToString();
            string ret = await Task.Run(() => getResult(name, gender));

            List<clsName> lstNames = Newtonsoft.Json.JsonConvert.DeserializeObject<List<clsName>>(ret);
            // Setting null before the new list drops the earlier results from the view.
            lstViewNames.ItemsSource = null;
            lstViewNames.ItemsSource = lstNames;

            clsGen.stopindicator();
        }

        /// <summary>
        /// Runs on a worker thread and blocks until the response string returns; name and gender go
        /// into the query string as given.
        /// </summary>
        string getResult(string name, string gender)
        {
            string sapi = $"Common/getSuggestedNames?name={name}&gender={gender}";
            return clsApi.PostApijson(sapi, "", "https://api.example/", false);
        }
        private void Eraser_Clicked(object sender, EventArgs e)
        {
            lstViewNames.ItemsSource = null;
            entName.Text = "";
            entName.Focus();
        }

        private void searchIcon_Clicked(object sender, EventArgs e)
        {
            // An empty or null entry skips the request entirely, so no indicator is started.
            if (!string.IsNullOrEmpty(entName.Text))
            {
                setResult();
            }
           
        }

        private void TapGestureRecognizer_Tapped(object sender, EventArgs e)
        {
            entName.Text = "";
        }
    }
}
