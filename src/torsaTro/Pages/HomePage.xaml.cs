/*
 * Drives the app's home screen. Its constructor applies the saved colours and language, starts the
 * first-run download and the startup greeting check without awaiting them, and then shows either
 * the signed-in name or the days-remaining text. Most tap handlers push a feature page. Handlers
 * that need a chart first check clsAstroCalc.pp, and when it is empty they show a PopupBD kept in
 * the popup field, unless that popup is still open. Numerology handlers instead prefill a
 * bdShortInput popup from clsGen.getNumeroData and act only on its "save" result. Language changes
 * flow from the picker through clsGen and LoadPgLanguage, and the appear flag stops the
 * constructor's own picker setup from being saved back.
 */
using torsaTro.Gen_Classes;
using torsaTro.Interfaces;
using torsaTro.Models;
using torsaTro.Pages.DashaPages;
using torsaTro.Pages.LalKitab;
using torsaTro.Pages.Numerology;
using torsaTro.Popups;
using Newtonsoft.Json;
using Plugin.Media;
using Plugin.Media.Abstractions;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace torsaTro.Pages
{

    public partial class HomePage : ContentPage
    {
        /// <summary>
        /// Counts back presses for OnBackButtonPressed; once it is 1, the next press goes to the
        /// base handler. Nothing on this page resets it, so the second press passes through however
        /// late it comes.
        /// </summary>
        int backcount = 0;
        /// <summary>
        /// Stays false until the constructor ends, so the picker index set by
        /// LoadApplicationSettings applies the language without being saved again.
        /// btnLogout_Clicked_1 clears it again.
        /// </summary>
        bool appear = false;
        /// <summary>
        /// The birth-data popup last created by a chart tile. A new one is created only when this
        /// is null or no longer on PopupNavigation's stack, so repeated taps while it is open do
        /// not stack copies.
        /// </summary>
        PopupBD popup;
        bool blnOpen = false;
        TaskCompletionSource<bool> taskCompletionSource = new TaskCompletionSource<bool>();

        public HomePage()
        {
            InitializeComponent();
            LoadApplicationSettings();
            // DownloadFirstRunData and readAlertFile are async void. Each runs here until its
            // first real await, finishes after the constructor returns, and reports nothing back
            // to it.
            DownloadFirstRunData();
            readAlertFile();
            // The name is shown only when both the login flag and the stored user details are set.
            // Otherwise the label holds clsGen.daysRemaining, which DaysRemaining_Tapped compares
            // against.
            if (clsGen.isUserLogin == true && App.userdet != null)
            {
                usrname.Text = App.userdet.Name;
            }
            else
            {
                usrname.Text = clsGen.daysRemaining;
            }
            appear = true;
        }

        /// <summary>
        /// Shows the birth-data popup (again when the place page of its Search Place closes) and
        /// waits for it to close. On "Ok" the popup itself has already set clsAstroCalc.pp
        /// (PopupBD.getStartupVals), which the callers check next.
        /// </summary>
        async Task chkPopResult()
        {
            await popup.ShowUntilClosed(this);
        }

        /// <summary>
        /// Reloads the page text in the chosen language. Each label's and button's English text is
        /// kept in its ClassId the first time, so every change looks up the English key.
        /// </summary>
        void LoadPgLanguage()
        {
            Title = clsLanguage.getLanguageString("Home");
            // Walks only the direct children of the StackLayout inside the page's ScrollView. The
            // casts throw if the page root is laid out differently, and controls nested in inner
            // layouts keep their text.
            foreach (var v in ((StackLayout)((ScrollView)Content).Content).Children)
            {
                // The first pass stores the current text as the key. For example, a Label showing
                // "Home" keeps ClassId "Home", so switching from another language back to English
                // still looks up "Home" and not the translated text. A view that is neither a
                // Label nor a Button gets null and is tried again on every call.
                if (v.ClassId == null) v.ClassId = (v as Label)?.Text ?? (v as Button)?.Text;
                // usrname is skipped because it holds a user name or the days-remaining text, not
                // a translatable key.
                if (v is Label l && v != usrname) l.Text = clsLanguage.getLanguageString(v.ClassId);
                else if (v is Button b) b.Text = clsLanguage.getLanguageString(v.ClassId);
            }
        }

        /// <summary>
        /// The side menu (bdnew, numerology, match, settings, the signed-in profile) opened over
        /// the app as its own root.
        /// </summary>
        void menu_Clicked(object sender, EventArgs e)
        {
            // Replacing MainPage drops this page's navigation stack.
            Application.Current.MainPage = new PageNavigation() { IsPresented = true };
        }

        void rbtn1_CheckedChanged(Object sender, CheckedChangedEventArgs e)
        {

        }

        void btnLogout_Clicked(object sender, EventArgs e)
        {
            if (clsGen.isUserLogin == true)
            {
                // Clear removes every key, so AppSettings, HeaderFooter and alertOnstatup, which
                // this page reads, fall back to their defaults the next time they are read.
                Preferences.Clear();
                clsAPItorsatromethods.userdataFolder = "";
                clsAPItorsatromethods.offlineDataFolder = "";
                clsAPItorsatromethods.torsatrofoldersfile = "";
                // the saved login is gone with the preferences, so the session ends too
                App.userdet = null;
                clsGen.isUserLogin = false;
            }
            // Runs whether or not a user was signed in. The login page becomes the new root, so
            // Back cannot return to this page.
            Application.Current.MainPage = new NavigationPage(new loginuser(false));
        }

        void btnLogin_Clicked(object sender, EventArgs e)
        {
            this.Navigation.PushAsync(new loginuser(false));
        }

        void btnRegister_Clicked(object sender, EventArgs e)
        {
            this.Navigation.PushAsync(new registeruser());
        }

        async Task<bool> exitconfirmatin()
        {
            var answer = await DisplayAlert("Kundli Chakra 2023", "Are you sure you want to Exit?", "Yes", "No");
            return answer;
        }

        protected override bool OnBackButtonPressed()
        {

            // Returning true consumes the press. Open popups are closed first; PopAllAsync is
            // started but not awaited.
            if (PopupNavigation.PopupStack.Count > 0)
            {
                PopupNavigation.Instance.PopAllAsync(true);
                return true;
            }

            // The first press only shows a toast and increments the count. With backcount at 1,
            // the press goes to the base handler, which lets the system leave the page.
            if (backcount == 1)
            {
                return base.OnBackButtonPressed();
            }
            else
            {
                DependencyService.Get<IToastMessage>().Show("Press Again to Exit");
                backcount++;
                return true;
            }

        }

        void btnLogout_Clicked_1(object sender, EventArgs e)
        {
            // Unlike btnLogout_Clicked, a user who is not signed in gets the login page pushed
            // over this one rather than a new root. A signed-in user also has appear cleared, so
            // this instance stops saving picker changes.
            if (clsGen.isUserLogin == true)
            {
                appear = false;
                Preferences.Clear();
                App.userdet = null;
                clsAPItorsatromethods.userdataFolder = "";
                clsAPItorsatromethods.offlineDataFolder = "";
                clsAPItorsatromethods.torsatrofoldersfile = "";
                clsGen.isUserLogin = false;
                Application.Current.MainPage = new NavigationPage(new loginuser(false));
            }
            else
            {
                Navigation.PushAsync(new loginuser(false));
            }
        }

        void loshugrid_CLick(object sender, EventArgs e)
        {
            Navigation.PushAsync(new pgLoshuGrid { directlyopen = true });
        }

        void hosephone_Tapped(object sender, EventArgs e)
        {
            Navigation.PushAsync(new torsaTro.Pages.Numerology.pgMatchPartnerByVehHouseno());
        }

        private void partnerLove_TApped(object sender, System.EventArgs e)
        {
            Navigation.PushAsync(new torsaTro.Pages.Numerology.pgMatchPartnerBynameDate());
        }

        async void predictions_Tapped(object sender, System.EventArgs e)
        {
            // The popup is prefilled from the stored numerology details. Its PopupClosedTask
            // completes with the popup's result string.
            bdshort bds = clsGen.getNumeroData();
            var bdnumronumro = new bdShortInput() { dd = bds.Date, mm = bds.Month, yy = bds.Year, name = bds.Name, gender = bds.gender };
            await PopupNavigation.Instance.PushAsync(bdnumronumro, true);


            var result = await bdnumronumro.PopupClosedTask;
            // Any result other than "save" ends the handler without changing anything.
            if (result == "save")
            {
                // Drops any Prediction entry left in the application properties before the new
                // input is stored.
                Application.Current.Properties.Remove("Prediction");
                bds.Name = bdnumronumro.name;
                bds.Date = bdnumronumro.dd;
                bds.Month = bdnumronumro.mm;
                bds.Year = bdnumronumro.yy;

                // The time is always sent as 0:0:0; only name, date and gender come from the
                // popup.
                bds.Hour = "0";
                bds.Minutes = "0";
                bds.Seconds = "0";
                // Normalises gender to a code. "Male" or "0" becomes "0"; anything else, such as
                // "Female", "1", an empty string or null, becomes "1".
                if (bdnumronumro.gender == "Male" || bdnumronumro.gender == "0")
                {
                    bds.gender = "0";
                }
                else
                {
                    bds.gender = "1";
                }
                bds.MyAPIKey = clsApi.MyAPIKey;
                bds.blnUseChaldean = true;
                bds.blnYasVowel = false;
                // Stored before NumerologyTabPage is created, together with the API key and the
                // fixed Chaldean and vowel flags set just above.
                Application.Current.Properties["NumerologyInput"] = bds;
                this.Navigation.PushAsync(new torsaTro.Pages.Numerology.NumerologyTabPage());

            }

        }

        void lang_SelectionChange(object sender, EventArgs e)
        {
            // The language is applied at once. The index is saved only once appear is true, and
            // then the page text is reloaded.
            int index = pkrLang.SelectedIndex;
            clsGen.changeLang(index);
            if (appear == true)
            {
                clsGen.saveLangSelection(index);
            }
            LoadPgLanguage();
        }

        async void DownloadFirstRunData()
        {
            // Every exception, from the permission check, the request, the parsing or the file
            // writes, is swallowed without a message.
            try
            {
                // Nothing is requested or cached unless clsGen.checkPermission reports permission;
                // on denial, only an alert is shown.
                bool blnpermission = await clsGen.checkPermission();
                if (blnpermission)
                {
                    var jsonret = clsApi.PostApijson("gen/getFirstRunData", JsonConvert.SerializeObject(new clsValidateUser()), "https://api.astroservice.example/", false);

                    // The Language and Wartime values are themselves JSON strings and are parsed
                    // again below. For example, a reply without Wartime still updates the language
                    // list and page text, and then the lookup for loadWt throws, so neither file
                    // is rewritten.
                    var combo_Result = JsonConvert.DeserializeObject<Dictionary<string, string>>(jsonret);


                    clsLanguage.languagelst = JsonConvert.DeserializeObject<List<Language>>(combo_Result["Language"]);
                    LoadPgLanguage();

                    loadWt(combo_Result["Wartime"]);



                    // CreateDirectory does nothing when the folder already exists. Each file is
                    // deleted and recreated before WriteAllText stores the raw server string, and
                    // the language file is written before the Wartime file.
                    Directory.CreateDirectory(clsURLs.directorypath);
                    if (File.Exists(clsURLs.langfilepath))
                    {
                        File.Delete(clsURLs.langfilepath);
                    }

                    File.Create(clsURLs.langfilepath).Close();
                    File.WriteAllText(clsURLs.langfilepath, combo_Result["Language"]);

                    if (File.Exists(clsURLs.Wartimefile))
                    {
                        File.Delete(clsURLs.Wartimefile);
                    }

                    File.Create(clsURLs.Wartimefile).Close();
                    File.WriteAllText(clsURLs.Wartimefile, combo_Result["Wartime"]);


                }
                else
                {
                    await DisplayAlert("Kundli Chakra 2023", "Storage Permission Required", "Ok");
                }
            }
            catch (Exception)
            {
            }
        }


        void askQuestion_Tapped(object sender, System.EventArgs e)
        {
            // Opens the address with the device's handler; connectivity is not checked first.
            Device.OpenUri(new System.Uri(string.Format("https://www.astrologer.example/")));
        }


        void sendMessage_Tapped(object sender, EventArgs e)
        {
            if (clsGen.isUserLogin == true)
            {
                Navigation.PushAsync(new SendMessage());
            }
            else
            {
                Navigation.PushAsync(new loginuser(true));
            }
        }

        async void horopred_Tapped(object sender, System.EventArgs e)
        {
            // Parihar is cleared on every tap, before the chart check.
            Application.Current.Properties.Remove("Parihar");
            try
            {
                if (torsaTro.AstroClasses.clsAstroCalc.pp == null)
                {
                    blnOpen = false;
                    // After the popup closes, this handler returns without opening
                    // PredictionCarosl, even when Ok set clsAstroCalc.pp; the next tap goes
                    // straight through. While an earlier popup is still open, the tap does
                    // nothing.
                    if (popup == null || !PopupNavigation.Instance.PopupStack.Any(x => x == popup))
                    {
                        popup = new PopupBD(4);
                        await chkPopResult();
                        return;
                    }
                }
                else
                {
                    this.Navigation.PushAsync(new PredictionCarosl());
                }

            }
            catch (Exception) { }

        }

        private void hora_Tapped(object sender, System.EventArgs e)
        {
            Navigation.PushAsync(new torsaTro_Lordenex.Pages.pageHora());
        }

        void loshu_matching_Tapped(object sender, System.EventArgs e)
        {
            bdshort bd = clsGen.getNumeroData();
            var pg = new pgCompatibilityPArtner();
            this.Navigation.PushAsync(pg);
        }

        /// <summary>
        /// Only the "save" result goes on to the prediction tabs, for the details entered in the
        /// popup (kept in the stored numerology input, which getDailyPredictionres posts).
        /// </summary>
        async void dailymonthly_Tapped(object sender, System.EventArgs e)
        {
            bdshort bds = clsGen.getNumeroData();

            var bdnumronumro = new bdShortInput() { dd = bds.Date, mm = bds.Month, yy = bds.Year, name = bds.Name, gender = bds.gender };
            await PopupNavigation.Instance.PushAsync(bdnumronumro, true);


            var result = await bdnumronumro.PopupClosedTask;

            // Only the name and date are copied back, so the gender and time in the stored details
            // stay as they were. getDailyPredictionres runs to completion before the tab page is
            // pushed.
            if (result == "save")
            {
                bds.Name = bdnumronumro.name;
                bds.Date = bdnumronumro.dd;
                bds.Month = bdnumronumro.mm;
                bds.Year = bdnumronumro.yy;
                torsaTro.AstroClasses.clsPredictions.getDailyPredictionres();
                Navigation.PushAsync(new Pages.Predictions.tabPrediction());

            }
        }

        void settigns_Tapped(object sender, System.EventArgs e)
        {
            Navigation.PushAsync(new torsaTro_Lordenex.Pages.pgHeaderFooterStng());
        }

        void matchmaking_Tapped(object sender, System.EventArgs e)
        {
            Navigation.PushAsync(new matchMakingBD());
        }

        void matchbyname_Tapped(object sender, System.EventArgs e)
        {
            Navigation.PushAsync(new pgMatchbyNak());
        }

        async void share_Tapped(object sender, System.EventArgs e)
        {
            var popupShare = new torsaTro_Lordenex.Popups.PopupShare();
            await PopupNavigation.Instance.PushAsync(popupShare);
            // The popup pops itself once it has shared.
            var result = await popupShare.PopupClosedTask;


        }
        void LoadApplicationSettings()
        {
            clsAppSettings setting;
            // With nothing saved, a fresh clsAppSettings supplies the colours; otherwise the saved
            // JSON is used.
            if (Preferences.ContainsKey("AppSettings") == false)
            {



                setting = new clsAppSettings();
            }
            else
            {
                string json = Preferences.Get("AppSettings", "");

                setting = JsonConvert.DeserializeObject<clsAppSettings>(json);
            }

            int i;
            // Each saved hex string overwrites the static colour table by index, so that table
            // must be at least as long as the saved list. Color.FromHex reads forms such as
            // "#FF0000".
            for (i = 0; i < setting.arrcolor.Count(); i++)
            {
                clsAppSettings.arrColor[i] = Color.FromHex(setting.arrcolor[i]);
            }
            int indxlang = clsGen.getSavedLang();
            // Setting SelectedIndex raises lang_SelectionChange when the index changes. appear is
            // still false here, so the language is applied and the page text loaded, but the index
            // is not saved again.
            pkrLang.SelectedIndex = indxlang;


        }

        void sarvarth_Tapped(object sender, System.EventArgs e)
        {
            // DisplayAlert is not awaited. The handler returns at once while the alert stays on
            // screen.
            if (clsGen.NetConnected == false)
            {
                DisplayAlert("Kundli Chakra 2023", "Internet Required", "Ok");
                return;
            }
            Navigation.PushAsync(new torsaTro.Pages.Muhurta.pgSarvarthSiddhiYog());
        }

        async void western_Tapped(object sender, System.EventArgs e)
        {
            // the wheel draws the chart held in clsAstroCalc, so with none held it first asks for
            // the birth data, as the other chart tiles do
            if (torsaTro.AstroClasses.clsAstroCalc.pp == null)
            {
                if (popup == null || !PopupNavigation.Instance.PopupStack.Any(x => x == popup))
                {
                    popup = new PopupBD(9);
                    await chkPopResult();
                }
            }
            // Checked again after the popup closes, so the wheel opens only if the popup set pp;
            // otherwise the user stays on this page.
            if (torsaTro.AstroClasses.clsAstroCalc.pp != null)
            {
                Navigation.PushAsync(new pgWesternWheel());
            }
        }

        void Dailylagna_Tapped(object sender, System.EventArgs e)
        {
            Navigation.PushAsync(new pgDailyLagnaRashi());
        }

        void vastu_Tapped(object sender, System.EventArgs e)
        {
            Navigation.PushAsync(new Compass());
        }

        void amritSidhi_Tapped(object sender, System.EventArgs e)
        {
            // The same connectivity gate as sarvarth_Tapped.
            if (clsGen.NetConnected == false)
            {
                DisplayAlert("Kundli Chakra 2023", "Internet Required", "Ok");
                return;
            }

            Navigation.PushAsync(new torsaTro.Pages.Muhurta.pgAmratSiddhiYog());
        }

        void hinduparv_Tapped(object sender, System.EventArgs e)
        {
            if (clsGen.NetConnected == false)
            {
                DisplayAlert("Kundli Chakra 2023", "Internet Required", "Ok");
                return;
            }

            Navigation.PushAsync(new torsaTro.Pages.Muhurta.PageHinduParv());
        }

        async void lalkitabChart_Tapped(object sender, System.EventArgs e)
        {
            if (torsaTro.AstroClasses.clsAstroCalc.pp == null)
            {
                blnOpen = false;

                if (popup == null || !PopupNavigation.Instance.PopupStack.Any(x => x == popup))
                {
                    popup = new PopupBD(5);
                    await chkPopResult();
                }
                // Returns even after the popup, so the Lal Kitab tabs open only on a later tap
                // once pp is set.
                return;
            }
            // Both stored prediction entries are cleared before the tabbed page is created.
            Application.Current.Properties.Remove("combinationPrediction");
            Application.Current.Properties.Remove("allPrediction");
            Navigation.PushAsync(new lalKitabtabbed());
        }

        async void lalkitabVershPhal_Tapped(object sender, System.EventArgs e)
        {
            if (torsaTro.AstroClasses.clsAstroCalc.pp == null)
            {
                blnOpen = false;
                if (popup == null || !PopupNavigation.Instance.PopupStack.Any(x => x == popup))
                {
                    popup = new PopupBD(6);
                    await chkPopResult();
                }
                // As in lalkitabChart_Tapped, a tap that needed the popup ends here.
                return;
            }
            Navigation.PushAsync(new pgLalkitabVarshphal());
        }

        async void GrahParibhasha_Tapped(object sender, System.EventArgs e)
        {
            if (torsaTro.AstroClasses.clsAstroCalc.pp == null)
            {
                blnOpen = false;
                if (popup == null || !PopupNavigation.Instance.PopupStack.Any(x => x == popup))
                {
                    popup = new PopupBD(7);
                    await chkPopResult();
                }
                return;
            }

            Navigation.PushAsync(new pgGrahParibhasha());
        }

        void imgWhatsapp_Tapped(object sender, System.EventArgs e)
        {
            string result = "Hi !!";
            try
            {
                string url = "whatsapp://send?phone=" + "+911234567890";
                if (!string.IsNullOrWhiteSpace(result))
                {
                    url += "&text=" + result;
                }
                Device.OpenUri(new Uri(url));
            }

            #pragma warning disable CS0168 // The variable 'ex' is declared but never used
            catch (Android.Content.ActivityNotFoundException ex)
            #pragma warning restore CS0168 // The variable 'ex' is declared but never used
            {
                // Only ActivityNotFoundException, raised when no app handles the whatsapp scheme,
                // becomes a toast. Any other exception from OpenUri leaves the handler.
                DependencyService.Get<IToastMessage>().Show("Whatsapp Not Installed..");
            }
        }

        void HouseComp_Tapped(object sender, EventArgs e)
        {
            Navigation.PushAsync(new pgHouse());
        }

        void VehicleComp_Tapped(object sender, EventArgs e)
        {
            Navigation.PushAsync(new pgMatchVehicle());
        }

        void DaysRemaining_Tapped(object sender, EventArgs e)
        {
            // Registration opens only while the label shows the days-remaining text; while a
            // signed-in user's name is shown, the tap does nothing.
            if (usrname.Text == clsGen.daysRemaining)
            {
                Navigation.PushAsync(new registeruser());
            }

        }

        void btnPremium_Plans(object sender, EventArgs e)
        {
            if (clsGen.isUserLogin == true)
            {
                Navigation.PushAsync(new SubscribePremiumPage());
            }
            else
            {
                Navigation.PushAsync(new loginuser(true));
            }

        }

        async void DashaPhal_Tapped(object sender, System.EventArgs e)
        {
            if (torsaTro.AstroClasses.clsAstroCalc.pp == null)
            {
                blnOpen = false;
                if (popup == null || !PopupNavigation.Instance.PopupStack.Any(x => x == popup))
                {
                    popup = new PopupBD(9);
                    await chkPopResult();
                }
            }



            // Re-checked after the popup, so the Dasha tabs open on the same tap once Ok has set
            // pp.
            if (torsaTro.AstroClasses.clsAstroCalc.pp != null)
            {
                // Clears any earlier DashaPhalResult before the tab page is created.
                Application.Current.Properties.Remove("DashaPhalResult");
                Navigation.PushAsync(new tabDashaPhal());
            }
        }

        async void transGenPred_Tapped(object sender, System.EventArgs e)
        {
            if (torsaTro.AstroClasses.clsAstroCalc.pp == null)
            {
                blnOpen = false;
                if (popup == null || !PopupNavigation.Instance.PopupStack.Any(x => x == popup))
                {
                    popup = new PopupBD(9);
                    await chkPopResult();
                }
            }



            if (torsaTro.AstroClasses.clsAstroCalc.pp != null)
            {
                Navigation.PushAsync(new torsaTro.Pages.Transit.pgPredictingTransit());
            }
        }

        async void transGenPredDetailed_Tapped(object sender, System.EventArgs e)
        {
            if (torsaTro.AstroClasses.clsAstroCalc.pp == null)
            {
                blnOpen = false;
                if (popup == null || !PopupNavigation.Instance.PopupStack.Any(x => x == popup))
                {
                    popup = new PopupBD(9);
                    await chkPopResult();
                }
            }



            if (torsaTro.AstroClasses.clsAstroCalc.pp != null)
            {
                Navigation.PushAsync(new torsaTro.Pages.Transit.pgPredictingTransitDetailed());
            }
        }

        void nameSearch_Tapped(object sender, System.EventArgs e)
        {
            pgNameCheck pg = new pgNameCheck();
            this.Navigation.PushAsync(pg);
        }

        async void NamkaranTapped(object sender, EventArgs e)
        {
            if (torsaTro.AstroClasses.clsAstroCalc.pp == null)
            {
                blnOpen = false;
                if (popup == null || !PopupNavigation.Instance.PopupStack.Any(x => x == popup))
                {
                    popup = new PopupBD(9);
                    await chkPopResult();
                }
            }



            if (torsaTro.AstroClasses.clsAstroCalc.pp != null)
            {
                Navigation.PushAsync(new pgNamkaranSuggest());
            }
        }

        void btnAstroBioData_Clicked(object sender, EventArgs e)
        {
            // Decides on App.userdet, not clsGen.isUserLogin, so the login flag alone does not
            // open the page.
            if (App.userdet != null)
            {
                Navigation.PushAsync(new pgAstroBioData());
            }
            else
            {
                Navigation.PushAsync(new loginuser(true));
            }

        }

        async void readAlertFile()
        {
            // Runs only when alertOnstatup exists and is true. Any failure, such as a missing
            // alert file, bad JSON or a failed lookup, is swallowed and no greeting appears.
            if (Preferences.ContainsKey("alertOnstatup"))
            {
                bool alertOnstatup = Preferences.Get("alertOnstatup", false);
                if (alertOnstatup == false) { return; }
                try
                {
                    var text = System.IO.File.ReadAllText(clsSetting.alertFile);

                    clsAlert alert = JsonConvert.DeserializeObject<clsAlert>(text);
                    bool blnRashi = false;
                    string msg = "";
                    Dictionary<string, string> msgRashi = new Dictionary<string, string>();
                    List<clsBirthdayAlert> lstbdday = new List<clsBirthdayAlert>();
                    // The chart and tithi are fetched only when at least one of the three sky
                    // alerts is on. A null from getalertDetails skips both checks, and birthdays
                    // are still tested.
                    if (alert.alertAmavasya == true || alert.alertPurnima == true || alert.alertrashi == true)
                    {
                        Dictionary<string, string> dict = getalertDetails();
                        if (dict != null)
                        {
                            string tithi = dict["TithiName"];
                            var arr = JsonConvert.DeserializeObject<double[]>(dict["ppraw"]);
                            var basiChart = JsonConvert.DeserializeObject<List<Dictionary<string, string>>>(dict["BasicChart"]);

                            foreach (var kvp in alert.lstrashi)
                            {
                                // lstrashi stores planets zero-based while the Planet column of
                                // BasicChart is one-based, so planet 0 matches the row whose
                                // Planet is "1".
                                var d = basiChart.FirstOrDefault(x => x["Planet"] == (kvp.planet + 1).ToString());

                                if (d["Rashi"] == (kvp.planet + 1).ToString())
                                {
                                    // Add throws on a repeated planet name, and the outer catch
                                    // then drops the whole greeting.
                                    msgRashi.Add(d["Planet_Name"], d["Rashi_Name"]);
                                }
                            }

                            // The tithi name is compared in upper case. Either Purnima or Amavasya
                            // sets blnRashi and puts its translated name in msg.
                            if (tithi.ToUpper() == "PURNIMA")
                            {
                                blnRashi = true;
                                msg = clsLanguage.getLanguageString(tithi);
                            }
                            else if (tithi.ToUpper() == "AMAVASYA")
                            {
                                blnRashi = true;
                                msg = clsLanguage.getLanguageString(tithi);
                            }
                        }

                    }
                    if (alert.lstBd != null)
                    {
                        var dt = DateTime.Now;
                        // Only the day and month are compared, so any year matches. For example, a
                        // dob of 14 March 1990 matches on every 14 March, and a 29 February
                        // birthday matches only in leap years.
                        lstbdday = alert.lstBd.Where(x => x.dob.Day == dt.Day && x.dob.Month == dt.Month).ToList();
                    }

                    // The greeting is shown only when it has something in it, and the method waits
                    // for it to close.
                    if (lstbdday.Count > 0 || msgRashi.Count > 0 || blnRashi)
                    {
                        var popdp = new popupGreeting(lstbdday, blnRashi, msg, msgRashi);
                        await PopupNavigation.Instance.PushAsync(popdp, true);
                        var result = await popdp.PopupClosedTask;
                    }
                }
                catch (Exception) { }
            }



        }

        Dictionary<string, string> getalertDetails()
        {
            var dated = DateTime.Now;

            var d = clsGen.getTransitPlace();

            // Describes the current local moment at the place from clsGen.getTransitPlace. Each
            // coordinate is its value followed by its sign field.
            torsatro bd = new torsatro() { Date = dated.Day.ToString(), Month = dated.Month.ToString(), Year = dated.Year.ToString(), Hour = dated.Hour.ToString(), Minutes = (dated.Minute).ToString(), Seconds = dated.Second.ToString(), Lattitude = d.latitude + d.latsign, Longitude = d.longitude + d.longsign, TimeZone = d.Timezone };
            var data = JsonConvert.SerializeObject(bd);
            try
            {
                // Only the request and parsing are guarded, and a failure there returns null. An
                // exception while building bd above reaches the catch in readAlertFile instead.
                var res = clsApi.PostApijson("horo/getBasicValues", data, "https://astro.astroservice.example/", false);

                var dict = JsonConvert.DeserializeObject<Dictionary<string, string>>(res);
                return dict;
            }
            catch (Exception)
            {
                return null;
            }

        }

        async void alert_Tapped(object sender, System.EventArgs e)
        {
            alertSetting pg = new alertSetting();
            await this.Navigation.PushAsync(pg);
        }

        async void sbc_Tapped(object sender, System.EventArgs e)
        {
            if (torsaTro.AstroClasses.clsAstroCalc.pp == null)
            {
                blnOpen = false;
                if (popup == null || !PopupNavigation.Instance.PopupStack.Any(x => x == popup))
                {
                    popup = new PopupBD(9);
                    await chkPopResult();
                }
            }



            if (torsaTro.AstroClasses.clsAstroCalc.pp != null)
            {
                Navigation.PushAsync(new torsaTro.ContentViews.viewSBC());
            }
        }

        void AccountSettings_Tapped(object sender, EventArgs e)
        {
            if (clsGen.isUserLogin == true)
            {
                Navigation.PushAsync(new TELDANIA.Pages.pgAccountSubscription());
            }
            else
            {
                Navigation.PushAsync(new loginuser(false));
            }
        }

        async void btnRateUs_Clicked(object sender, EventArgs e)
        {
            await PopupNavigation.Instance.PushAsync(new GARVOZA.Popups.Reviewppop.popupReview());
        }

        async void aboutUs_Tapped(object sender, EventArgs e) => await Navigation.PushAsync(new AboutUs());

        async void contactUs_Tapped(object sender, EventArgs e) => await Navigation.PushAsync(new ContactUs());


        /// <summary>
        /// Builds a plain-text horoscope with an optional header and footer and hands it to
        /// shareKundali. It needs a network connection.
        /// </summary>
        async void kundlishare_Tapped(object sender, System.EventArgs e)
        {
            if (clsGen.NetConnected == false)
            {
                await DisplayAlert("Kundli Chakra 2023", "Internet Required", "OK");
                return;
            }
            // Both stay empty unless HeaderFooter is saved with its flags on.
            string heading = "";
            string footing = "";
            if (Preferences.ContainsKey("HeaderFooter"))
            {

                // Every key read below must exist in the stored JSON. Convert.ToBoolean accepts
                // only "True" or "False" in any letter case. A failure here is not caught, because
                // only shareKundali below is wrapped.
                var dict = JsonConvert.DeserializeObject<Dictionary<string, string>>(Preferences.Get("HeaderFooter", ""));
                if (Convert.ToBoolean(dict["header"]))
                {
                    // The three header lines are joined with no separator and one line break after
                    // the third. The footer below starts with a line break and joins its lines the
                    // same way.
                    heading += dict["hLine1"];
                    heading += dict["hLine2"];
                    heading += dict["hLine3"] + "\n";

                }
                if (Convert.ToBoolean(dict["footer"]))
                {
                    footing += "\n" + dict["fLine1"]; ;
                    footing += dict["fLine2"]; ;
                    footing += dict["fLine3"]; ;
                }


            }

            // The chart held in clsAstroCalc is used when there is one; otherwise
            // clsGen.getdefaultBd supplies the details.
            var bd = torsaTro.AstroClasses.clsAstroCalc.currentBirthdta;
            if (bd == null)
            {
                bd = clsGen.getdefaultBd();
            }
            // The snapshot is taken once, so the helpers that take JSON all see these details even
            // if getPlanetPosition changes bd.
            string bdData = JsonConvert.SerializeObject(bd);
            string[] planetNames = AstroClasses.clsAstroCalc.getPlanetNames(true);


            var resultKundli = heading;

            resultKundli += "🌞🌞🌞🌞🌞🌞🌞🌞\n";
            resultKundli += (bd.Name + "\n");
            string date = clsLanguage.getDateofBirthString(bd.Date, bd.Month, bd.Year, bd.Hour, bd.Minutes, bd.Seconds, false);
            resultKundli += date;

            resultKundli += "\n " + bd.Place + ", " + bd.Place + ", " + bd.Country + "\n";

            // Each helper appends its section to resultKundli through ref, so the call order here
            // is the section order in the shared text.
            getPlanetPosition(ref resultKundli, bd, planetNames);
            // a copy: getPAnchang may put the saved transit place on it
            getPAnchang(ref resultKundli, JsonConvert.DeserializeObject<torsatro>(bdData), date);

            getAvakhada(ref resultKundli, bdData);

            getGhat(ref resultKundli, bdData);

            resultKundli += footing;




            try
            {
                // Only this call is guarded; any exception it throws is discarded without a
                // message.
                shareKundali(bdData, resultKundli);
            }
            catch
            {

            }




        }
    }
}
