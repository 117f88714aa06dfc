/*
 * Fetches per-planet results and remedies from a remote API and shows them in eleven numbered
 * label pairs. On the first appearance with network access, OnAppearing runs getResult on a
 * background task, keeps the JSON in fetched, and then calls setData to fill the labels. The
 * appear flag stops later appearances from fetching again.
 */
using torsaTro.Gen_Classes;
using torsaTro.Interfaces;
using torsaTro.Models;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace torsaTro.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class pgGrahPhal : ContentPage
    {
        /// <summary>
        /// Set only at the end of a successful setData, so a failed or offline load is retried on
        /// the next appearance.
        /// </summary>
        public bool appear;
        /// <summary>
        /// Holds the response from OnAppearing for setData. It is cleared after use, so a later
        /// setData call fetches again.
        /// </summary>
        private string fetched;
        /// <summary>
        /// Gives 22 strings as result/remedy pairs for planets 1 to 11, each ending with "." even
        /// when the label is empty.
        /// </summary>
        public string[] text => new string[] { lbl1Grhph1.Text + ".", lblRemedy1.Text + ".", lbl1Grhph2.Text + ".", lblRemedy2.Text + ".", lbl1Grhph3.Text + ".",
            lblRemedy3.Text + ".", lbl1Grhph4.Text + ".", lblRemedy4.Text + ".", lbl1Grhph5.Text + ".", lblRemedy5.Text + ".", lbl1Grhph6.Text + ".", lblRemedy6.Text + "."
            , lbl1Grhph7.Text + ".", lblRemedy7.Text + ".", lbl1Grhph8.Text + ".", lblRemedy8.Text + ".", lbl1Grhph9.Text + ".", lblRemedy9.Text + "."
            , lbl1Grhph10.Text + ".", lblRemedy10.Text + ".", lbl1Grhph11.Text + ".", lblRemedy11.Text + "." };
        public pgGrahPhal()
        {
            InitializeComponent();
            clsGen.CurrentPage = nameof(pgGrahPhal);
        }
        protected async override void OnAppearing()
        {
            try
            {
                // The alert is not awaited. Because appear stays false, the page tries again when
                // it reappears.
                if (!clsGen.NetConnected)
                {
                    DisplayAlert("Kundli Chakra 2023", "Internet Required", "Ok");
                    return;
                }
                if (!appear)
                {
                    DependencyService.Get<IActivityIndicator>().ShowLoadingPage("Loading...");
                    // The HTTP call runs off the UI thread; setData then fills the labels on the
                    // main thread once the await resumes.
                    torsatro req = clsGen.getCurrnettorsatro();
                    fetched = await System.Threading.Tasks.Task.Run(() => getResult(req));
                    setData();
                    DependencyService.Get<IActivityIndicator>().HideLoadingPage();
                }
            }
            catch (Exception)
            {
                // Any failure, including a missing key in setData, only hides the indicator.
                DependencyService.Get<IActivityIndicator>().HideLoadingPage();
            }
        }

        public void setData()
        {
            var pl = AstroClasses.clsAstroCalc.getPlanetNamesFull();
            torsatro bd = clsGen.getCurrnettorsatro();
            // When setData runs without a prefetched response, the request is made here,
            // synchronously.
            string json = fetched ?? getResult(bd);
            fetched = null;
            var dic = JsonConvert.DeserializeObject<Dictionary<string, string>>(json);
            for (int i = 1; i < 12; i++)
            {
                // Keys look like "3-Grahphal" and "3-Upaay", and each value is itself a
                // JSON-encoded list of strings.
                var temp = JsonConvert.DeserializeObject<List<string>>(dic[i.ToString() + "-Grahphal"]);
                var temp2 = JsonConvert.DeserializeObject<List<string>>(dic[i.ToString() + "-Upaay"]);

                ((Label)FindByName("lblpl" + i.ToString())).Text = pl[i];
                // A list whose entries are all null or empty leaves the label unchanged. Otherwise
                // the text is appended to what the label already shows.
                if (temp.Any(x => !string.IsNullOrEmpty(x)))
                {
                    ((Label)FindByName("lbl1Grhph" + i.ToString())).Text += string.Join("\n", temp);
                }
                // Joining ["a","b"] with "\n-" gives "a\n-b", so only the lines after the first
                // get a dash.
                if (temp2.Any(x => !string.IsNullOrEmpty(x)))
                {
                    ((Label)FindByName("lblRemedy" + i.ToString())).Text = string.Join("\n-", temp2);
                }
            }
            appear = true;
        }
        string getResult(torsatro bd)
        {
            string reqJson = JsonConvert.SerializeObject(bd);
            // The selected language index is sent as a query parameter.
            string tokenstr = clsApi.PostApijson("Common/getGrahPhal?lang=" + clsGen.getselectLangIndex(), reqJson, "https://astro.example/"
                , false);
            return tokenstr;
        }

        private async void btnAsknow_Clicked(object sender, EventArgs e)
        {
            await Application.Current.MainPage.Navigation.PushAsync(new AskQuestions());
        }
    }
}
