/*
 * Picks the app's first page according to which constructor the platform host calls. The
 * parameterless constructor reads stored login credentials and, when there are none, posts the
 * device id and current time to a trial-mode endpoint. It then shows the login page, the home
 * carousel or an error page depending on the reply. Static fields (userdet, blnAppExpried, screen
 * size) are shared with other code, and OnSleep saves app settings to Preferences as JSON.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using torsaTro.Gen_Classes;
using torsaTro.Interfaces;
using torsaTro.Models;
using torsaTro.Pages;
using TELDANIA.Pages.ErroMessagePages;
using GARVOZA.Pages.CustomPages;
using Newtonsoft.Json;
using Rg.Plugins.Popup.Pages;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace torsaTro
{

    public partial class App : Xamarin.Forms.Application
    {
       /// <summary>
       /// Filled from clsGen.getLoginCredential in the parameterless constructor; null means
       /// nothing was stored.
       /// </summary>
       public static clsUserDetails userdet;
        public static int ScreenHeight { get; set; }
        /// <summary>
        /// When true, the parameterless constructor goes straight to login, and CheckTimePeriod
        /// does not put up its error page.
        /// </summary>
        public static bool blnAppExpried = false;
        public static int ScreenWidth { get; set; }
        /// <summary>
        /// Shows planExpired with the given plans and an optional user, skipping every login and
        /// trial check.
        /// </summary>
        public App(List<SubscriptionPlans> Plans,clsUserDetails user=null)
        {
            InitializeComponent();
            MainPage = new planExpired(Plans,user);
        }
        public App()
        {
            // The page is built only when the current application has no MainPage yet.
            if (Application.Current.MainPage == null)
            {
                // Flags are set before any page is built, so the experimental controls those pages
                // use are switched on.
                Device.SetFlags(new[] { "Expander_Experimental", "RadioButton_Experimental", "SwipeView_Experimental", "Shapes_Experimental", "Brush_Experimental" });

                InitializeComponent();
                // The instance is created only for whatever its constructor does; no reference is
                // kept.
                new clsConnectivity();
                // the overlay the device shows while ShowLoadingPage/HideLoadingPage run
                DependencyService.Get<IActivityIndicator>().InitLoadingPage(new LoadingIndicatorPage2());

                    if (blnAppExpried)
                    {
                        MainPage = new NavigationPage(new loginuser(false));

                    }
                    else
                    {
                        userdet = clsGen.getLoginCredential();

                        if (userdet == null || clsGen.isUserLogin == false)
                        {
                            // Blocks until the trial check finishes. A false result means the user
                            // must log in.
                            if (!CheckTimePeriod().Result)
                            {
                                MainPage = new NavigationPage(new loginuser(false));
                            }
                            else
                            {
                                // The trial is still valid, so the home page opens in
                                // not-logged-in mode.
                                clsGen.isUserLogin = false;
                                MainPage = new NavigationPage(new HomeCarouselPage());
                            }


                        }
                        else
                        {
                            MainPage = new NavigationPage(new HomeCarouselPage());
                        }
                    }
            }


    
    }

        /// <summary>
        /// The check ignores case: the default "Login Required" opens login, and any text without
        /// "login" opens horoscopePage.
        /// </summary>
        public App(string Value = "Login Required")
        {
            if (Application.Current.MainPage == null)
            {
                Device.SetFlags(new[] { "Expander_Experimental", "RadioButton_Experimental", "SwipeView_Experimental", "Shapes_Experimental", "Brush_Experimental" });

                InitializeComponent();


               
                if (Value.ToLower().Contains("login"))
                {
                MainPage = new NavigationPage(new loginuser(false));

                }
                else
                {
                    MainPage = new NavigationPage(new horoscopePage());
                }
            }



        }

        /// <summary>
        /// Always shows the loading page, with no check for an existing MainPage.
        /// </summary>
        public App(string value="", int Valu = 0)
        {
            Device.SetFlags(new[] { "Expander_Experimental", "RadioButton_Experimental", "SwipeView_Experimental", "Shapes_Experimental", "Brush_Experimental" });

            InitializeComponent();

            MainPage = new NavigationPage(new pgMainLoadingPage());
        }

        /// <summary>
        /// Returns an empty string when secure storage throws; an empty string is also the starting
        /// value.
        /// </summary>
        async Task<string> getLogin()
        {
            string logindetail = "";

            try
            {
                logindetail = await SecureStorage.GetAsync("LoginCredential");
            }
            catch (Exception)
            {
                // Possible that device doesn't support secure storage on device.
            }

            return logindetail;


        }

        /// <summary>
        /// Returns true only when the server reply parses as clsUserDetails and the trial has not
        /// run out. A reply containing "Device Blocked" or "Login Mandatory" sets a message and
        /// gives false.
        /// </summary>
        async Task<bool> CheckTimePeriod()
        {
            bool blnCheck = false;


            if (!clsGen.NetConnected)
            {
                blnCheck = false;
            }

            String Message = String.Empty;

            

            DateTime dt = DateTime.Now;

            clsUserDetails User = new clsUserDetails();
            User.device_id = DependencyService.Get<IServiceIMEI>().getImei();
            // Rebuilding the date drops the milliseconds, so the time is sent at whole-second
            // precision.
            User.logindate = new DateTime(dt.Year, dt.Month, dt.Day, dt.Hour, dt.Minute, dt.Second);

            string UpdatedText = JsonConvert.SerializeObject(User);

            string response = clsApi.webResponsePost(UpdatedText, "https://api.horoscope-service.example/loginregister/TrialMode?makelogEntry=true");


            if (response.Contains("Device Blocked"))
            {
                Message = "Device Blocked from Accessing this App";
                blnCheck = false;
            }

            if (response.Contains("Login Mandatory"))
            {
                Message = "Free usage ended. Registration Required";
                blnCheck = false;
            }

            // A message appears only for the two blocked replies, and the error page is skipped
            // when the app is flagged expired.
            if (!String.IsNullOrEmpty(Message))
            {
                if (!blnAppExpried)
                {
                    pgErrorMessage pgError = new pgErrorMessage(Message);

                    MainPage = new NavigationPage(pgError);
                }
            }
            else
            {
                try
                {
                    clsUserDetails user = JsonConvert.DeserializeObject<clsUserDetails>(response);

                    DateTime Date = user.startdate;



                    if (Date.AddDays(60) > DateTime.Now)
                    {
                        // Both sides are whole dates. Example: startdate three days ago gives 7 −
                        // 3 = 4, so "4 Days Remaining"; seven or more days ago gives under 1, so
                        // the method returns false. When startdate is 60 or more days back, this
                        // count is skipped.
                        var diffdays = user.startdate.Date.AddDays(7) - DateTime.Now.Date;


                        if (diffdays.TotalDays < 1)
                        {
                            return false;
                        }

                        clsGen.daysRemaining = ((int)diffdays.TotalDays) + " Days Remaining";

                    }

                    blnCheck = true;
                }
                catch (Exception)
                {
                    // A reply that isn't valid JSON, or that deserializes to null, ends here as
                    // false.
                    blnCheck = false;
                }

            }

            return blnCheck;
        }


        /// <summary>
        /// Builds no page, so MainPage stays unset.
        /// </summary>
        public App(bool updateApp)
        {
            Device.SetFlags(new[] { "Expander_Experimental", "RadioButton_Experimental", "SwipeView_Experimental", "Shapes_Experimental", "Brush_Experimental" });

            InitializeComponent();
        }
        protected override void OnStart()
        {
          

        }

        protected override void OnSleep()
        {
            // Runs each time the app goes to the background, overwriting the "AppSettings"
            // preference with a freshly built settings object.
            clsAppSettings app = new clsAppSettings();

            String updatedDetails = JsonConvert.SerializeObject(app);

            Preferences.Set("AppSettings", updatedDetails);

        }

        protected override void OnResume()
        {
            // Handle when your app resumes
        }
    }
}
