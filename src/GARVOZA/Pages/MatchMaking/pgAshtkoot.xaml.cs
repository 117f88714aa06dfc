/*
 * Shows an eight-row Ashtkoot Guna matching table for a pair of birth details stored as JSON in
 * the application property "bdMM". When the page appears, it reloads only on its first appearance
 * or when the stored JSON differs from the serialized copy of the last pair loaded. setData
 * decodes the stored pair into bdMM, and SetAshkoot posts that pair to a web service. SetAshkoot
 * then fills the male, female and marks columns, the total and the conclusion from the reply.
 */
using System;
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using RestSharp;
using torsaTro;
using Newtonsoft.Json;
using torsaTro.Models;
using torsaTro.Gen_Classes;
using Supremes;

using System.Threading.Tasks;

namespace GARVOZA.Pages.MatchMaking
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class pgAshtkoot : ContentPage
    {
        /// <summary>
        /// Stays false until the first OnAppearing has finished, so the first visit loads even if
        /// the stored JSON happens to match the empty bdMM.
        /// </summary>
        bool appear = false;
        torsaTro.Models.bdshort bdsMale;
        torsaTro.Models.bdshort bdsFemale;
        /// <summary>
        /// Holds the last pair sent to the service. OnAppearing compares its serialized text with
        /// the stored property string to detect a new pair.
        /// </summary>
        torsaTro.Models.clsTorsatroMM bdMM = new torsaTro.Models.clsTorsatroMM();
        clsLanguage lang = new clsLanguage();
        public pgAshtkoot()
        {
            InitializeComponent();
            clsGen.CurrentPage = "AshtkootGuna";
        }

        private void LoadDefaultLabels()
        {
          
        }

        private void LoadResultLabels()
        {
           
        }

        protected async override void OnAppearing()
        {
            try
            {
                DependencyService.Get<torsaTro.Interfaces.IActivityIndicator>().ShowLoadingPage("Loading...");
                // again when the carousel has stored another partner's details since the last load
                if (appear == false || Xamarin.Forms.Application.Current.Properties["bdMM"].ToString() != JsonConvert.SerializeObject(bdMM))
                {
                    await Task.Run(() =>
                    {
                        // The work is sent back to the main thread because it sets label text; the
                        // web call in SetAshkoot is handed to a background task from there.
                        Device.BeginInvokeOnMainThread(() =>
                        {
                            if (clsAppSettings.DefaultLanguage != language.English)
                                LoadDefaultLabels();
                            setData();
                        });
                    });
                }
            }
            catch (Exception)
            { }
            finally
            {
                // Setting this in finally means the table loads once for a pair, even if that
                // attempt threw, so returning to the page shows the earlier result.
                appear = true;
                DependencyService.Get<torsaTro.Interfaces.IActivityIndicator>().HideLoadingPage();
            }
        }
        public void setData()
        {
            // Overwriting bdMM before the request means that a later OnAppearing with the same
            // stored string finds a match and skips reloading.
            bdMM = JsonConvert.DeserializeObject<torsaTro.Models.clsTorsatroMM>(Xamarin.Forms.Application.Current.Properties["bdMM"].ToString());
            SetAshkoot(bdMM);
            // SetAshkoot is not awaited, so this runs as soon as the request has started, not
            // after the labels are filled.
            if (clsAppSettings.DefaultLanguage != language.English)
                LoadResultLabels();

        }
        private async void SetAshkoot(torsaTro.Models.clsTorsatroMM bdmm)
        {
            try
            {
                // The pair goes in the POST body and the selected language index goes in the
                // query. Because this is called on the main thread, the await resumes there, so
                // the label assignments below run on the UI thread.
                string response = await Task.Run(() => clsApi.webResponsePost(JsonConvert.SerializeObject(bdmm), "https://astro.matchservice.example/match/AshtkootGuna?lang=" + clsGen.getselectLangIndex()));
                // The reply is a flat object of string values. MarksCalculation, MaleKoot and
                // FemaleKoot are themselves JSON-encoded arrays and are decoded a second time
                // below. A missing key throws, and the catch below swallows it, so the labels keep
                // their earlier text.
                var jsonKundli = JsonConvert.DeserializeObject<Dictionary<string, string>>(response);
                var MarksCalculation = jsonKundli["MarksCalculation"];
                var MaleKoot = jsonKundli["MaleKoot"];
                var FemaleKoot = jsonKundli["FemaleKoot"];
                var FinalMarks = jsonKundli["FinalMarks"];
                var Result = jsonKundli["Result"];

                string[] arrMarksCalculation = JsonConvert.DeserializeObject<string[]>(MarksCalculation);
                string[] arrMaleKoot = JsonConvert.DeserializeObject<string[]>(MaleKoot);
                string[] arrFemaleKoot = JsonConvert.DeserializeObject<string[]>(FemaleKoot);

                // Each array needs at least eight entries, and index i fills row i+1. A shorter
                // array throws partway through, leaving the rows before it updated.
                lblM1.Text = arrMaleKoot[0];
                lblM2.Text = arrMaleKoot[1];
                lblM3.Text = arrMaleKoot[2];
                lblM4.Text = arrMaleKoot[3];
                lblM5.Text = arrMaleKoot[4];
                lblM6.Text = arrMaleKoot[5];
                lblM7.Text = arrMaleKoot[6];
                lblM8.Text = arrMaleKoot[7];

                lblF1.Text = arrFemaleKoot[0];
                lblF2.Text = arrFemaleKoot[1];
                lblF3.Text = arrFemaleKoot[2];
                lblF4.Text = arrFemaleKoot[3];
                lblF5.Text = arrFemaleKoot[4];
                lblF6.Text = arrFemaleKoot[5];
                lblF7.Text = arrFemaleKoot[6];
                lblF8.Text = arrFemaleKoot[7];

                lblOM1.Text = arrMarksCalculation[0];
                lblOM2.Text = arrMarksCalculation[1];
                lblOM3.Text = arrMarksCalculation[2];
                lblOM4.Text = arrMarksCalculation[3];
                lblOM5.Text = arrMarksCalculation[4];
                lblOM6.Text = arrMarksCalculation[5];
                lblOM7.Text = arrMarksCalculation[6];
                lblOM8.Text = arrMarksCalculation[7];


                lblTotalValue.Text = FinalMarks;
                lblMainResult.Text = Result;
                // The match is by case-sensitive substring and HARMONIOUS is tested first. Any
                // other result leaves the frame's background unchanged from before.
                if (Result.Contains("HARMONIOUS"))
                {
                    frmConclusion.BackgroundColor = Color.FromHex("#FFDBBB");
                }
                else if (Result.Contains("EXCELLENT"))
                {
                    frmConclusion.BackgroundColor = Color.FromHex("#ACE1AF");
                }
            }
            catch (Exception err)
            { }

        }

    }
}
