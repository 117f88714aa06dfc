/*
 * Lets the user pick a country and then a place in it, and stores the chosen place wherever the
 * caller asked. On appearing, the page fills a country list from an embedded JSON array and
 * preselects INDIA. Picking a country decrypts and loads that country's place file from the app
 * assets into tempdata. Typing three or more letters filters those places by prefix. Choosing one
 * adds the country's zone and time zone to it, asks for confirmation, may run the clsWartime
 * check, and saves it under a key chosen by Gender and SavingType. Callers set the public Gender,
 * SavingType and showsavebtn fields before the page appears, since OnAppearing and the selection
 * handler read them.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using torsaTro.Gen_Classes;
using torsaTro.Models;
using Newtonsoft.Json;
using Rg.Plugins.Popup.Services;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace torsaTro.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class searchplace : ContentPage
    {
        /// <summary>
        /// Places of the currently chosen country, the collection the place search filters.
        /// ReadAllPlaces replaces the whole instance rather than refilling it, and
        /// listViewCountry_ItemSelected clears the old one first, so if loading a country fails the
        /// search finds nothing instead of the previous country's places.
        /// </summary>
        private ObservableCollection<placeList> tempdata = new ObservableCollection<placeList>();
        public List<placeList> tempdataa;
        // Per page: loadCountries also selects the default country, which a list kept from an
        // earlier visit skipped.
        private ObservableCollection<CountryDetails> lstcountries = new ObservableCollection<CountryDetails>();

        /// <summary>
        /// Country chosen in the country list. It starts as an empty CountryDetails rather than
        /// null, so the null check in listViewPlace_ItemSelected fails only after the 'as' cast in
        /// listViewCountry_ItemSelected has produced null; each country selection replaces it.
        /// </summary>
        CountryDetails selectedCountry = new CountryDetails();
        /// <summary>
        /// With 0 or 1 the confirmed place goes to the spMale or spFemale property, and SavingType
        /// is then not consulted for the storage key; the default -1 leaves the choice of key
        /// entirely to SavingType.
        /// </summary>
        public int Gender = -1;
        public string ShowText = string.Empty;
        /// <summary>
        /// Chooses where a confirmed place is stored and how the save button is labelled. The
        /// values 0, 2, 3, 4, 5 and 11 each have their own target in listViewPlace_ItemSelected;
        /// any other value, including the default -1, ends in the TransitPlace preference. Every
        /// value except 0 also runs chkWartime.
        /// </summary>
        public int SavingType = -1;
        public string[] arrWartime = new string[3];

        /// <summary>
        /// When false, confirming a place pops this page at once; when true the page stays open
        /// after the save, so btnSaveAsDefault_Clicked can still be pressed for the chosen place.
        /// </summary>
        public bool showsavebtn;
        /// <summary>
        /// Last place selected in the place list. It is assigned before the confirmation alert, so
        /// a place the user cancelled also remains here. chkWartime writes its adjustment onto it
        /// and btnSaveAsDefault_Clicked serializes it; it is null until a place is first selected.
        /// </summary>
        placeList item;
        public bool blnPopup, blnWTApplied;
        public searchplace()
        {
            // Builds the XAML-defined controls (activity, the two search bars, the two list views
            // and btnSaveAsDefault) that every handler below reads; none of them exist before this
            // call.
            InitializeComponent();
            // Records this page as current in the shared clsGen state when the page object is
            // built, not on each appearance, so showing an already-built instance again does not
            // set it from here.
            clsGen.CurrentPage = "searchplace";
            
            
        }
        /// <summary>
        /// Runs on every appearance. The indicator is started and awaited first so it is on screen
        /// during the country load, which runs on the UI thread without yielding; loadCountries
        /// does no work once lstcountries has been filled.
        /// </summary>
        protected async override void OnAppearing()
        {
            await startindicator();
            loadCountries();
            // Appends to whatever text the button already has: SavingType 0 adds 'Default Place'
            // and every other value 'Transit Place'. For SavingType 2, whose save goes to the
            // CurrentTransitPlace preference, the whole text is replaced just below.
            btnSaveAsDefault.Text += (SavingType == 0) ? "Default Place" : "Transit Place";
            if (SavingType == 2)
            {
                btnSaveAsDefault.Text = "Current Transit Place";
            }
            // Reached even when the country load goes wrong, because loadCountries swallows its
            // own exceptions, so the indicator does not stay spinning.
            stopindicator();
        }
        /// <summary>
        /// Shows the activity indicator, then waits 200 ms. The delay hands control back to the UI
        /// loop so the indicator can be drawn before the caller continues with work that blocks the
        /// UI thread.
        /// </summary>
        private async Task startindicator()
        {
            activity.IsRunning = true;
            activity.IsEnabled = true;
            activity.IsVisible = true;
            await Task.Delay(200);
        }
        /// <summary>
        /// Hides the indicator. There is no counter, so one call undoes any number of
        /// startindicator calls.
        /// </summary>
        private void stopindicator()
        {
            activity.IsEnabled = false;
            activity.IsVisible = false;
            activity.IsRunning = false;
        }
        /// <summary>
        /// Returns the directory holding the executing assembly, shortened when the path contains
        /// the text 'bin' anywhere, even inside a longer folder name. The shortening always removes
        /// exactly nine characters from the end, wherever 'bin' occurs in the path.
        /// </summary>
        public static string getAppPath()
        {
            string _execPath = System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location);
            if (_execPath.Contains("bin"))
            {
                // Example: 'C:\app\bin\Debug' has 16 characters, so the first 7 are kept, giving
                // 'C:\app\'. A path that contains 'bin' but is shorter than nine characters makes
                // Substring throw ArgumentOutOfRangeException.
                _execPath = _execPath.Substring(0, _execPath.Length - 9);
            }
            return _execPath;
        }
        /// <summary>
        /// Fills lstcountries from an embedded JSON array once per page instance. Later appearances
        /// find the collection non-empty and skip everything, including the INDIA preselection and
        /// the search bar text. Any exception in parsing or binding is caught and ignored, leaving
        /// the page with whatever part of the setup ran before it.
        /// </summary>
        private void loadCountries()
        {
            // Count <= 0 is the not-loaded-yet test. If deserialization fails, the field keeps the
            // empty collection it started with, so the next appearance tries the whole load again.
            if (lstcountries.Count <= 0)
            {
                try
                {





                    // Each entry has three string fields: Country, which also forms the name of
                    // the asset file ReadAllPlaces opens; TimeZone; and Zone, whose trailing
                    // letter (E or W) listViewPlace_ItemSelected splits off. The values stay text
                    // and are copied onto the place unchanged. Zero offsets are written '-0.0'
                    // with zone '00.00W', and PORTUGAL has both fields empty. Renaming a country
                    // here also changes which asset file is looked up.
                    string strcntry= "[" +

                            "{" +
                                "\"Country\": \"AFGHANISTAN\"," +
                                "\"TimeZone\": \"4.30\"," +
                                "\"Zone\": \"67.30E\""+

                            "}," +
                            "{" +
                                "\"Country\": \"ALBANIA\"," +
                                "\"TimeZone\": \"1.0\"," +
                                "\"Zone\": \"15.00E\"" +

                            "}," +
                            "{" +
                                "\"Country\": \"ALGERIA\"," +
                                "\"TimeZone\": \"1.0\"," +
                                "\"Zone\": \"15.00E\"" +

                            "}," +
                            "{" +
                                "\"Country\": \"ANDORRA\"," +
                                "\"TimeZone\": \"1.0\"," +
                                "\"Zone\": \"15.00E\"" +

                            "}," +
                            "{" +
                                "\"Country\": \"ANGOLA\"," +
                                "\"TimeZone\": \"1.0\"," +
                                "\"Zone\": \"15.00E\"" +

                            "}," +
                            "{" +
                                "\"Country\": \"ANGUILLA\"," +
                                "\"TimeZone\": \"-4.0\"," +
                                "\"Zone\": \"60.00W\"" +

                            "}," +
                            "{" +
                                "\"Country\": \"ANTIGUA & BAR.\"," +
                                "\"TimeZone\": \"-4.0\"," +
                                "\"Zone\": \"60.00W\"" +

                            "}," +
                            "{" +
                                "\"Country\": \"ARGENTINA\"," +
                                "\"TimeZone\": \"-3.0\"," +
                                "\"Zone\": \"45.00W\"" +

                            "}," +
                            "{" +
                                "\"Country\": \"ARMENIA\"," +
                                "\"TimeZone\": \"3.0\"," +
                                "\"Zone\": \"45.00E\"" +

                            "}," +
                            "{" +
                                "\"Country\": \"ARUBA\"," +
                                "\"TimeZone\": \"-4.0\"," +
                                "\"Zone\": \"60.00W\"" +

                            "}," +
                            "{" +
                                "\"Country\": \"AUSTRALIA\"," +
                                "\"TimeZone\": \"10.0\"," +
                                "\"Zone\": \"150.00E\"" +

                            "}," +
                            "{" +
                                "\"Country\": \"AUSTRIA\"," +
                                "\"TimeZone\": \"1.0\"," +
                                "\"Zone\": \"15.00E\"" +

                            "}," +
                            "{" +
                                "\"Country\": \"AZERBAIJAN\"," +
                                "\"TimeZone\": \"3.0\"," +
                                "\"Zone\": \"45.00E\"" +

                            "}," +
                            "{" +
                                "\"Country\": \"AZORES\"," +
                                "\"TimeZone\": \"-2.0\"," +
                                "\"Zone\": \"30.00W\"" +
                            "}," +
                            "{" +
                                "\"Country\": \"BAHAMAS\"," +
                                "\"TimeZone\": \"-5.0\"," +
                                "\"Zone\": \"75.00W\"" +

                            "}," +
                            "{" +
                                "\"Country\": \"BAHRAIN\"," +
                                "\"TimeZone\": \"3.0\"," +
                                "\"Zone\": \"45.00E\"" +

                            "}," +
                            "{" +
                                "\"Country\": \"BANGLADESH\"," +
                                "\"TimeZone\": \"6.0\"," +
                                "\"Zone\": \"90.00E\"" +

                            "}," +
                            "{" +
                                "\"Country\": \"BARBADOS\"," +
                                "\"TimeZone\": \"-4.0\"," +
                                "\"Zone\": \"60.00W\"" +

                            "}," +
                            "{" +
                                "\"Country\": \"BELARUS\"," +
                                "\"TimeZone\": \"2.0\"," +
                                "\"Zone\": \"30.00E\"" +

                            "}," +
                            "{" +
                                "\"Country\": \"BELGIUM\"," +
                                "\"TimeZone\": \"1.0\"," +
                                "\"Zone\": \"15.00E\"" +

                            "}," +
                            "{" +
                                "\"Country\": \"BELIZE\"," +
                                "\"TimeZone\": \"-6.0\"," +
                                "\"Zone\": \"90.00W\"" +

                            "}," +
                            "{" +
                                "\"Country\": \"BENIN\"," +
                                "\"TimeZone\": \"1.0\"," +
                                "\"Zone\": \"15.00E\"" +

                            "}," +
                            "{" +
                                "\"Country\": \"BERMUDA\"," +
                                "\"TimeZone\": \"-4.0\"," +
                                "\"Zone\": \"60.00W\"" +

                            "}," +
                            "{" +
                                "\"Country\": \"BHUTAN\"," +
                                "\"TimeZone\": \"5.30\"," +
                                "\"Zone\": \"82.30E\"" +

                            "}," +
                            "{" +
                                "\"Country\": \"BOLIVIA\"," +
                                "\"TimeZone\": \"-4.0\"," +
                                "\"Zone\": \"60.00W\"" +

                            "}," +
                            "{" +
                                "\"Country\": \"BOSNIA & HERZ.\"," +
                                "\"TimeZone\": \"1.0\"," +
                                "\"Zone\": \"15.00E\"" +

                            "}," +
                            "{" +
                                "\"Country\": \"BOTSWANA\"," +
                                "\"TimeZone\": \"2.0\"," +
                                "\"Zone\": \"30.00E\"" +

                            "}," +
                            "{" +
                                "\"Country\": \"BRAZIL\"," +
                                "\"TimeZone\": \"-3.0\"," +
                                "\"Zone\": \"45.00W\"" +

                            "}," +
                            "{" +
                                "\"Country\": \"BRUNEI\"," +
                                "\"TimeZone\": \"8.0\"," +
                                "\"Zone\": \"120.00E\"" +

                            "}," +
                            "{" +
                                "\"Country\": \"BULGARIA\"," +
                                "\"TimeZone\": \"2.0\"," +
                                "\"Zone\": \"30.00E\"" +
                            "}," +
                            "{" +
                                "\"Country\": \"BURKINA & FASSO\"," +
                                "\"TimeZone\": \"-0.0\"," +
                                "\"Zone\": \"00.00W\"" +
                            "}," +
                            "{" +
                                "\"Country\": \"BURMA\"," +
                                "\"TimeZone\": \"6.30\"," +
                                "\"Zone\": \"97.30E\"" +

                            "}," +
                            "{" +
                                "\"Country\": \"BURUNDI\"," +
                                "\"TimeZone\": \"2.0\"," +
                                "\"Zone\": \"30.00E\"" +

                            "}," +
                            "{" +
                                "\"Country\": \"CAMBODIA\"," +
                                "\"TimeZone\": \"7.0\"," +
                                "\"Zone\": \"105.00E\"" +

                            "}," +
                            "{" +
                                "\"Country\": \"CAMEROON\"," +
                                "\"TimeZone\": \"1.0\"," +
                                "\"Zone\": \"15.00E\"" +

                            "}," +
                            "{" +
                                "\"Country\": \"CANADA\"," +
                                "\"TimeZone\": \"-5.0\"," +
                                "\"Zone\": \"75.00W\"" +

                            "}," +
                            "{" +
                                "\"Country\": \"CANARY IS.\"," +
                                "\"TimeZone\": \"-0.0\"," +
                                "\"Zone\": \"00.00W\"" +

                            "}," +
                            "{" +
                                "\"Country\": \"CAPE VERDE\"," +
                                "\"TimeZone\": \"-1.0\"," +
                                "\"Zone\": \"15.00W\"" +

                            "}," +
                            "{" +
                                "\"Country\": \"CAYMAN IS.\"," +
                                "\"TimeZone\": \"-5.0\"," +
                                "\"Zone\": \"75.00W\"" +

                            "}," +
                            "{" +
                                "\"Country\": \"CEN. AFR. REP.\"," +
                                "\"TimeZone\": \"1.0\"," +
                                "\"Zone\": \"15.00E\"" +

                            "}," +
                            "{" +
                                "\"Country\": \"CEUTA\"," +
                                "\"TimeZone\": \"-0.0\"," +
                                "\"Zone\": \"00.00W\"" +

                            "}," +
                            "{" +
                                "\"Country\": \"CHAD\"," +
                                "\"TimeZone\": \"1.0\"," +
                                "\"Zone\": \"15.00E\"" +

                            "}," +
                            "{" +
                                "\"Country\": \"CHANNEL IS.\"," +
                                "\"TimeZone\": \"-4.0\"," +
                                "\"Zone\": \"60.00W\"" +

                            "}," +
                            "{" +
                                "\"Country\": \"CHILE\"," +
                                "\"TimeZone\": \"-4.0\"," +
                                "\"Zone\": \"60.00W\"" +

                            "}," +
                            "{" +
                                "\"Country\": \"CHINA\"," +
                                "\"TimeZone\": \"8.0\"," +
                                "\"Zone\": \"120.00E\"" +

                            "}," +
                            "{" +
                                "\"Country\": \"COLOMBIA\"," +
                                "\"TimeZone\": \"-5.0\"," +
                                "\"Zone\": \"75.00W\"" +

                            "}," +
                            "{" +
                                "\"Country\": \"COMOROS\"," +
                                "\"TimeZone\": \"3.0\"," +
                                "\"Zone\": \"45.00E\"" +

                            "}," +
                            "{" +
                                "\"Country\": \"CONGO\"," +
                                "\"TimeZone\": \"1.0\"," +
                                "\"Zone\": \"15.00E\"" +

                            "}," +
                            "{" +
                                "\"Country\": \"COOK IS.\"," +
                                "\"TimeZone\": \"-10.0\"," +
                                "\"Zone\": \"150.00W\"" +

                            "}," +
                            "{" +
                                "\"Country\": \"COSTA RICA\"," +
                                "\"TimeZone\": \"-6.0\"," +
                                "\"Zone\": \"90.00W\"" +

                            "}," +
                            "{" +
                                "\"Country\": \"CROATIA\"," +
                                "\"TimeZone\": \"1.0\"," +
                                "\"Zone\": \"15.00E\"" +

                            "}," +
                            "{" +
                                "\"Country\": \"CUBA\"," +
                                "\"TimeZone\": \"-5.0\"," +
                                "\"Zone\": \"75.00W\"" +

                            "}," +
                            "{" +
                                "\"Country\": \"CYPRUS\"," +
                                "\"TimeZone\": \"2.0\"," +
                                "\"Zone\": \"30.00E\"" +

                            "}," +
                            "{" +
                                "\"Country\": \"CZECHO\"," +
                                "\"TimeZone\": \"1.0\"," +
                                "\"Zone\": \"15.00E\"" +

                            "}," +
                            "{" +
                                "\"Country\": \"DENMARK\"," +
                                "\"TimeZone\": \"1.0\"," +
                                "\"Zone\": \"15.00E\"" +

                            "}," +
                            "{" +
                                "\"Country\": \"DJIBOUTI\"," +
                                "\"TimeZone\": \"3.0\"," +
                                "\"Zone\": \"45.00E\"" +

                            "}," +
                            "{" +
                                "\"Country\": \"DOMINICA\"," +
                                "\"TimeZone\": \"-4.0\"," +
                                "\"Zone\": \"60.00W\"" +

                            "}," +
                            "{" +
                                "\"Country\": \"DOMINICAN REP.\"," +
                                "\"TimeZone\": \"-4.0\"," +
                                "\"Zone\": \"60.00W\"" +

                            "}," +
                            "{" +
                                "\"Country\": \"ECUADOR\"," +
                                "\"TimeZone\": \"-5.0\"," +
                                "\"Zone\": \"75.00W\"" +

                            "}," +
                            "{" +
                                "\"Country\": \"EGYPT\"," +
                                "\"TimeZone\": \"2.0\"," +
                                "\"Zone\": \"30.00E\"" +

                            "}," +
                            "{" +
                                "\"Country\": \"EL SALVADOR\"," +
                                "\"TimeZone\": \"-6.0\"," +
                                "\"Zone\": \"90.00W\"" +

                            "}," +
                            "{" +
                                "\"Country\": \"EQ. GUINEA\"," +
                                "\"TimeZone\": \"1.0\"," +
                                "\"Zone\": \"15.00E\"" +

                            "}," +
                            "{" +
                                "\"Country\": \"ESTONIA\"," +
                                "\"TimeZone\": \"2.0\"," +
                                "\"Zone\": \"30.00E\"" +

                            "}," +
                            "{" +
                                "\"Country\": \"ETHIOPIA\"," +
                                "\"TimeZone\": \"3.0\"," +
                                "\"Zone\": \"45.00E\"" +

                            "}," +
                            "{" +
                                "\"Country\": \"FAEROE IS.\"," +
                                "\"TimeZone\": \"-0.0\"," +
                                "\"Zone\": \"00.00W\"" +

                            "}," +
                            "{" +
                                "\"Country\": \"FALKLAND IS.\"," +
                                "\"TimeZone\": \"-3.0\"," +
                                "\"Zone\": \"45.00W\"" +

                            "}," +
                            "{" +
                                "\"Country\": \"FED.ST.OF MICRO.\"," +
                                "\"TimeZone\": \"10.0\"," +
                                "\"Zone\": \"150.00E\"" +

                            "}," +
                            "{" +
                                "\"Country\": \"FIJI\"," +
                                "\"TimeZone\": \"12.0\"," +
                                "\"Zone\": \"180.00E\"" +

                            "}," +
                            "{" +
                                "\"Country\": \"FINLAND\"," +
                                "\"TimeZone\": \"2.0\"," +
                                "\"Zone\": \"30.00E\"" +

                            "}," +
                            "{" +
                                "\"Country\": \"FRANCE\"," +
                                "\"TimeZone\": \"1.0\"," +
                                "\"Zone\": \"15.00E\"" +

                            "}," +
                            "{" +
                                "\"Country\": \"GABON\"," +
                                "\"TimeZone\": \"1.0\"," +
                                "\"Zone\": \"15.00E\"" +

                            "}," +
                            "{" +
                                "\"Country\": \"GAMBIA\"," +
                                "\"TimeZone\": \"1.0\"," +
                                "\"Zone\": \"15.00E\"" +

                            "}," +
                            "{" +
                                "\"Country\": \"GEORGIA\"," +
                                "\"TimeZone\": \"3.0\"," +
                                "\"Zone\": \"45.00E\"" +

                            "}," +
                            "{" +
                                "\"Country\": \"GERMANY\"," +
                                "\"TimeZone\": \"1.0\"," +
                                "\"Zone\": \"15.00E\"" +

                            "}," +
                            "{" +
                                "\"Country\": \"GHANA\"," +
                                "\"TimeZone\": \"-0.0\"," +
                                "\"Zone\": \"00.00W\"" +

                            "}," +
                            "{" +
                                "\"Country\": \"GIBRALTAR\"," +
                                "\"TimeZone\": \"1.0\"," +
                                "\"Zone\": \"15.00E\"" +

                            "}," +
                            "{" +
                                "\"Country\": \"GREECE\"," +
                                "\"TimeZone\": \"2.0\"," +
                                "\"Zone\": \"30.00E\"" +

                            "}," +
                            "{" +
                                "\"Country\": \"GREENLAND\"," +
                                "\"TimeZone\": \"-3.0\"," +
                                "\"Zone\": \"45.00W\"" +

                            "}," +
                            "{" +
                                "\"Country\": \"GRENADA\"," +
                                "\"TimeZone\": \"-4.0\"," +
                                "\"Zone\": \"60.00W\"" +

                            "}," +
                            "{" +
                                "\"Country\": \"GUADELOUPE\"," +
                                "\"TimeZone\": \"-4.0\"," +
                                "\"Zone\": \"60.00W\"" +

                            "}," +
                            "{" +
                                "\"Country\": \"GUAM\"," +
                                "\"TimeZone\": \"10.0\"," +
                                "\"Zone\": \"150.00E\"" +

                            "}," +
                            "{" +
                                "\"Country\": \"GUATEMALA\"," +
                                "\"TimeZone\": \"-6.0\"," +
                                "\"Zone\": \"90.00W\"" +

                            "}," +
                            "{" +
                                "\"Country\": \"GUIANA\"," +
                                "\"TimeZone\": \"-0.0\"," +
                                "\"Zone\": \"00.00W\"" +

                            "}," +
                            "{" +
                                "\"Country\": \"GUINEA\"," +
                                "\"TimeZone\": \"-0.0\"," +
                                "\"Zone\": \"00.00W\"" +

                            "}," +
                            "{" +
                                "\"Country\": \"GUINEA-BISSAU\"," +
                                "\"TimeZone\": \"-0.0\"," +
                                "\"Zone\": \"00.00W\"" +

                            "}," +
                            "{" +
                                "\"Country\": \"GUYANA\"," +
                                "\"TimeZone\": \"-3.0\"," +
                                "\"Zone\": \"45.00W\"" +

                            "}," +
                            "{" +
                                "\"Country\": \"HAITI\"," +
                                "\"TimeZone\": \"-5.0\"," +
                                "\"Zone\": \"75.00W\"" +

                            "}," +
                            "{" +
                                "\"Country\": \"HONDURAS\"," +
                                "\"TimeZone\": \"-6.0\"," +
                                "\"Zone\": \"90.00W\"" +

                            "}," +
                            "{" +
                                "\"Country\": \"HONG KONG\"," +
                                "\"TimeZone\": \"8.0\"," +
                                "\"Zone\": \"120.00E\"" +

                            "}," +
                            "{" +
                                "\"Country\": \"HUNGARY\"," +
                                "\"TimeZone\": \"1.0\"," +
                                "\"Zone\": \"15.00E\"" +

                            "}," +
                            "{" +
                                "\"Country\": \"ICELAND\"," +
                                "\"TimeZone\": \"-0.0\"," +
                                "\"Zone\": \"00.00W\"" +

                            "}," +
                            "{" +
                                "\"Country\": \"INDIA\"," +
                                "\"TimeZone\": \"5.30\"," +
                                "\"Zone\": \"82.30E\"" +

                            "}," +
                            "{" +
                                "\"Country\": \"INDONESIA\"," +
                                "\"TimeZone\": \"7.0\"," +
                                "\"Zone\": \"105.00E\"" +

                            "}," +
                            "{" +
                                "\"Country\": \"IRAN\"," +
                                "\"TimeZone\": \"3.30\"," +
                                "\"Zone\": \"52.30E\"" +

                            "}," +
                            "{" +
                                "\"Country\": \"IRAQ\"," +
                                "\"TimeZone\": \"3.0\"," +
                                "\"Zone\": \"45.00E\"" +

                            "}," +
                            "{" +
                                "\"Country\": \"IRELAND\"," +
                                "\"TimeZone\": \"-0.0\"," +
                                "\"Zone\": \"00.00W\"" +

                            "}," +
                            "{" +
                                "\"Country\": \"ISLE OF MAN\"," +
                                "\"TimeZone\": \"-0.0\"," +
                                "\"Zone\": \"00.00W\"" +

                            "}," +
                            "{" +
                                "\"Country\": \"ISRAEL\"," +
                                "\"TimeZone\": \"2.0\"," +
                                "\"Zone\": \"30.00E\"" +

                            "}," +
                            "{" +
                                "\"Country\": \"ITALY\"," +
                                "\"TimeZone\": \"1.0\"," +
                                "\"Zone\": \"15.00E\"" +

                            "}," +
                            "{" +
                                "\"Country\": \"IVORY COAST\"," +
                                "\"TimeZone\": \"-0.0\"," +
                                "\"Zone\": \"00.00W\"" +

                            "}," +
                            "{" +
                                "\"Country\": \"JAMAICA\"," +
                                "\"TimeZone\": \"-5.0\"," +
                                "\"Zone\": \"75.00W\"" +

                            "}," +
                            "{" +
                                "\"Country\": \"JAPAN\"," +
                                "\"TimeZone\": \"9.0\"," +
                                "\"Zone\": \"135.00E\"" +

                            "}," +
                            "{" +
                                "\"Country\": \"JORDAN\"," +
                                "\"TimeZone\": \"2.0\"," +
                                "\"Zone\": \"30.00E\"" +

                            "}," +
                            "{" +
                                "\"Country\": \"KAZAKHSTAN\"," +
                                "\"TimeZone\": \"5.0\"," +
                                "\"Zone\": \"75.00E\"" +

                            "}," +
                            "{" +
                                "\"Country\": \"KENYA\"," +
                                "\"TimeZone\": \"3.0\"," +
                                "\"Zone\": \"45.00E\"" +

                            "}," +
                            "{" +
                                "\"Country\": \"KIRIBATI\"," +
                                "\"TimeZone\": \"12.0\"," +
                                "\"Zone\": \"180.00E\"" +

                            "}," +
                            "{" +
                                "\"Country\": \"KUWAIT\"," +
                                "\"TimeZone\": \"3.0\"," +
                                "\"Zone\": \"45.00E\"" +

                            "}," +
                            "{" +
                                "\"Country\": \"KYRGYZSTAN\"," +
                                "\"TimeZone\": \"5.0\"," +
                                "\"Zone\": \"75.00E\"" +

                            "}," +
                            "{" +
                                "\"Country\": \"LAOS\"," +
                                "\"TimeZone\": \"7.0\"," +
                                "\"Zone\": \"105.00E\"" +

                            "}," +
                            "{" +
                                "\"Country\": \"LATVIA\"," +
                                "\"TimeZone\": \"2.0\"," +
                                "\"Zone\": \"30.00E\"" +

                            "}," +
                            "{" +
                                "\"Country\": \"LEBANON\"," +
                                "\"TimeZone\": \"2.0\"," +
                                "\"Zone\": \"30.00E\"" +

                            "}," +
                            "{" +
                                "\"Country\": \"LESOTHO\"," +
                                "\"TimeZone\": \"2.0\"," +
                                "\"Zone\": \"30.00E\"" +

                            "}," +
                            "{" +
                                "\"Country\": \"LIBERIA\"," +
                                "\"TimeZone\": \"-0.0\"," +
                                "\"Zone\": \"00.00W\"" +

                            "}," +
                            "{" +
                                "\"Country\": \"LIBYA\"," +
                                "\"TimeZone\": \"-1.0\"," +
                                "\"Zone\": \"15.00W\"" +

                            "}," +
                            "{" +
                                "\"Country\": \"LIECHTENSTEIN\"," +
                                "\"TimeZone\": \"1.0\"," +
                                "\"Zone\": \"15.00E\"" +

                            "}," +
                            "{" +
                                "\"Country\": \"LITHUANIA\"," +
                                "\"TimeZone\": \"2.0\"," +
                                "\"Zone\": \"30.00E\"" +

                            "}," +
                            "{" +
                                "\"Country\": \"LUXEMBOURG\"," +
                                "\"TimeZone\": \"1.0\"," +
                                "\"Zone\": \"15.00E\"" +

                            "}," +
                            "{" +
                                "\"Country\": \"MACAO\"," +
                                "\"TimeZone\": \"8.0\"," +
                                "\"Zone\": \"120.00E\"" +

                            "}," +
                            "{" +
                                "\"Country\": \"MACEDONIA\"," +
                                "\"TimeZone\": \"1.0\"," +
                                "\"Zone\": \"15.00E\"" +

                            "}," +
                            "{" +
                                "\"Country\": \"MADAGASCAR\"," +
                                "\"TimeZone\": \"3.0\"," +
                                "\"Zone\": \"45.00E\"" +

                            "}," +
                            "{" +
                                "\"Country\": \"MADEIRA\"," +
                                "\"TimeZone\": \"-1.0\"," +
                                "\"Zone\": \"15.00W\"" +

                            "}," +
                            "{" +
                                "\"Country\": \"MALAYSIA\"," +
                                "\"TimeZone\": \"8.0\"," +
                                "\"Zone\": \"120.00E\"" +

                            "}," +
                            "{" +
                                "\"Country\": \"MALDIVES\"," +
                                "\"TimeZone\": \"5.0\"," +
                                "\"Zone\": \"75.00E\"" +

                            "}," +
                            "{" +
                                "\"Country\": \"MALI\"," +
                                "\"TimeZone\": \"-0.0\"," +
                                "\"Zone\": \"00.00W\"" +

                            "}," +
                            "{" +
                                "\"Country\": \"MALTA\"," +
                                "\"TimeZone\": \"1.0\"," +
                                "\"Zone\": \"15.00E\"" +

                            "}," +
                            "{" +
                                "\"Country\": \"MALWI\"," +
                                "\"TimeZone\": \"2.0\"," +
                                "\"Zone\": \"30.00E\"" +

                            "}," +
                            "{" +
                                "\"Country\": \"MARSHALL IS.\"," +
                                "\"TimeZone\": \"11.0\"," +
                                "\"Zone\": \"165.00E\"" +

                            "}," +
                            "{" +
                                "\"Country\": \"MARTINIQUE\"," +
                                "\"TimeZone\": \"-4.0\"," +
                                "\"Zone\": \"60.00W\"" +

                            "}," +
                            "{" +
                                "\"Country\": \"MAURITANIA\"," +
                                "\"TimeZone\": \"-0.0\"," +
                                "\"Zone\": \"00.00W\"" +

                            "}," +
                            "{" +
                                "\"Country\": \"MAURITIUS\"," +
                                "\"TimeZone\": \"4.0\"," +
                                "\"Zone\": \"60.00E\"" +

                            "}," +
                            "{" +
                                "\"Country\": \"MAYOTTE\"," +
                                "\"TimeZone\": \"3.0\"," +
                                "\"Zone\": \"45.00E\"" +

                            "}," +
                            "{" +
                                "\"Country\": \"MELILA\"," +
                                "\"TimeZone\": \"-0.0\"," +
                                "\"Zone\": \"00.00W\"" +

                            "}," +
                            "{" +
                                "\"Country\": \"MEXICO\"," +
                                "\"TimeZone\": \"-6.0\"," +
                                "\"Zone\": \"90.00W\"" +

                            "}," +
                            "{" +
                                "\"Country\": \"MOLDOVA\"," +
                                "\"TimeZone\": \"2.0\"," +
                                "\"Zone\": \"30.00E\"" +

                            "}," +
                            "{" +
                                "\"Country\": \"MONACO\"," +
                                "\"TimeZone\": \"1.0\"," +
                                "\"Zone\": \"15.00E\"" +

                            "}," +
                            "{" +
                                "\"Country\": \"MONGOLIA\"," +
                                "\"TimeZone\": \"0.48\"," +
                                "\"Zone\": \"12.00E\"" +

                            "}," +
                            "{" +
                                "\"Country\": \"MONTSERRAT\"," +
                                "\"TimeZone\": \"-4.0\"," +
                                "\"Zone\": \"60.00W\"" +

                            "}," +
                            "{" +
                                "\"Country\": \"MOROCCO\"," +
                                "\"TimeZone\": \"1.0\"," +
                                "\"Zone\": \"15.00E\"" +

                            "}," +
                            "{" +
                                "\"Country\": \"MOZAMBIQUE\"," +
                                "\"TimeZone\": \"2.0\"," +
                                "\"Zone\": \"30.00E\"" +

                            "}," +
                            "{" +
                                "\"Country\": \"MYANMAR\"," +
                                "\"TimeZone\": \"6.0\"," +
                                "\"Zone\": \"90.00E\"" +

                            "}," +
                            "{" +
                                "\"Country\": \"NAMIBIA\"," +
                                "\"TimeZone\": \"2.0\"," +
                                "\"Zone\": \"30.00E\"" +
                            "}," +
                            "{" +
                                "\"Country\": \"NAURU\"," +
                                "\"TimeZone\": \"12.0\"," +
                                "\"Zone\": \"180.00E\"" +

                            "}," +
                            "{" +
                                "\"Country\": \"NEPAL\"," +
                                "\"TimeZone\": \"5.30\"," +
                                "\"Zone\": \"82.30E\"" +
                            "}," +
                            "{" +
                                "\"Country\": \"NETHERLANDS\"," +
                                "\"TimeZone\": \"1.0\"," +
                                "\"Zone\": \"15.00E\"" +

                            "}," +
                            "{" +
                                "\"Country\": \"NETHERLANDS ANT.\"," +
                                "\"TimeZone\": \"-4.0\"," +
                                "\"Zone\": \"60.00W\"" +

                            "}," +
                            "{" +
                                "\"Country\": \"NEW CALEDONIA\"," +
                                "\"TimeZone\": \"11.0\"," +
                                "\"Zone\": \"165.00E\"" +

                            "}," +
                            "{" +
                                "\"Country\": \"NEW ZEALAND\"," +
                                "\"TimeZone\": \"12.0\"," +
                                "\"Zone\": \"180.00E\"" +

                            "}," +
                            "{" +
                                "\"Country\": \"NICARAGUA\"," +
                                "\"TimeZone\": \"-6.0\"," +
                                "\"Zone\": \"90.00W\"" +

                            "}," +
                            "{" +
                                "\"Country\": \"NIGER\"," +
                                "\"TimeZone\": \"1.0\"," +
                                "\"Zone\": \"15.00E\"" +

                            "}," +
                            "{" +
                                "\"Country\": \"NIGERIA\"," +
                                "\"TimeZone\": \"1.0\"," +
                                "\"Zone\": \"15.00E\"" +

                            "}," +
                            "{" +
                                "\"Country\": \"NIUE\"," +
                                "\"TimeZone\": \"2.0\"," +
                                "\"Zone\": \"30.00E\"" +

                            "}," +
                            "{" +
                                "\"Country\": \"NORTH KOREA\"," +
                                "\"TimeZone\": \"8.0\"," +
                                "\"Zone\": \"120.00E\"" +

                            "}," +
                            "{" +
                                "\"Country\": \"NORTH MARIANASCH\"," +
                                "\"TimeZone\": \"10.0\"," +
                                "\"Zone\": \"150.00E\"" +

                            "}," +
                            "{" +
                                "\"Country\": \"NORWAY\"," +
                                "\"TimeZone\": \"1.0\"," +
                                "\"Zone\": \"15.00E\"" +

                            "}," +
                            "{" +
                                "\"Country\": \"OMAN\"," +
                                "\"TimeZone\": \"4.0\"," +
                                "\"Zone\": \"60.00E\"" +

                            "}," +
                            "{" +
                                "\"Country\": \"PAKISTAN\"," +
                                "\"TimeZone\": \"5.0\"," +
                                "\"Zone\": \"75.00E\"" +

                            "}," +
                            "{" +
                                "\"Country\": \"PANAMA\"," +
                                "\"TimeZone\": \"-5.0\"," +
                                "\"Zone\": \"75.00W\"" +

                            "}," +
                            "{" +
                                "\"Country\": \"PAPUA NEW GUINEA\"," +
                                "\"TimeZone\": \"10.0\"," +
                                "\"Zone\": \"150.00E\"" +

                            "}," +
                            "{" +
                                "\"Country\": \"PARAGUAY\"," +
                                "\"TimeZone\": \"-4.0\"," +
                                "\"Zone\": \"60.00W\"" +

                            "}," +
                            "{" +
                                "\"Country\": \"PERU\"," +
                                "\"TimeZone\": \"-5.0\"," +
                                "\"Zone\": \"75.00W\"" +

                            "}," +
                            "{" +
                                "\"Country\": \"PHILIPPINES\"," +
                                "\"TimeZone\": \"8.0\"," +
                                "\"Zone\": \"120.00E\"" +

                            "}," +
                            "{" +
                                "\"Country\": \"PITCAIRN IS.\"," +
                                "\"TimeZone\": \"-8.30\"," +
                                "\"Zone\": \"127.30W\"" +

                            "}," +
                            "{" +
                                "\"Country\": \"POLAND\"," +
                                "\"TimeZone\": \"1.0\"," +
                                "\"Zone\": \"15.00E\"" +

                            "}," +
                            "{" +
                                "\"Country\": \"POLYNESIA\"," +
                                "\"TimeZone\": \"-10.0\"," +
                                "\"Zone\": \"150.00W\"" +

                            "}," +
                            "{" +
                                "\"Country\": \"PORTUGAL\"," +
                                "\"TimeZone\": \"\"," +
                                "\"Zone\": \"\"" +

                            "}," +
                            "{" +
                                "\"Country\": \"PUERTO RICO\"," +
                                "\"TimeZone\": \"-4.0\"," +
                                "\"Zone\": \"60.00W\"" +

                            "}," +
                            "{" +
                                "\"Country\": \"QATAR\"," +
                                "\"TimeZone\": \"3.0\"," +
                                "\"Zone\": \"45.00E\"" +

                            "}," +
                            "{" +
                                "\"Country\": \"REP. OF PALAU\"," +
                                "\"TimeZone\": \"9.0\"," +
                                "\"Zone\": \"135.00E\"" +

                            "}," +
                            "{" +
                                "\"Country\": \"REUNION\"," +
                                "\"TimeZone\": \"4.0\"," +
                                "\"Zone\": \"60.00E\"" +

                            "}," +
                            "{" +
                                "\"Country\": \"ROMANIA\"," +
                                "\"TimeZone\": \"2.0\"," +
                                "\"Zone\": \"30.00E\"" +

                            "}," +
                            "{" +
                                "\"Country\": \"RUSSIA\"," +
                                "\"TimeZone\": \"2.0\"," +
                                "\"Zone\": \"30.00E\"" +

                            "}," +
                            "{" +
                                "\"Country\": \"RWANDA\"," +
                                "\"TimeZone\": \"2.0\"," +
                                "\"Zone\": \"30.00E\"" +

                            "}," +
                            "{" +
                                "\"Country\": \"SAINT LUCIA\"," +
                                "\"TimeZone\": \"-4.0\"," +
                                "\"Zone\": \"60.00W\"" +

                            "}," +
                            "{" +
                                "\"Country\": \"SAMOA\"," +
                                "\"TimeZone\": \"-11.0\"," +
                                "\"Zone\": \"165.00W\"" +

                            "}," +
                            "{" +
                                "\"Country\": \"SAN MARINO\"," +
                                "\"TimeZone\": \"1.0\"," +
                                "\"Zone\": \"15.00E\"" +

                            "}," +
                            "{" +
                                "\"Country\": \"SAO TOME & E-PRI\"," +
                                "\"TimeZone\": \"-0.0\"," +
                                "\"Zone\": \"00.00W\"" +

                            "}," +
                            "{" +
                                "\"Country\": \"SAUDI ARABIA\"," +
                                "\"TimeZone\": \"3.0\"," +
                                "\"Zone\": \"45.00E\"" +

                            "}," +
                            "{" +
                                "\"Country\": \"SENEGAL\"," +
                                "\"TimeZone\": \"-0.0\"," +
                                "\"Zone\": \"00.00W\"" +

                            "}," +
                            "{" +
                                "\"Country\": \"SEYCHELLES\"," +
                                "\"TimeZone\": \"4.0\"," +
                                "\"Zone\": \"60.00E\"" +

                            "}," +
                            "{" +
                                "\"Country\": \"SIERRA LEONE\"," +
                                "\"TimeZone\": \"-0.0\"," +
                                "\"Zone\": \"00.00W\"" +

                            "}," +
                            "{" +
                                "\"Country\": \"SINGAPORE\"," +
                                "\"TimeZone\": \"8.0\"," +
                                "\"Zone\": \"120.00E\"" +

                            "}," +
                            "{" +
                                "\"Country\": \"SLOVAK\"," +
                                "\"TimeZone\": \"1.0\"," +
                                "\"Zone\": \"15.00E\"" +

                            "}," +
                            "{" +
                                "\"Country\": \"SLOVENIA\"," +
                                "\"TimeZone\": \"1.0\"," +
                                "\"Zone\": \"15.00E\"" +

                            "}," +
                            "{" +
                                "\"Country\": \"SOLOMON IS.\"," +
                                "\"TimeZone\": \"11.0\"," +
                                "\"Zone\": \"165.00E\"" +

                            "}," +
                            "{" +
                                "\"Country\": \"SOMALIA\"," +
                                "\"TimeZone\": \"3.0\"," +
                                "\"Zone\": \"45.00E\"" +

                            "}," +
                            "{" +
                                "\"Country\": \"SOUTH AFRICA\"," +
                                "\"TimeZone\": \"2.0\"," +
                                "\"Zone\": \"30.00E\"" +

                            "}," +
                            "{" +
                                "\"Country\": \"SOUTH KOREA\"," +
                                "\"TimeZone\": \"9.0\"," +
                                "\"Zone\": \"135.00E\"" +

                            "}," +
                            "{" +
                                "\"Country\": \"SPAIN\"," +
                                "\"TimeZone\": \"1.0\"," +
                                "\"Zone\": \"15.00E\"" +

                            "}," +
                            "{" +
                                "\"Country\": \"SRI LANKA\"," +
                                "\"TimeZone\": \"5.30\"," +
                                "\"Zone\": \"82.30E\"" +

                            "}," +
                            "{" +
                                "\"Country\": \"ST. HELENA\"," +
                                "\"TimeZone\": \"-0.0\"," +
                                "\"Zone\": \"00.00W\"" +

                            "}," +
                            "{" +
                                "\"Country\": \"ST. KITTS-NEVIS\"," +
                                "\"TimeZone\": \"-4.0\"," +
                                "\"Zone\": \"60.00W\"" +

                            "}," +
                            "{" +
                                "\"Country\": \"ST. PIERRE & MIQ\"," +
                                "\"TimeZone\": \"-3.0\"," +
                                "\"Zone\": \"45.00W\"" +

                            "}," +
                            "{" +
                                "\"Country\": \"ST. VIN. & GREN.\"," +
                                "\"TimeZone\": \"-4.0\"," +
                                "\"Zone\": \"60.00W\"" +

                            "}," +
                            "{" +
                                "\"Country\": \"SUDAN\"," +
                                "\"TimeZone\": \"2.0\"," +
                                "\"Zone\": \"30.00E\"" +

                            "}," +
                            "{" +
                                "\"Country\": \"SURINAME\"," +
                                "\"TimeZone\": \"-3.0\"," +
                                "\"Zone\": \"45.00W\"" +

                            "}," +
                            "{" +
                                "\"Country\": \"SWAZILAND\"," +
                                "\"TimeZone\": \"2.0\"," +
                                "\"Zone\": \"30.00E\"" +

                            "}," +
                            "{" +
                                "\"Country\": \"SWEDEN\"," +
                                "\"TimeZone\": \"1.0\"," +
                                "\"Zone\": \"15.00E\"" +

                            "}," +
                            "{" +
                                "\"Country\": \"SWITZERLAND\"," +
                                "\"TimeZone\": \"1.0\"," +
                                "\"Zone\": \"15.00E\"" +

                            "}," +
                            "{" +
                                "\"Country\": \"SYRIA\"," +
                                "\"TimeZone\": \"2.0\"," +
                                "\"Zone\": \"30.00E\"" +

                            "}," +
                            "{" +
                                "\"Country\": \"TAIWAN\"," +
                                "\"TimeZone\": \"8.0\"," +
                                "\"Zone\": \"120.00E\"" +

                            "}," +
                            "{" +
                                "\"Country\": \"TAJIKISTAN\"," +
                                "\"TimeZone\": \"4.0\"," +
                                "\"Zone\": \"60.00E\"" +

                            "}," +
                            "{" +
                                "\"Country\": \"TANZANIA\"," +
                                "\"TimeZone\": \"3.0\"," +
                                "\"Zone\": \"45.00E\"" +

                            "}," +
                            "{" +
                                "\"Country\": \"THAILAND\"," +
                                "\"TimeZone\": \"7.0\"," +
                                "\"Zone\": \"105.00E\"" +

                            "}," +
                            "{" +
                                "\"Country\": \"TOGO\"," +
                                "\"TimeZone\": \"-0.0\"," +
                                "\"Zone\": \"00.00W\"" +

                            "}," +
                            "{" +
                                "\"Country\": \"TONGA\"," +
                                "\"TimeZone\": \"13.0\"," +
                                "\"Zone\": \"195.00E\"" +

                            "}," +
                            "{" +
                                "\"Country\": \"TRINIDAD &TOBAGO\"," +
                                "\"TimeZone\": \"-4.0\"," +
                                "\"Zone\": \"60.00W\"" +

                            "}," +
                            "{" +
                                "\"Country\": \"TUNISIA\"," +
                                "\"TimeZone\": \"1.0\"," +
                                "\"Zone\": \"15.00E\"" +

                            "}," +
                            "{" +
                                "\"Country\": \"TURKEY\"," +
                                "\"TimeZone\": \"3.0\"," +
                                "\"Zone\": \"45.00E\"" +

                            "}," +
                            "{" +
                                "\"Country\": \"TURKMENISTAN\"," +
                                "\"TimeZone\": \"4.0\"," +
                                "\"Zone\": \"60.00E\"" +

                            "}," +
                            "{" +
                                "\"Country\": \"TURKS &CAICOS\"," +
                                "\"TimeZone\": \"-5.0\"," +
                                "\"Zone\": \"75.00W\"" +

                            "}," +
                            "{" +
                                "\"Country\": \"TUVALU\"," +
                                "\"TimeZone\": \"12.0\"," +
                                "\"Zone\": \"180.00E\"" +

                            "}," +
                            "{" +
                                "\"Country\": \"U.A.E.\"," +
                                "\"TimeZone\": \"4.0\"," +
                                "\"Zone\": \"60.00E\"" +

                            "}," +
                            "{" +
                                "\"Country\": \"U.K.\"," +
                                "\"TimeZone\": \"-0.0\"," +
                                "\"Zone\": \"00.00W\"" +

                            "}," +
                            "{" +
                                "\"Country\": \"USA\"," +
                                "\"TimeZone\": \"-4.0\"," +
                                "\"Zone\": \"60.00W\"" +

                            "}," +
                            "{" +
                                "\"Country\": \"UGANDA\"," +
                                "\"TimeZone\": \"3.0\"," +
                                "\"Zone\": \"45.00E\"" +

                            "}," +
                            "{" +
                                "\"Country\": \"UKRAINE\"," +
                                "\"TimeZone\": \"2.0\"," +
                                "\"Zone\": \"30.00E\"" +

                            "}," +
                            "{" +
                                "\"Country\": \"URUGUAY\"," +
                                "\"TimeZone\": \"-3.0\"," +
                                "\"Zone\": \"45.00W\"" +

                            "}," +
                            "{" +
                                "\"Country\": \"UZBEKISTAN\"," +
                                "\"TimeZone\": \"5.0\"," +
                                "\"Zone\": \"75.00E\"" +

                            "}," +
                            "{" +
                                "\"Country\": \"VANUATU\"," +
                                "\"TimeZone\": \"11.0\"," +
                                "\"Zone\": \"165.00E\"" +
                            "}," +
                            "{" +
                                "\"Country\": \"VATICAN CITY\"," +
                                "\"TimeZone\": \"1.0\"," +
                                "\"Zone\": \"15.00E\"" +
                            "}," +
                            "{" +
                                "\"Country\": \"VENEZUELLA\"," +
                                "\"TimeZone\": \"-4.0\"," +
                                "\"Zone\": \"60.00W\"" +

                            "}," +
                            "{" +
                                "\"Country\": \"VIETNAM\"," +
                                "\"TimeZone\": \"7.0\"," +
                                "\"Zone\": \"105.00E\"" +

                            "}," +
                            "{" +
                                "\"Country\": \"VIRGIN IS. (UK)\"," +
                                "\"TimeZone\": \"-4.0\"," +
                                "\"Zone\": \"60.00W\"" +

                            "}," +
                            "{" +
                                "\"Country\": \"VIRGIN IS. (USA)\"," +
                                "\"TimeZone\": \"-4.0\"," +
                                "\"Zone\": \"60.00W\"" +

                            "}," +
                            "{" +
                                "\"Country\": \"WALLIS & FUTUNA\"," +
                                "\"TimeZone\": \"12.0\"," +
                                "\"Zone\": \"180.00E\"" +

                            "}," +
                            "{" +
                                "\"Country\": \"WEST SAHARA\"," +
                                "\"TimeZone\": \"-1.0\"," +
                                "\"Zone\": \"15.00W\"" +

                            "}," +
                            "{" +
                                "\"Country\": \"WESTSAMOA\"," +
                                "\"TimeZone\": \"-11.0\"," +
                                "\"Zone\": \"165.00W\"" +

                            "}," +
                            "{" +
                                "\"Country\": \"YEMEN NORTH\"," +
                                "\"TimeZone\": \"3.0\"," +
                                "\"Zone\": \"45.00E\"" +

                            "}," +
                            "{" +
                                "\"Country\": \"YUGOSLAVIA\"," +
                                "\"TimeZone\": \"1.0\"," +
                                "\"Zone\": \"15.00E\"" +

                            "}," +
                            "{" +
                                "\"Country\": \"ZAIRE\"," +
                                "\"TimeZone\": \"2.0\"," +
                                "\"Zone\": \"30.00E\"" +

                            "}," +
                            "{" +
                                "\"Country\": \"ZAMBIA\"," +
                                "\"TimeZone\": \"2.0\"," +
                                "\"Zone\": \"30.00E\"" +

                            "}," +
                            "{" +
                                "\"Country\": \"ZIMBABWE\"," +
                                "\"TimeZone\": \"2.0\"," +
                                "\"Zone\": \"30.00E\"" +
                            "}" +

                        "]";
                    // Deserializes into a new ObservableCollection that replaces the empty one.
                    // The field now refers to a different object, so the list view must be bound
                    // to it afterwards, as the next statement does.
                    lstcountries = JsonConvert.DeserializeObject<ObservableCollection<CountryDetails>>(strcntry);
                    listViewCountry.ItemsSource = lstcountries;
                    // Preselects INDIA by a case-insensitive match; if no such entry existed,
                    // FirstOrDefault would give null and nothing would be selected. Setting
                    // SelectedItem in code counts as a selection change, so a handler attached to
                    // the list's ItemSelected event runs now, just as it would for a tap.
                    listViewCountry.SelectedItem = lstcountries.Where(x => x.Country.ToUpper() == "INDIA").FirstOrDefault();
                    // Shows the default country in the country search bar. Setting Text raises
                    // TextChanged, and if SearchBarCountry_TextChanged is attached it fills and
                    // shows the filtered country list; that is why hiding the list comes after
                    // this assignment.
                    searchbarCountry.Text = "INDIA";
                    listViewCountry.IsVisible = false;
                }
                catch (Exception)
                {
                }
            }
        }
        /// <summary>
        /// Decrypts Base64 text with AES. Both the key and the IV are derived from EncryptionKey
        /// and a fixed ASCII salt through Rfc2898DeriveBytes (PBKDF2). The plaintext bytes are read
        /// as UTF-16 little-endian (Encoding.Unicode), so the data must have been encoded that way
        /// before it was encrypted. Input that is not valid Base64 throws FormatException; a wrong
        /// key or salt normally surfaces as a CryptographicException when the final block's padding
        /// is removed. The cipherText parameter is reused to hold the result.
        /// </summary>
        public string decryptText(string cipherText, string EncryptionKey)
        {
          
            // Decoded before any key derivation, so malformed Base64 fails at once without the
            // cost of PBKDF2.
            byte[] cipherBytes = Convert.FromBase64String(cipherText);
            using (System.Security.Cryptography.Aes encryptor = System.Security.Cryptography.Aes.Create())
            {
                // Uses this constructor's default iteration count and hash. Whatever produced the
                // asset files must have derived its bytes with the same password, salt, iteration
                // count and hash, or decryption fails.
                System.Security.Cryptography.Rfc2898DeriveBytes pdb = new System.Security.Cryptography.Rfc2898DeriveBytes(EncryptionKey, System.Text.Encoding.ASCII.GetBytes("YOUR_SALT_HERE"));
                // Key and IV come from one continuous derived stream: the first 32 bytes become
                // the AES-256 key and the next 16 the IV. Swapping these two calls, or requesting
                // a different key length, changes both values and breaks decryption of the
                // existing files.
                encryptor.Key = pdb.GetBytes(32);
                encryptor.IV = pdb.GetBytes(16);
                using (System.IO.MemoryStream ms = new System.IO.MemoryStream())
                {
                    // The CryptoStream is opened in Write mode: ciphertext is written in, and the
                    // decrypted bytes collect in ms. Aes.Create defaults to CBC mode with PKCS7
                    // padding, which must match how the files were encrypted.
                    using (System.Security.Cryptography.CryptoStream cs = new System.Security.Cryptography.CryptoStream(ms, encryptor.CreateDecryptor(), System.Security.Cryptography.CryptoStreamMode.Write))
                    {
                        cs.Write(cipherBytes, 0, cipherBytes.Length);
                        // Closing the CryptoStream processes the final block and strips its
                        // padding; reading ms before this point would miss the last block. Closing
                        // also closes ms, but MemoryStream.ToArray still works on a closed stream.
                        cs.Close();
                    }
                    // Encoding.Unicode uses two bytes per character here, so a plaintext of 10
                    // decrypted bytes yields a 5-character string.
                    cipherText = System.Text.Encoding.Unicode.GetString(ms.ToArray());
                }
            }
            return cipherText;

        }

        /// <summary>
        /// Loads the places of one country. The asset name is 'Places/', then the country name
        /// exactly as it appears in the country list, then '.city': 'INDIA' reads
        /// 'Places/INDIA.city' and 'U.K.' reads 'Places/U.K..city'. The text comes from the
        /// platform IAppFiles service, is decrypted by decryptText and deserialized into a new
        /// tempdata. Nothing here catches errors, so a missing file, wrong key or bad JSON
        /// propagates to the caller.
        /// </summary>
        private void ReadAllPlaces(string Countryname)
        {
            String key = "YOUR_ENCRYPTION_KEY_HERE";
            string text = DependencyService.Get<torsaTro.Interfaces.IAppFiles>().readassets("Places/" + Countryname +".city");
            text = decryptText(text, key);
            // Replaces the collection instead of filling the old one. SearchBar_TextChanged reads
            // tempdata afresh on each keystroke, so it sees the new list without any rebinding.
            tempdata = JsonConvert.DeserializeObject<ObservableCollection<placeList>>(text);
        }

        /// <summary>
        /// Reacts to a country being chosen, whether by a tap or by the INDIA preselection in
        /// loadCountries. It records the country, shows its name in the country search bar,
        /// collapses the country list, loads that country's places and moves focus to the place
        /// search bar.
        /// </summary>
        private async void listViewCountry_ItemSelected(object sender, EventArgs e)
        {
            // A null selection gives nothing to load, so the handler does nothing in that case.
            if (listViewCountry.SelectedItem != null)
            {
                // The 'as' cast gives null for anything that is not a CountryDetails.
                // selectedCountry then becomes null, and listViewPlace_ItemSelected skips copying
                // country data onto the place.
                selectedCountry = listViewCountry.SelectedItem as CountryDetails;


                if (selectedCountry != null)
                {
                    string cntry = selectedCountry.Country;
                    // Cleared before loading so that, if ReadAllPlaces throws, searches find no
                    // places rather than the previous country's list.
                    tempdata.Clear();
                    // Setting the text raises the country search bar's TextChanged, which can fill
                    // and show the country list again. The two statements after it clear and hide
                    // the list, so they must stay after this assignment.
                    searchbarCountry.Text = cntry;
                    // Dropping ItemsSource empties the visible list without touching lstcountries;
                    // typing in the country search bar rebuilds the list from lstcountries.
                    listViewCountry.ItemsSource = null;
                    listViewCountry.IsVisible = false;
                    ReadAllPlaces(cntry);
                    // Focus moves to the place search bar, the next field the user fills.
                    searchbar.Focus();
                }
            }
        }


        /// <summary>
        /// Filters the loaded places as the user types. Fewer than three characters hide the list;
        /// three or more show every place whose name starts with the typed text. Both sides are
        /// upper-cased before comparing, so 'del' and 'DEL' match the same names. Each keystroke
        /// filters a fresh snapshot of tempdata, so the result reflects whatever ReadAllPlaces last
        /// loaded.
        /// </summary>
        private void SearchBar_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Upper-cased once here, so the filter below only has to upper-case each place name.
            string letter = e.NewTextValue.ToUpper();
            if (letter.Length < 3)
            {
                listViewPlace.ItemsSource = null;
                listViewPlace.IsVisible = false;
            }
            else
            {
                // This is a prefix match, not a substring match: typing 'PUR' finds names that
                // begin with PUR but not names that merely contain it. The result is a new list,
                // so later changes to tempdata do not update what is shown until the next
                // keystroke.
                listViewPlace.ItemsSource = tempdata.ToList().Where(x => x.placename.ToUpper().StartsWith(letter)).ToList();
                listViewPlace.IsVisible = true;
            }
        }
        /// <summary>
        /// Filters the country list by prefix as the user types. Unlike the place search there is
        /// no minimum length, so one letter is enough, and 'IN' shows INDIA and INDONESIA. An empty
        /// search bar hides the list. Each call filters the full lstcountries, so deleting letters
        /// widens the result again.
        /// </summary>
        private void SearchBarCountry_TextChanged(object sender, TextChangedEventArgs e)
        {



            // The country names are stored in capitals, and the comparison below upper-cases them
            // as well, so both sides are compared in the same case.
            string letter = e.NewTextValue.ToUpper();
            // Tests the control's current Text rather than the event's value; an empty or null
            // text hides the list instead of showing every country.
            if (string.IsNullOrEmpty(searchbarCountry.Text))
            {
                listViewCountry.ItemsSource = null;
                listViewCountry.IsVisible = false;
            }
            else
            {
                listViewCountry.ItemsSource = lstcountries.ToList().Where
                (x => x.Country.ToUpper().StartsWith(letter)).ToList();
                listViewCountry.IsVisible = true;
            }

        }

        /// <summary>
        /// Handles the choice of a place. It completes the place with the selected country's data
        /// and asks the user to confirm. On OK it stores the place in the target chosen by Gender
        /// and SavingType, then closes the page unless showsavebtn is set. At the end the handler
        /// clears the list's selection, which raises this event again with a null item.
        /// </summary>
        private async void listViewPlace_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            // A null item comes from this handler resetting SelectedItem after a confirmed save;
            // returning here keeps that second event from doing anything.
            if (e.SelectedItem == null)
            {
                return;
            }
            // Kept in the page-wide item field, not a local, because chkWartime and
            // btnSaveAsDefault_Clicked read it later. The steps below change its fields before the
            // user confirms.
            item = (placeList)e.SelectedItem;
            // Country text taken from the country list's selected item. Whenever selectedCountry
            // is set, the branch further down overwrites it with that country's name.
            item.country = listViewCountry.SelectedItem.ToString();
            item.country = listViewCountry.SelectedItem.ToString();
            // Coordinates are strings. A whole number gets '.00' appended so that it contains a
            // decimal point: '28' becomes '28.00', while '28.61' is left alone.
            if (!item.latitude.Contains("."))
            {
                item.latitude = item.latitude + ".00";
            }
            // The same padding for longitude: '77' becomes '77.00'.
            if (!item.longitude.Contains("."))
            {
                item.longitude = item.longitude + ".00";
            }
            try
            {
                // This rewrite applies to latitude only. If the part after the first dot is
                // exactly '401', the value becomes the integer part plus '.40', so '12.401' turns
                // into '12.40', while '12.4010' and '12.40' stay as they are. After the padding
                // above there is always a dot, so latParts has at least two elements.
                string[] latParts = item.latitude.Split('.');
                if (latParts[1].Equals("401"))
                {
                    item.latitude = latParts[0] + ".40";
                }
            }
            catch (Exception)
            {
            }
            // Copies country-level data onto the place, so the stored place carries the zone and
            // time zone of the chosen country rather than values from the place file.
            if (selectedCountry != null)
            {
                item.country = selectedCountry.Country.ToString();
                // a country listed without a zone (PORTUGAL) leaves the place's own zone
                if (selectedCountry.Zone.Length > 0)
                {
                    // Splits the country's Zone into its number and its trailing letter: '82.30E'
                    // gives zone '82.30' and zonesign 'E', and '60.00W' gives '60.00' and 'W'.
                    item.zone = selectedCountry.Zone.ToString().Substring(0, selectedCountry.Zone.Length - 1);
                    item.zonesign = selectedCountry.Zone.ToString().Substring(selectedCountry.Zone.Length - 1);
                }

                // Copied whenever a country is set, even if its TimeZone is empty, so PORTUGAL
                // places end up with an empty Timezone.
                item.Timezone = selectedCountry.TimeZone;
            }


            // DisplayAlert returns true for OK and false for Cancel. The alert shows the
            // coordinates after the padding and rewrite above, because those changes have already
            // been made to item.
            bool blnConfirm = await DisplayAlert(item.placename, "State : " + item.statename + "\nLatt : " + item.latitude + "\nLongt: " + item.longitude
                + "\nCountry : " + item.country, "OK", "Cancel");
            // Writing the name back raises the place search bar's TextChanged, which would show
            // matches again for a name of three or more letters. The list is therefore hidden
            // right after, whether or not the user confirmed.
            searchbar.Text = item.placename;
            listViewPlace.IsVisible = false;
            // On Cancel nothing is stored, the page stays open and the list selection is left as
            // it is; item still holds the cancelled place.
            if (blnConfirm)
            {
                // Every SavingType except 0 runs chkWartime. It is async void and not awaited, so
                // the saving below runs as soon as chkWartime reaches its first await, the popup.
                // Any values it writes onto item after the user answers are set after this save
                // has already happened.
                if (SavingType != 0)
                {
                    chkWartime(item);
                }
                // Gender 0 or 1 takes precedence over every SavingType. A page opened with both
                // set stores the place only under spMale or spFemale.
                if (Gender == 0 || Gender == 1)
                {
                    // match: the place of its first (0) or second (1) person
                    Application.Current.Properties[Gender == 0 ? "spMale" : "spFemale"] = item;
                }
                else if (SavingType == 0)
                {
                    // The Properties targets hold the place object itself, while the Preferences
                    // targets below hold a JSON string, so code that reads these keys must expect
                    // the matching form.
                    Application.Current.Properties["selectedPlace"] = item;
                }
                else if (SavingType == 2)
                {
                    // SavingType 2 uses the Properties key CurrentTransitPlace.
                    // btnSaveAsDefault_Clicked uses the same name in Preferences, and the two
                    // stores are separate.
                    Application.Current.Properties["CurrentTransitPlace"] = item;
                }
                else if (SavingType == 3)
                {
                    // SavingType 3, like 4 and 11 below, keeps the object in Properties, under
                    // HoraPlace, OtherPlace and AstroPlace respectively.
                    Application.Current.Properties["HoraPlace"] = item;
                }
                else if (SavingType == 4)
                {
                    Application.Current.Properties["OtherPlace"] = item;
                }
                else if (SavingType == 5)
                {
                    // SavingType 5 is the one numbered type that persists here through
                    // Preferences, as a JSON string under SwipeDefaultPlace.
                    Preferences.Set("SwipeDefaultPlace", JsonConvert.SerializeObject(item));
                }
                else if (SavingType == 11)
                {
                    Application.Current.Properties["AstroPlace"] = item;
                }
                else
                {
                    // Fallback for every other SavingType, including 1 and the default -1: the
                    // place is saved as JSON under the TransitPlace preference.
                    Preferences.Set("TransitPlace", JsonConvert.SerializeObject(item));
                }
                // Without the save button, the page closes right after a confirmed choice.
                // PopAsync is not awaited, so the selection reset below runs while the page is
                // being removed.
                if (!showsavebtn)
                {
                    Navigation.PopAsync();
                }
                // Clearing the selection allows the same place to be picked again. It raises
                // ItemSelected with a null item, which the check at the start of this handler
                // ignores.
                listViewPlace.SelectedItem = null;
            }
        }
        /// <summary>
        /// Asks clsWartime whether, at the current device time, the chosen place has a non-zero
        /// hour or minute adjustment. If so, it shows popupWtcon, and only when the popup closes
        /// with 'Apply' does it copy the sign, hours and minutes onto item. It reads the place
        /// through p but writes to the item field; the only caller passes item, so both refer to
        /// the same place. Failures in the dictionary reads or conversions are caught and ignored.
        /// </summary>
        private async void chkWartime(placeList p)
        {
            clsWartime wt = new clsWartime();
            // Local device time at the moment of selection, passed as separate unpadded strings:
            // 9:05 gives Hour '9' and Minute '5'.
            DateTime _dt = DateTime.Now;
            Dictionary<string, string> dict = wt.CheckWT(_dt.Day.ToString(), _dt.Month.ToString(),
                                               _dt.Year.ToString(), _dt.Hour.ToString(),
                                               _dt.Minute.ToString(), _dt.Second.ToString(),
                                               p.country, p.placename);
            try
            {
                // This compares strings against the exact text '0': the popup appears when either
                // value is anything else, so '00' would also count as an adjustment.
                if (dict["War_Minute"] !="0" || dict["War_Hour"] !="0")
                {
                    Popups.popupWtcon popupBd = new Popups.popupWtcon();
                    // Pushes the popup with animation, then waits on PopupClosedTask for the text
                    // the popup closes with; only 'Apply' leads to writing the values.
                    await PopupNavigation.Instance.PushAsync(popupBd, true);
                    if (await popupBd.PopupClosedTask == "Apply")
                    {
                        // The sign is read under the key war_Sign, which starts with a lower-case
                        // w unlike War_Hour and War_Minute. A lookup succeeds only if the
                        // dictionary CheckWT returns has a matching key under its comparer; a
                        // missing key throws KeyNotFoundException into the catch.
                        item.wtSign = dict["war_Sign"];
                        // Convert.ToInt32 parses the strings, so '5' gives 5. Non-numeric text
                        // throws FormatException into the empty catch, and by then wtSign has
                        // already been set.
                        item.wtHour = Convert.ToInt32(dict["War_Hour"]);
                        item.wtMinute = Convert.ToInt32(dict["War_Minute"]);

                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Persists the last selected place as JSON in Preferences, which survive app restarts. The
        /// key follows SavingType, as the button's label does: 0 writes DefaultPlace, 2 writes
        /// CurrentTransitPlace, and anything else writes TransitPlace. The saved place is whichever
        /// was last selected, confirmed or not; before any selection item is null, which
        /// JsonConvert writes as the text 'null'.
        /// </summary>
        private async void btnSaveAsDefault_Clicked(object sender, EventArgs e)
        {
            if (SavingType == 0)
            {
                Preferences.Set("DefaultPlace", JsonConvert.SerializeObject(item));
            }
            else if (SavingType == 2)
            {
                Preferences.Set("CurrentTransitPlace", JsonConvert.SerializeObject(item));
            }
            else
            {
                Preferences.Set("TransitPlace", JsonConvert.SerializeObject(item));
            }

        }

        /// <summary>
        /// Pressing the keyboard's search key does nothing; results come from SearchBar_TextChanged
        /// as the user types.
        /// </summary>
        private void searchbar_SearchButtonPressed(object sender, EventArgs e)
        {

        }
    }
}
