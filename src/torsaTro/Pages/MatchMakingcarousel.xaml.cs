/*
 * Shows match-making results for one fixed person paired with a partner chosen from a list, spread
 * over six carousel pages. Picking a partner builds a request from both people's birth data and
 * posts it off the UI thread. The request JSON and the response are kept in
 * Application.Current.Properties under "bdMM" and "MatchMakinResult", and then only the page in
 * view is told to refresh through its setData. A title picker and the carousel's own swiping are
 * kept in step, since each sets the other's position.
 */
using torsaTro.Models;
using Xamarin.Forms;
using torsaTro.Gen_Classes;
using System;
using Newtonsoft.Json;
using System.Threading.Tasks;
using System.Collections.Generic;
using torsaTro.Pages;
using Xamarin.Forms.Xaml;
using torsaTro.Interfaces;
using GARVOZA.Pages.MatchMaking;

namespace torsaTro.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MatchMakingcarousel : CarouselPage
    {

        /// <summary>
        /// The first person of every pairing; each request puts this person in the M-prefixed
        /// fields.
        /// </summary>
        public torsatro bd1;

        clsLanguage lang = new clsLanguage();

        ActivityIndicator activity = new ActivityIndicator();
        /// <summary>
        /// Partners offered in pkrBd; the constructor replaces this list with the list passed in.
        /// </summary>
        public List<torsatro> secondPerson = new List<torsatro>();
        public MatchMakingcarousel(List<torsatro> torsaTroValls,torsatro bd)
        {
            bd1 = bd;
            secondPerson = torsaTroValls;
            InitializeComponent();
            pkrBd.ItemsSource = secondPerson;
            // Starts the partner picker on the first entry of the list.
            pkrBd.SelectedIndex = 0;

            // These six titles must stay in the same order as the carousel's child pages, because
            // Picker_SelectedIndexChanged uses the picker's index directly as an index into
            // Children.
            pkrPage.Items.Add(clsLanguage.getLanguageString("Lagna Chart and Planet Position"));
            pkrPage.Items.Add(clsLanguage.getLanguageString("Birth Details"));
            pkrPage.Items.Add(clsLanguage.getLanguageString("Manglik Result"));
            pkrPage.Items.Add(clsLanguage.getLanguageString("Compatibility Result"));
            pkrPage.Items.Add(clsLanguage.getLanguageString("Ashtkoot Guna"));
            pkrPage.Items.Add(clsLanguage.getLanguageString("Compatibility Prediction"));

            clsGen.CurrentPage = "MatchMakingcarousel";
        }

        private void imgHome_Tapped(object sender, EventArgs e)
        {
            // Replaces the whole main page with a new navigation stack rooted at HomePage instead
            // of pushing onto the current one.
            Application.Current.MainPage = new NavigationPage(new HomePage());

        }

        protected async override void OnAppearing()
        {
            // Brings the title picker back to its first entry each time the page appears.
            pkrPage.SelectedIndex = 0;
        }

        void Picker_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.CurrentPage = Children[pkrPage.SelectedIndex];
        }

        private void carosulepage_CurrentPageChanged(object sender, EventArgs e)
        {
            // After a swipe, the new page's position among the children becomes the picker's
            // index, so the title shown follows the page.
            int index = carosulepageManglik.Children.IndexOf(carosulepageManglik.CurrentPage);
            pkrPage.SelectedIndex = index;
        }

        private async void pkrBd_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                

                torsatro selectedDI = pkrBd.SelectedItem as torsatro;
                DependencyService.Get<IActivityIndicator>().ShowLoadingPage("Loading...");
                // Built before Task.Run but inside the try. If no partner is selected, selectedDI
                // is null and reading bdSecond.Name throws, and the catch handles it like a failed
                // request.
                var bdMM = getbdMM(bd1, selectedDI);


                // The serialization and the POST run on a worker thread while the loading page
                // shows. Awaiting the task means finally runs only after the response is stored or
                // the call fails.
                await Task.Run(() =>
                {
                    var bdMMJson = JsonConvert.SerializeObject(bdMM);
                    Application.Current.Properties["bdMM"] = bdMMJson;
                    var response = clsApi.PostApijson("match/getMatchpg", bdMMJson, "https://api.matchservice.example/", false);

                    Application.Current.Properties["MatchMakinResult"] = response;
                });
            }
            catch (Exception ex)
            {
                // An earlier partner's result is not shown as this one's.
                Application.Current.Properties.Remove("MatchMakinResult");
            }
            finally
            {
                // Only the page now in view reloads. If it is none of these six types, nothing is
                // refreshed, but the loading page is still hidden.
                if (this.CurrentPage is Matchmakingres1)
                {
                    ((Matchmakingres1)this.CurrentPage).setData();
                }
                else if (this.CurrentPage is MMBirthdetails)
                {
                    ((MMBirthdetails)this.CurrentPage).setData();
                }
                else if (this.CurrentPage is ManglikRes)
                {
                    ((ManglikRes)this.CurrentPage).setData();
                }
                else if (this.CurrentPage is matchCompatible)
                {
                    ((matchCompatible)this.CurrentPage).setData();
                }
                else if (this.CurrentPage is pgAshtkoot)
                {
                    ((pgAshtkoot)this.CurrentPage).setData();
                }
                else if (this.CurrentPage is pgAshtkootPred)
                {
                    ((pgAshtkootPred)this.CurrentPage).setData();
                }
                DependencyService.Get<IActivityIndicator>().HideLoadingPage();
            }
        }

        /// <summary>
        /// Copies the first person into the M fields and the second person into the F fields, one
        /// field each, and adds transitTime.
        /// </summary>
        private clsTorsatroMM getbdMM(torsatro bdfirst, torsatro bdSecond)
        {
            // transitTime keeps the local time cut to whole seconds, so 10:15:30.742 becomes
            // 10:15:30. The new DateTime has Kind Unspecified rather than Local.
            DateTime curdate = System.DateTime.Now;
            

            return new clsTorsatroMM
            {
                MName = bdfirst.Name,
                MDate = bdfirst.Date,
                MMonth = bdfirst.Month,
                MYear = bdfirst.Year,
                MHour = bdfirst.Hour,
                MMinutes = bdfirst.Minutes,
                MSeconds = bdfirst.Seconds,
                MTimeZone = bdfirst.TimeZone,
                MLattitude = bdfirst.Lattitude,
                MLongitude = bdfirst.Longitude,
                MPlace = bdfirst.Place,
                MWarTimeHour = bdfirst.WarTimeHour,
                MWarTimeMin = bdfirst.WarTimeMin,
                MWartimeSign = bdfirst.WartimeSign,
                Mayanmasa = bdfirst.ayanmasa,
                Mtruerahuketu = bdfirst.rahuketu,

                FName = bdSecond.Name,
                FDate = bdSecond.Date,
                FMonth = bdSecond.Month,
                FYear = bdSecond.Year,
                FHour = bdSecond.Hour,
                FMinutes = bdSecond.Minutes,
                FSeconds = bdSecond.Seconds,
                FTimeZone = bdSecond.TimeZone,
                FLattitude = bdSecond.Lattitude,
                FLongitude = bdSecond.Longitude,
                FPlace = bdSecond.Place,
                FWarTimeHour = bdSecond.WarTimeHour,
                FWarTimeMin = bdSecond.WarTimeMin,
                FWartimeSign = bdSecond.WartimeSign,
                Fayanmasa = bdSecond.ayanmasa,
                Ftruerahuketu = bdSecond.rahuketu,

                transitTime = new DateTime(curdate.Year, curdate.Month, curdate.Day, curdate.Hour, curdate.Minute, curdate.Second)
            };

        }
    }
}
