/*
 * Static helper hub for a Xamarin.Forms astrology app. It covers date and degree/time-zone string
 * conversion, planet colour and name lookups, language index mapping, JSON persistence through
 * Preferences and Application.Current.Properties, two-way sync of birth-data records with a web
 * API, and the login and trial-period flow. Records live as one-line JSON files under a root
 * folder, one subfolder per category; the getters and sync routines read that tree. A successful
 * login stores the serialised credential under "LoginCredential" and fills App.userdet plus the
 * static Token/userid fields. getbCategoryFolder, syncData and getalltorsatro depend on those
 * values, so login has to run first. The instance members share the messages field for the popup
 * currently being awaited.
 */
using torsaTro.AstroClasses;
using torsaTro.Interfaces;
using torsaTro.Models;
using torsaTro.Pages;
using torsaTro.Popups;
using JALLELIN.Popups.Reviewppop;
using Newtonsoft.Json;
using Plugin.Permissions;
using Plugin.Permissions.Abstractions;
using Rg.Plugins.Popup.Services;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;
using Color = Xamarin.Forms.Color;
using PermissionStatus = Plugin.Permissions.Abstractions.PermissionStatus;

namespace torsaTro.Gen_Classes
{
    /// <summary>
    /// Nearly every member is static. The only instance members are the login/trial checks
    /// (CheckUserLogin, CheckTimePeriod, MainActivityMethods, MAinAppMethods) and rgbToclor, and
    /// only the login/trial checks use the messages field.
    /// </summary>
    public class clsGen
    {
        /// <summary>
        /// Builds the path from the platform's MyDocuments folder plus "/AstroBioData" and creates
        /// the folder on first use, so callers can write into the returned path straight away.
        /// Calling it repeatedly is harmless because the existence check skips creation.
        /// </summary>
        public static string getBioDataFolder()
        {
            var dbpath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.MyDocuments) + "/AstroBioData";
            if (!Directory.Exists(dbpath))
            {
                Directory.CreateDirectory(dbpath);
            }
            return dbpath;
        }
        /// <summary>
        /// Holds the popup currently shown by the instance login/trial methods so they can await
        /// its PopupClosedTask for the user's button choice.
        /// </summary>
        popupMessages messages;
        /// <summary>
        /// Token, userid and sessionid are filled by getLogin and MainActivityMethods after a
        /// successful server login; they stay at their defaults until then.
        /// </summary>
        public static string Token;
        public static string userid;
        public static string CurrentPage { get; set; }
        public static string sessionid;
        public static string email;
        public static string publickey = "YOUR_PUBLIC_KEY";
        /// <summary>
        /// Set only during a trial to text such as "4 Days Remaining"; it is not cleared when a
        /// full login succeeds.
        /// </summary>
        public static string daysRemaining { get; set; }
        public static Popups.popQuickKundli popQkKundli;
        public const string retrograde = "⁃";
        public const string combust = "☀";
        public const string exalted = "＋";
        public const string deb = "✷";
        /// <summary>
        /// isUserLogin turns true after either login path succeeds; MAinAppMethods reads it
        /// together with App.userdet to decide whether a trial check is needed.
        /// </summary>
        public static bool isUserLogin = false;
        public static bool loginMandatory = false;

        /// <summary>
        /// Read by getbCategoryFolder, CheckTimePeriod and MainActivityMethods to choose between
        /// network and local behaviour; nothing in this class assigns it.
        /// </summary>
        public static bool NetConnected;
        public static string appStoragePath = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments);

        /// <summary>
        /// Category list for the record folders. getbCategoryFolder replaces it wholesale, and it
        /// ends as a single fallback entry when the fetched or cached JSON cannot be parsed.
        /// </summary>
        public static List<clsGroup> FolderCategory = new List<clsGroup>();
        public const string appname = "Kundli Chakra 2023";
        public static ObservableCollection<Models.Orders> AllOrders { get; internal set; }

        /// <summary>
        /// Reads the width of the current main page. Before Xamarin.Forms has laid that page out
        /// the value is the framework default of -1, so it is only meaningful after the first
        /// layout pass.
        /// </summary>
        public static double getscreenwidth()
        {

            return Application.Current.MainPage.Width;
        }

        /// <summary>
        /// Each part except the year is parsed as an integer and re-padded to two digits. For
        /// example dd "5", mm "3", hh "7", min "9", ss "0" give "05/03/&lt;year&gt;   07:09:00
        /// Hrs", with the year text passed through untouched. A non-numeric part throws
        /// FormatException. A null part goes through Convert.ToInt32 as 0 and becomes "00".
        /// </summary>
        public static string getFormatedDate(string dd, string mm, string yy, string hh, string min, string ss)
        {
            dd = Convert.ToInt32(dd).ToString("00");
            mm = Convert.ToInt32(mm).ToString("00");
            hh = Convert.ToInt32(hh).ToString("00");
            min = Convert.ToInt32(min).ToString("00");
            ss = Convert.ToInt32(ss).ToString("00");
            return dd + "/" + mm + "/" + yy + "   " + hh + ":" + min + ":" + ss + " Hrs";
        }
        /// <summary>
        /// Parses a hex colour string with Color.FromHex and wraps it in a solid brush, for use
        /// where a Brush rather than a Color is required.
        /// </summary>
        internal static Brush convertStringToBrush(string v)
        {
            return new SolidColorBrush(Color.FromHex(v));
        }

        public static Color headingColor = Color.FromHex("#0068eb");
        /// <summary>
        /// Zero-based, so a 1-based month number is looked up as monthname[month - 1]; compare
        /// arrMonth at the end of the class, which is padded to be 1-based.
        /// </summary>
        public static string[] monthname = { "January", "February", "March", "April", "May", "June", "July", "August", "September", "October", "November", "December" };
        /// <summary>
        /// languageCode and countryCode are parallel 14-entry arrays: the same index pairs a
        /// language code with its country code. Two languageCode slots hold no code.
        /// </summary>
        public static string[] languageCode = { "en", "hi", "", "gu", "mr", "bn", "", "kn", "ml", "ta", "te", "fr", "de", "ur" };
        public static string[] countryCode = { "IN", "IN", "IN", "IN", "IN", "IN", "IN", "IN", "IN", "IN", "IN", "FR", "DE", "PK" };

        /// <summary>
        /// Validity is decided entirely by the DateTime constructor. Day 31 in month 4, day 29 in
        /// month 2 of a non-leap year, or month 0 all throw, and the exception is caught and turned
        /// into false. Non-numeric text (FormatException) ends the same way, and a null part
        /// converts to 0 and therefore fails.
        /// </summary>
        public static bool CheckValidDateTime(string dd, string mm, string yy)
        {
            try
            {
                DateTime dt = new DateTime(Convert.ToInt32(yy), Convert.ToInt32(mm), Convert.ToInt32(dd));
                return true;

            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                return false;
            }

        }
        /// <summary>
        /// Normalises a day or month string for display. Null, empty or "00" returns "0". A single
        /// character, including "0", is returned as is. A longer string that starts with '0' has
        /// its zeros removed, so "07" becomes "7", and strings such as "12" pass through unchanged.
        /// </summary>
        public static String getSignleDigitDate(string d)
        {
            if (string.IsNullOrEmpty(d) || d == "00") return "0";
            if (d[0] + "" == "0")
            {
                if (d.Length > 1)
                {
                    d = d.Replace("0", "");
                }
            }
            return d;
        }




        /// <summary>
        /// Shows the platform loading page through the IActivityIndicator service. The short await
        /// hands control back to the UI loop so the overlay can appear before the caller continues;
        /// stopindicator must be called to remove it.
        /// </summary>
        public static async Task startindicator()
        {
            DependencyService.Get<IActivityIndicator>().ShowLoadingPage("Loading...");
            await Task.Delay(10);
        }

        public static void stopindicator()
        {

            DependencyService.Get<IActivityIndicator>().HideLoadingPage();
        }
        /// <summary>
        /// Updates the message on the loading page opened by startindicator; an empty default
        /// clears the text.
        /// </summary>
        public static void changeLoadingText(string Text = "")
        {

            DependencyService.Get<IActivityIndicator>().UpdateText(Text);
        }
        /// <summary>
        /// Maps a language picker position (0 to 14) to the language setting. Any other index
        /// leaves clsAppSettings.DefaultLanguage unchanged. The order here must stay identical to
        /// getselectLangIndex, which performs the reverse mapping.
        /// </summary>
        public static void changeLang(int pkrindex)
        {
            if (pkrindex == 0)
            {
                clsAppSettings.DefaultLanguage = language.English;
            }
            else if (pkrindex == 1)
            {
                clsAppSettings.DefaultLanguage = language.Hindi;
            }
            else if (pkrindex == 2)
            {
                clsAppSettings.DefaultLanguage = language.Marathi;
            }
            else if (pkrindex == 3)
            {
                clsAppSettings.DefaultLanguage = language.Punjabi;
            }
            else if (pkrindex == 4)
            {
                clsAppSettings.DefaultLanguage = language.Gujarati;

            }
            else if (pkrindex == 5)
            {
                clsAppSettings.DefaultLanguage = language.Bengali;
            }
            else if (pkrindex == 6)
            {
                clsAppSettings.DefaultLanguage = language.Oriya;
            }
            else if (pkrindex == 7)
            {
                clsAppSettings.DefaultLanguage = language.Kannad;
            }
            else if (pkrindex == 8)
            {
                clsAppSettings.DefaultLanguage = language.Malayalam;
            }
            else if (pkrindex == 9)
            {
                clsAppSettings.DefaultLanguage = language.Tamil;
            }
            else if (pkrindex == 10)
            {
                clsAppSettings.DefaultLanguage = language.Telgu;
            }
            else if (pkrindex == 11)
            {
                clsAppSettings.DefaultLanguage = language.French;
            }
            else if (pkrindex == 12)
            {
                clsAppSettings.DefaultLanguage = language.German;
            }
            else if (pkrindex == 13)
            {
                clsAppSettings.DefaultLanguage = language.Dutch;

            }
            else if (pkrindex == 14)
            {
                clsAppSettings.DefaultLanguage = language.Spanish;

            }
        }

        /// <summary>
        /// Inverse of changeLang: returns the picker position for the current language. Any
        /// language outside the fifteen listed falls through to 0, which is the English slot.
        /// </summary>
        public static int getselectLangIndex()
        {
            int index = 0;
            if (clsAppSettings.DefaultLanguage == language.English)
            {
                index = 0;
            }
            else if (clsAppSettings.DefaultLanguage == language.Hindi)
            {
                index = 1;
            }
            else if (clsAppSettings.DefaultLanguage == language.Marathi)
            {
                index = 2;
            }
            else if (clsAppSettings.DefaultLanguage == language.Punjabi)
            {
                index = 3;
            }
            else if (clsAppSettings.DefaultLanguage == language.Gujarati)
            {
                index = 4;

            }
            else if (clsAppSettings.DefaultLanguage == language.Bengali)
            {
                index = 5;
            }
            else if (clsAppSettings.DefaultLanguage == language.Oriya)
            {
                index = 6;
            }
            else if (clsAppSettings.DefaultLanguage == language.Kannad)
            {
                index = 7;
            }
            else if (clsAppSettings.DefaultLanguage == language.Malayalam)
            {
                index = 8;
            }
            else if (clsAppSettings.DefaultLanguage == language.Tamil)
            {
                index = 9;
            }
            else if (clsAppSettings.DefaultLanguage == language.Telgu)
            {
                index = 10;
            }
            else if (clsAppSettings.DefaultLanguage == language.French)
            {
                index = 11;
            }
            else if (clsAppSettings.DefaultLanguage == language.German)
            {
                index = 12;
            }

            else if (clsAppSettings.DefaultLanguage == language.Dutch)
            {
                index = 13;

            }
            else if (clsAppSettings.DefaultLanguage == language.Spanish)
            {
                index = 14;

            }
            return index;
        }

        /// <summary>
        /// Persists the picker index under the "Langsave" preference key; getSavedLang returns 0
        /// (the English slot in changeLang) when nothing has been saved.
        /// </summary>
        public static void saveLangSelection(int index = 0)
        {
            Preferences.Set("Langsave", index);
        }
        public static int getSavedLang()
        {
            return Preferences.Get("Langsave", 0);
        }

        /// <summary>
        /// Splits a degree/minute/second string into three parts. Input with ':' is split directly,
        /// so "12:30:45" gives {"12","30","45"}, and a different number of colons gives a different
        /// array length. Otherwise the text is tokenised by GetStringSplitByUnicode and its first
        /// three tokens are used, which throws ArgumentOutOfRangeException when fewer than three
        /// tokens come back. Null or empty input returns a three-slot array of nulls.
        /// </summary>
        public static string[] DMStoArray(string DMs)
        {
            string[] ret = new string[3];
            if (!string.IsNullOrEmpty(DMs))
            {
                if (DMs.Contains(":"))
                {
                    ret = DMs.Split(':');
                }
                else
                {
                    var lst = new List<string>();
                    lst = GetStringSplitByUnicode(DMs);
                    ret[0] = lst[0];
                    ret[1] = lst[1];
                    ret[2] = lst[2];

                }
            }
            return ret;
        }
        /// <summary>
        /// Walks the characters, accumulating ASCII letters, digits and '/' into a token. Any other
        /// character ends the current token and adds it if non-empty. A surrogate pair is added as
        /// its own two-character token without ending the one being built. Example: "28°40’15”"
        /// yields "28", "40" and "15", each completed by the sign after it. A token still being
        /// accumulated when the text ends is not added, so every part needs a following separator
        /// to be returned.
        /// </summary>
        private static List<string> GetStringSplitByUnicode(string text)
        {
            var rg = new Regex("[a-zA-Z0-9]");
            var resultString = "";
            char[] chars = text.ToCharArray();
            var res = new List<string>();
            for (int i = 0; i < chars.Length; i++)
            {
                char ch = chars[i];
                if (ch <= 0xffff)
                {
                    // A high surrogate is taken together with the next char as one entry, and the
                    // loop index is advanced past the low half.
                    if (char.IsHighSurrogate(ch))
                    {
                        i++;
                        res.Add(new string(new char[] { ch, chars[i] }));
                    }
                    else
                    {
                        if (rg.Match(ch + "").Success || ch.ToString() == "/")
                        {
                            resultString = resultString + ch;
                        }
                        else
                        {
                            if (ch.ToString() == " ")
                            {
                                if (resultString.Length > 0)
                                {
                                    res.Add(resultString);
                                }
                                resultString = "";
                            }
                            else
                            {
                                if (resultString.Length > 0)
                                {
                                    res.Add(resultString);
                                }
                                resultString = "";
                            }
                        }

                    }
                }
            }
            return res;
        }
        /// <summary>
        /// Builds the DateTime from the six parts and formats it with en-US symbols as "dd-MM-yyyy
        /// hh:mm:ss tt", a 12-hour clock with AM/PM; hour 14, minute 5, second 0 print as "02:05:00
        /// PM". Out-of-range parts throw ArgumentOutOfRangeException and non-numeric parts throw
        /// FormatException, and neither is caught here.
        /// </summary>
        public static string getDateTime(string Date, string Month, string Year, string Hour, string Minutes, string Seconds)
        {
            return
                new DateTime(Convert.ToInt32(Year), Convert.ToInt32(Month), Convert.ToInt32(Date), Convert.ToInt32(Hour), Convert.ToInt32(Minutes), Convert.ToInt32(Seconds)).ToString("dd-MM-yyyy hh:mm:ss tt",
             CultureInfo.GetCultureInfo("en-US").DateTimeFormat);

        }

        /// <summary>
        /// Returns the credential stored by getLogin or MainActivityMethods, deserialised from the
        /// "LoginCredential" preference, or null when that key has never been written or has been
        /// removed.
        /// </summary>
        public static clsUserDetails getLoginCredential()
        {
            if (Preferences.ContainsKey("LoginCredential"))
            {
                return JsonConvert.DeserializeObject<clsUserDetails>(Preferences.Get("LoginCredential", ""));
            }
            return null;
        }
        /// <summary>
        /// Prefers the cached "UserSupList" preference; an empty cached string yields an empty
        /// list. Only when that key is absent and a user with a Userid is held in App.userdet is
        /// the subscription list fetched synchronously from the API. Unparseable API output is
        /// swallowed, leaving the empty list. The fetched list is not written back to the
        /// preference here.
        /// </summary>
        public static List<AppSubscriptions> getUserAppSubscriptions()
        {
            List<AppSubscriptions> useraccsublist = new List<AppSubscriptions>();
            if (Preferences.ContainsKey("UserSupList"))
            {
                string stringsublist = Preferences.Get("UserSupList", "");
                if (!string.IsNullOrEmpty(stringsublist))
                {
                    useraccsublist = JsonConvert.DeserializeObject<List<AppSubscriptions>>(stringsublist);
                }
            }
            else if ((App.userdet != null) && !string.IsNullOrEmpty(App.userdet.Userid))
            {
                string jsoninput = JsonConvert.SerializeObject(App.userdet);
                string result = clsApi.PostApijson("AppSubscription/usersOrdersubs", jsoninput, "https://api.astro-service.example/", true);
                try
                {
                    useraccsublist = JsonConvert.DeserializeObject<List<AppSubscriptions>>(result);
                }
                catch
                {

                }
            }
            return useraccsublist;

        }
        /// <summary>
        /// Returns the plans cached under "userAppPlan", or null when the key is absent, so callers
        /// must handle null rather than an empty list.
        /// </summary>
        public static List<SubscriptionPlans> getUserAppPlan()
        {
            if (Preferences.ContainsKey("userAppPlan"))
            {
                string userapplan = Preferences.Get("userAppPlan", "");
                return JsonConvert.DeserializeObject<List<SubscriptionPlans>>(userapplan);
            }
            return null;
        }
        /// <summary>
        /// Builds a record stamped with the current local time and the default place. Latitude and
        /// longitude are the place value with its hemisphere letter appended, e.g. "28.40" + "N"
        /// gives "28.40N". War-time correction is zero with a "+" sign, and the ayanamsa is fixed
        /// to the NC Lahari value rather than read from settings.
        /// </summary>
        public static torsatro getdefaultBd()
        {
            torsatro bd = new torsatro()
            {
                Name = "Ravi Sharma"
            };
            var pl = GetDefaultPlace();
            bd.Lattitude = pl.latitude + pl.latsign;
            bd.Longitude = pl.longitude + pl.longsign;
            bd.Zone = pl.zone;
            bd.TimeZone = pl.Timezone;
            bd.Place = pl.placename;
            bd.Country = pl.country;
            bd.City = pl.cityname;

            DateTime dt = DateTime.Now;
            bd.Date = dt.Day.ToString();
            bd.Month = dt.Month.ToString();
            bd.Year = dt.Year.ToString();
            bd.Hour = dt.Hour.ToString();
            bd.Minutes = dt.Minute.ToString();
            bd.Seconds = dt.Second.ToString();
            bd.ayanmasa = Ayanamsa.ayanNCLahari;
            bd.WarTimeHour = 0;
            bd.WarTimeMin = 0;
            bd.WartimeSign = "+";
            return bd;
        }
        /// <summary>
        /// On the first call, with no "DefaultPlace" preference, builds the built-in place and
        /// saves it, so every later call, and getdefaultBd and getTransitPlace, reads the stored
        /// copy. Overwriting that preference changes the default place everywhere.
        /// </summary>
        public static placeList GetDefaultPlace()
        {
            placeList res;
            string prefplace = Preferences.Get("DefaultPlace", "");
            if (string.IsNullOrEmpty(prefplace))
            {
                res = new placeList()
                {
                    placename = "Delhi",
                    cityname = "Delhi",
                    country = "India",
                    latitude = "28.40",
                    longitude = "77.13",
                    latsign = "N",
                    longsign = "E",
                    statename = "Delhi",
                    Timezone = "5.30",
                    zone = "82.30",
                    zonesign = "E"
                };

                Preferences.Set("DefaultPlace", JsonConvert.SerializeObject(res));
            }
            else
            {
                res = JsonConvert.DeserializeObject<placeList>(prefplace);
            }
            return res;
        }
        /// <summary>
        /// Converts in both directions between a longitude and a UTC offset. With an E/W letter the
        /// input is a longitude "degrees.minutes": each minute of arc is four seconds of time. For
        /// "82.30E": (82*60+30)*4/3600 = 5.5 hours, printed "5.30" (a "-" prefix for W). A
        /// letter-split form such as "82E30" works the same way, but "82E" with no minutes throws.
        /// Without a letter the input is an offset "hours.minutes" turned into a longitude. For
        /// "5.30": (5*60+30)/4 = 82.5 degrees, printed "82.30E". For "-5.00" the result is "75.0W".
        /// Offsets outside -12..13 return an empty string, and blank input returns string.Empty.
        /// </summary>
        public static string zonetoUTC(string str)
        {
            if (!string.IsNullOrWhiteSpace(str))
            {
                string ret = "";
                string longsign = null;
                str = str.ToUpper();
                if (str.Contains("E"))
                {
                    longsign = "E";

                }
                else if (str.Contains("W"))
                {
                    longsign = "W";
                }
                if (longsign != null)
                {

                    var degree = 0;
                    var decimalPart = 0;
                    if (str.Contains("."))
                    {
                        // Drops the trailing E/W letter so the remainder splits on '.' into whole
                        // degrees and minutes; the minutes part is read as an integer, not as a
                        // decimal fraction.
                        str = str.Substring(0, str.Length - 1);
                        var val = str.Split('.');
                        degree = Int32.Parse(val[0]);
                        var min = val[1];
                        decimalPart = Int32.Parse(val[1]);
                    }
                    else
                    {
                        var val = str.Split(char.Parse(longsign));
                        degree = Int32.Parse(val[0]);
                        decimalPart = Int32.Parse(val[1]);
                    }
                    // Total time in hours: arc minutes times 4 gives seconds of time, and dividing
                    // by 3600 gives hours. The fractional hour is then turned back into whole
                    // minutes, and those minutes are not zero-padded.
                    var tot = (((degree * 60) + decimalPart) * (4.0)) / 60.0 / 60.0;
                    var decimalval = (tot - ((int)tot)) * 60;
                    if (longsign == "E")
                    {
                        ret = ((int)tot) + "." + (int)decimalval;
                    }
                    else
                    {
                        ret = "-" + ((int)tot) + "." + (int)decimalval;
                    }
                }
                else
                {
                    // double.Parse uses the current culture, and the text after '.' is later read
                    // as whole minutes, so "5.3" means 5 hours 3 minutes rather than 5.3 hours.
                    var val = double.Parse(str);
                    string output;
                    if (!string.IsNullOrEmpty(str))
                    {

                        if (val >= -12 && val <= 13)
                        {
                            if (str.Contains("-"))
                            {
                                output = str.Substring(1, str.Length - 1);
                            }
                            else
                            {
                                output = str;
                            }
                            var zonearr = output.Split('.');
                            var degree = Int32.Parse(zonearr[0]);
                            int decimalPart;
                            if (zonearr.Count() > 1)
                            {
                                decimalPart = Int32.Parse(zonearr[1]);
                            }
                            else
                            {
                                decimalPart = 0;
                            }
                            // Each minute of time equals a quarter degree of longitude, so total
                            // minutes divided by 4 gives degrees. The fractional degree becomes
                            // whole arc minutes, and a leading '-' in the input selects the W
                            // suffix.
                            var tot = (((degree) * 60) + decimalPart) / 4.0;
                            var decimalval = (tot - ((int)tot)) * 60;
                            var tmpret = ((int)tot) + "." + (int)decimalval;
                            if (str.Contains("-"))
                            {
                                ret = tmpret + "W";
                            }
                            else
                            {
                                ret = tmpret + "E";
                            }
                            return ret;
                        }

                    }
                    else
                    {
                        ret = "0";
                    }
                    return ret;
                }
                return ret;
            }
            return string.Empty;
        }
        /// <summary>
        /// The number is turned into a string of digits, so none of the letter-prefix tests can
        /// match and only the exact "0" to "12" comparisons decide the result: 0 maps to pl1, 3 to
        /// pl4 and 12 to pl13. Any other number returns black.
        /// </summary>
        public static Color getPlanetColor(int plno)
        {
            string str = plno.ToString();
            if (string.IsNullOrEmpty(str)) return Color.Black;
            str = str.ToUpper();
            if (str.StartsWith("ASC") || str.StartsWith("AS") || (str.Equals("0")))
                return clsAppSettings.pl1;
            else if (str.StartsWith("SUN") || str.StartsWith("SU") || (str.Equals("1")))
                return clsAppSettings.pl2;
            else if (str.StartsWith("MOO") || str.StartsWith("MO") || (str.Equals("2")))
                return clsAppSettings.pl3;
            else if (str.StartsWith("MAR") || str.StartsWith("MA") || (str.Equals("3")))
                return clsAppSettings.pl4;
            else if (str.StartsWith("MER") || str.StartsWith("ME") || (str.Equals("4")))
                return clsAppSettings.pl5;
            else if (str.StartsWith("JUP") || str.StartsWith("JU") || (str.Equals("5")))
                return clsAppSettings.pl6;
            else if (str.StartsWith("VEN") || str.StartsWith("VE") || (str.Equals("6")))
                return clsAppSettings.pl7;
            else if (str.StartsWith("SAT") || str.StartsWith("SA") || (str.Equals("7")))
                return clsAppSettings.pl8;
            else if (str.StartsWith("RAH") || str.StartsWith("RA") || (str.Equals("8")))
                return clsAppSettings.pl9;
            else if (str.StartsWith("KET") || str.StartsWith("KE") || (str.Equals("9")))
                return clsAppSettings.pl10;
            else if (str.StartsWith("URA") || str.StartsWith("UR") || (str.Equals("10")))
                return clsAppSettings.pl11;
            else if (str.StartsWith("NEP") || str.StartsWith("NE") || (str.Equals("11")))
                return clsAppSettings.pl12;
            else if (str.StartsWith("PLU") || str.StartsWith("PL") || (str.Equals("12")))
                return clsAppSettings.pl13;
            return Color.Black;
        }
        /// <summary>
        /// Case-insensitive lookup by name prefix or by the digit strings "0" to "12". The first
        /// matching branch wins, and a two-letter prefix is enough, so "Mars" upper-cases to
        /// "MARS", matches "MA" and returns pl4. Any name starting "ME" returns Mercury's colour.
        /// Null, empty or unknown names return black.
        /// </summary>
        public static Color getPlanetColor(string planetName)
        {
            if (string.IsNullOrEmpty(planetName)) return Color.Black;
            planetName = planetName.ToUpper();
            if (planetName.StartsWith("ASC") || planetName.StartsWith("AS") || planetName.Equals("0"))

                return clsAppSettings.pl1;
            else if (planetName.StartsWith("SUN") || planetName.StartsWith("SU") || planetName.Equals("1"))
                return clsAppSettings.pl2;
            else if (planetName.StartsWith("MOO") || planetName.StartsWith("MO") || planetName.Equals("2"))
                return clsAppSettings.pl3;
            else if (planetName.StartsWith("MAR") || planetName.StartsWith("MA") || planetName.Equals("3"))
                return clsAppSettings.pl4;
            else if (planetName.StartsWith("MER") || planetName.StartsWith("ME") || planetName.Equals("4"))
                return clsAppSettings.pl5;
            else if (planetName.StartsWith("JUP") || planetName.StartsWith("JU") || planetName.Equals("5"))
                return clsAppSettings.pl6;
            else if (planetName.StartsWith("VEN") || planetName.StartsWith("VE") || planetName.Equals("6"))
                return clsAppSettings.pl7;
            else if (planetName.StartsWith("SAT") || planetName.StartsWith("SA") || planetName.Equals("7"))
                return clsAppSettings.pl8;
            else if (planetName.StartsWith("RAH") || planetName.StartsWith("RA") || planetName.Equals("8"))
                return clsAppSettings.pl9;
            else if (planetName.StartsWith("KET") || planetName.StartsWith("KE") || planetName.Equals("9"))
                return clsAppSettings.pl10;
            else if (planetName.StartsWith("URA") || planetName.StartsWith("UR") || planetName.Equals("10"))
                return clsAppSettings.pl11;
            else if (planetName.StartsWith("NEP") || planetName.StartsWith("NE") || planetName.Equals("11"))
                return clsAppSettings.pl12;
            else if (planetName.StartsWith("PLU") || planetName.StartsWith("PL") || planetName.Equals("12"))
                return clsAppSettings.pl13;
            return Color.Black;
        }

        /// <summary>
        /// Hindi selects the Hindi arrays and every other language falls back to the English ones.
        /// retshort picks the short or long form, and index must lie inside the chosen array or an
        /// IndexOutOfRangeException is thrown.
        /// </summary>
        internal static string getPlnetLangwise(int index, bool retshort)
        {
            if (clsAppSettings.DefaultLanguage == language.Hindi)
            {
                if (retshort)
                {
                    return clsAstroCalc.planetShortHin[index];
                }
                else
                {
                    return clsAstroCalc.planetLongHin[index];
                }
            }
            else
            {
                if (retshort)
                {
                    return clsAstroCalc.planetShortEng[index];
                }
                else
                {
                    return clsAstroCalc.planetLongEng[index];
                }
            }
        }


        /// <summary>
        /// Checks Application.Current.Properties, the app-level dictionary where the current record
        /// ("bd") and the numerology input are kept.
        /// </summary>
        public static bool CheckPropertiesContains(string propertyname)
        {
            if (Application.Current.Properties.ContainsKey(propertyname))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Runs only when a stored login credential exists. Online, and with a Userid present, the
        /// category list is fetched from the API; offline it is read from the local folders file. A
        /// parse failure leaves exactly one fallback group. The final createGroupfile call writes
        /// the list back to that local file, so a successful online fetch also refreshes the
        /// offline copy.
        /// </summary>
        public static void getbCategoryFolder()
        {
           if(Preferences.ContainsKey("LoginCredential"))
            {
                string res = "";
                var bdus = App.userdet;
                if (clsGen.NetConnected)
                {

                    if (!string.IsNullOrEmpty(bdus.Userid))
                    {

                        res = clsApi.PostApijson("bd/getCat", JsonConvert.SerializeObject(bdus));
                    }
                }
                else
                {
                    res = File.ReadAllText(clsAPItorsatromethods.torsatrofoldersfile);
                }
                try
                {
                    FolderCategory = JsonConvert.DeserializeObject<List<clsGroup>>(res);
                }
                catch
                {
                    FolderCategory = new List<clsGroup>();
                    if (FolderCategory.Equals(null) || FolderCategory.Count <= 0)
                    {
                        FolderCategory.Add(new clsGroup()
                        {
                            catid = "other",
                            catname = "Torsatro"
                        });
                    }

                }
                clsAPItorsatromethods.createGroupfile(FolderCategory);
            }
        }



        /// <summary>
        /// Walks two levels: each subdirectory of the records root (one per category) and every
        /// file inside it. Files directly in the root are ignored. Each file keeps only its last
        /// line, matching SaveData's single-line JSON, and files that fail to deserialise are
        /// skipped.
        /// </summary>
        public static List<torsatro> getExistingbdList()
        {
            var biodatalist = new List<torsatro>();
            var files = Directory.GetDirectories(clsAPItorsatromethods.torsatrofile);
            foreach (var file in files)
            {
                var filenames = Directory.GetFiles(file);
                foreach (var filename in filenames)
                {
                    var jsondata = string.Empty;
                    using (var streamReader = new StreamReader(filename, true))
                    {
                        string line;
                        while ((line = streamReader.ReadLine()) != null)
                        {
                            jsondata = line;
                        }
                    }
                    try
                    {
                        torsatro bd = JsonConvert.DeserializeObject<torsatro>(jsondata);
                        biodatalist.Add(bd);
                    }
                    catch (Exception ex)
                    {

                    }

                }
            }
            return biodatalist;
        }
        /// <summary>
        /// With synconly, downloads every server record for the user. Otherwise it uploads all
        /// local records tagged with this app's name and returns true once the reply contains
        /// "Successfull". Downloaded records are kept when they are new locally, differ in status,
        /// carry a newer lastUpdatedt, or have status 1. Records tagged with this app's name or
        /// with status 4 are then dropped. Inactive ones are listed in an update popup, and active
        /// ones are written to root/catid/fileName.txt. All other paths return false.
        /// </summary>
        [Obsolete]
        public static async Task<bool> syncData(bool synconly)
        {
            var Folder = clsAPItorsatromethods.torsatrofile;
            var lstExistingFiles = getExistingbdList();
            var changeslst = new List<displaychanges>();
            var users = App.userdet;
            if (users == null)
            {
                return false;
            }
            if (lstExistingFiles != null && lstExistingFiles.Count > 0)
            {
                // Only the first local record receives the user id, secret key and client id
                // before the whole list is serialised.
                lstExistingFiles[0].Userid = clsSetting.userid;
                lstExistingFiles[0].apisecretkey = clsSetting.secretkey_bd;
                lstExistingFiles[0].clientid = clsSetting.clientid_bd;
            }
            var res = string.Empty;
            if (synconly)
            {
                res = clsApi.webResponsePost(JsonConvert.SerializeObject(new bdUserDetails() { Userid = clsSetting.userid, Token = users.Token }),
               "https://api.astro-service.example/bd/getall");
            }
            else
            {
                lstExistingFiles.ForEach(x =>
                {
                    x.appName = appname;
                });
                res = clsApi.webResponsePost(JsonConvert.SerializeObject(lstExistingFiles),
                 "https://api.astro-service.example/bd/syncManually");
                if (res.Contains("Successfull"))
                {
                    return true;
                }
            }

            var changes = JsonConvert.DeserializeObject<List<torsatro>>(res);
            List<torsatro> currentproto = new List<torsatro>();
            try
            {
                // Cast throws ArgumentNullException when the server reply deserialised to null.
                // The catch then copies that null into currentproto, so the empty-result branch
                // below runs.
                currentproto = changes.Cast<torsatro>().Where(bd => (!lstExistingFiles.Any(x => x.torsatroId == bd.torsatroId) || lstExistingFiles.Any(x => (x.torsatroId == bd.torsatroId) && (bd.status != x.status || bd.lastUpdatedt > x.lastUpdatedt)) || bd.status == 1)).ToList();

            }
            catch (ArgumentNullException excep)
            {
                Console.WriteLine(excep.Message);
                currentproto = changes;
            }
            
            if ((currentproto != null) && (currentproto.Count > 0))
            {
                currentproto = currentproto.FindAll(x => ((x.appName != appname) && (x.status != 4)));

                foreach (var item in currentproto)
                {
                    // Records that are not active are not written to disk; they are collected so
                    // the user can review them in the UpdateView popup.
                    if (item.status != (int)bdstatus.active)
                    {
                        changeslst.Add(new displaychanges()
                        {
                            Name = item.Name,
                            Id = item.torsatroId,
                            Token = item.Token,
                            Userid = item.Userid,
                            status = item.status,
                            lastUpdatedt = item.lastUpdatedt
                        });
                    }
                    else
                    {
                        var newfile = Folder + "/" + item.catid + "/" + item.fileName + ".txt";
                        // catid and fileName come from the server; any record whose combined path
                        // resolves outside the root, for example a catid of "..", is skipped.
                        if (!isInsideFolder(Folder, newfile))
                        {
                            continue;
                        }
                        // a category folder that is new here is made first
                        Directory.CreateDirectory(Path.GetDirectoryName(newfile));
                        if (!File.Exists(newfile))
                        {
                            File.Create(newfile).Close();
                        }

                        File.WriteAllText(newfile, JsonConvert.SerializeObject(item));
                    }
                }
                // The popup is awaited until it closes, so the method does not return while the
                // user is still reviewing the listed changes.
                if (changeslst.Count > 0)
                {
                    var update = new torsaTro.Popups.UpdateView(changeslst);
                    await PopupNavigation.PushAsync(update);
                    var retresult = await update.PopupClosedTask;
                }
            }
            else
            {
                currentproto = new List<torsatro>();
            }
            return false;
        }
        /// <summary>
        /// Collects every record file through ReadFile, skipping unreadable ones as nulls, and
        /// posts them in one batch. Returns the server's reply text, or the fixed "No Data Found to
        /// Sync" message when no record could be read.
        /// </summary>
        public static string SyncAllData()
        {
            var mainproto = clsAPItorsatromethods.torsatrofile;
            var filenames = Directory.GetDirectories(mainproto);
            var items = new List<torsatro>();
            foreach (var fname in filenames)
            {
                var lstfolders = Directory.GetFiles(fname);
                foreach (var fl in lstfolders)
                {
                    var bd = ReadFile(fl);
                    if (bd != null)
                    {
                        items.Add(bd);
                    }
                }
            }
            if (items.Count > 0)
            {
                return clsApi.PostApijson("bd/Syncupdate", JsonConvert.SerializeObject(items));
            }
            return "No Data Found to Sync";
        }





        /// <summary>
        /// Downloads every server record for the current user. A record with no local file is
        /// written as new. An existing file is left untouched, but when the server copy has a
        /// different status and a newer lastUpdatedt it is queued, with its file path, for the
        /// UpdateView popup. Any exception, including a null download or an unreadable existing
        /// file, stops the loop and returns false, while files already written stay in place.
        /// </summary>
        public static async Task<bool> getalltorsatro()
        {
            var Folder = clsAPItorsatromethods.torsatrofile;
            var users = App.userdet;
            if (users == null)
            {
                return false;
            }
            var res = clsApi.webResponsePost(JsonConvert.SerializeObject(new bdUserDetails() { Userid = users.Userid, Token = users.Token }),
                 "https://api.astro-service.example/bd/getall");
            try
            {
                List<displaychanges> changes = new List<displaychanges>();
                var data = JsonConvert.DeserializeObject<List<torsatro>>(res);
                foreach (var item in data)
                {
                    string bdFolder = Path.Combine(Folder, item.catid);
                    var filename = Path.Combine(bdFolder, item.fileName + ".txt");
                    if (!isInsideFolder(Folder, filename))
                    {
                        continue;
                    }
                    if (!Directory.Exists(bdFolder))
                    {
                        Directory.CreateDirectory(bdFolder);
                    }
                    if (!File.Exists(filename))
                    {
                        File.Create(filename).Close();
                        await SaveData(JsonConvert.SerializeObject(item), filename);
                    }
                    else
                    {
                        var existing = ReadFile(filename);
                        if ((item.status != existing.status) && (item.lastUpdatedt > existing.lastUpdatedt))
                        {

                            changes.Add(new displaychanges()
                            {
                                Name = item.Name,
                                Id = item.torsatroId,
                                Token = item.Token,
                                Userid = item.Userid,
                                status = item.status,
                                filePath = filename,
                                lastUpdatedt = item.lastUpdatedt
                            });
                        }
                    }
                }
                if (changes.Count > 0)
                {
                    var update = new torsaTro.Popups.UpdateView(changes);
                    await PopupNavigation.PushAsync(update);
                    var retresult = await update.PopupClosedTask;
                }

                return true;
            }
            catch
            {
                return false;
            }
        }
        /// <summary>
        /// The root is normalised with exactly one trailing separator before the prefix test, so a
        /// root "/data/bd" does not accept "/data/bd2/x". An empty folder means the current
        /// directory, and the comparison is ordinal and therefore case-sensitive.
        /// </summary>
        private static bool isInsideFolder(string folder, string path)
        {
            var root = Path.GetFullPath(string.IsNullOrEmpty(folder) ? "." : folder)
                .TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            return Path.GetFullPath(path).StartsWith(root, StringComparison.Ordinal);
        }
        /// <summary>
        /// File.CreateText truncates any existing file, so the file always holds exactly one JSON
        /// line afterwards. Write errors are only logged, so the caller cannot tell that the save
        /// failed.
        /// </summary>
        public static async Task SaveData(string Data, string filename)
        {
            try
            {
                using (var writer = File.CreateText(filename))
                {
                    await writer.WriteLineAsync(Data);
                };
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }
        /// <summary>
        /// Reads the file and keeps its last line, the single JSON line SaveData writes. Returns
        /// null on any read or parse error, which SyncAllData filters out.
        /// </summary>
        static torsatro ReadFile(string path)
        {
            try
            {
                var jsondata = "";
                using (var streamReader = new StreamReader(path, true))
                {
                    string line;
                    while ((line = streamReader.ReadLine()) != null)
                    {
                        jsondata = line;
                    }
                }

                return JsonConvert.DeserializeObject<torsatro>(jsondata);
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
            return null;
        }
        Color rgbToclor(int r, int g, int b)
        {
            return (Color)System.Drawing.Color.FromArgb(r, g, b);
        }
        /// <summary>
        /// Inclusive at both ends: a value equal to Starts or End counts as inside.
        /// </summary>
        public static bool dateFallsBetween(DateTime find, DateTime Starts, DateTime End)
        {
            if (Starts <= find && End >= find)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Joins date and time with a space and parses them using the "hi-IN" culture's date
        /// format, so day/month order follows that culture rather than the device. Unparseable text
        /// returns DateTime.MinValue as a sentinel instead of throwing.
        /// </summary>
        public static DateTime converttoDatetime(string Date, string Time = "0:0:0")
        {
            try
            {
                return Convert.ToDateTime(Date + " " + Time, CultureInfo.GetCultureInfo("hi-IN").DateTimeFormat);
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                return DateTime.MinValue;
            }
        }


        /// <summary>
        /// Reads the current record, stored as a JSON string under Properties["bd"] (the form
        /// setDefaultTorsatro writes). If no record is stored, builds one for the current moment
        /// with fixed coordinates and offset. The transit fields copy the same moment and place,
        /// and the ayanamsa and rahu/ketu choice come from clsAppSettings. The built default is
        /// returned but not saved back into Properties.
        /// </summary>
        public static torsatro getCurrnettorsatro()
        {
            torsatro retbd = null;
            if (CheckPropertiesContains("bd"))
            {
                retbd = JsonConvert.DeserializeObject<torsatro>(Application.Current.Properties["bd"].ToString());
            }
            if (retbd == null)
            {
                retbd = new torsatro();
                DateTime dt = DateTime.Now;
                retbd.Date = dt.Day.ToString();
                retbd.Month = dt.Month.ToString();
                retbd.Year = dt.Year.ToString();
                retbd.Hour = dt.Hour.ToString();
                retbd.Minutes = dt.Minute.ToString();
                retbd.Seconds = dt.Second.ToString();
                retbd.Lattitude = "28.40N";
                retbd.Longitude = "77.13E";
                retbd.TimeZone = "5.30";
                retbd.ayanmasa = clsAppSettings.Ayanamsha;
                retbd.rahuketu = clsAppSettings.rahuketu;

                retbd.WarTimeHour = 0;
                retbd.WarTimeMin = 0;
                retbd.WartimeSign = "0";

                retbd.TransitDate = dt.Day.ToString();
                retbd.TransitMonth = dt.Month.ToString();
                retbd.TransitYear = dt.Year.ToString();
                retbd.TransitHour = dt.Hour.ToString();
                retbd.TransitMinutes = dt.Minute.ToString();
                retbd.TransitSeconds = dt.Second.ToString();
                retbd.TransitLattitude = "28.40N";
                retbd.TransitLongitude = "77.13E";
                retbd.TransitTimeZone = "5.30";
            }
            return retbd;
        }
        /// <summary>
        /// Priority order: "CurrentTransitPlace", then "TransitPlace", then the default place. That
        /// last step may itself save the built-in place on first use.
        /// </summary>
        public static placeList getTransitPlace()
        {
            placeList ret = new placeList();
            if (Preferences.ContainsKey("CurrentTransitPlace"))
            {
                ret = JsonConvert.DeserializeObject<placeList>(Preferences.Get("CurrentTransitPlace", ""));
            }
            else if (Preferences.ContainsKey("TransitPlace"))
            {
                ret = JsonConvert.DeserializeObject<placeList>(Preferences.Get("TransitPlace", ""));
            }
            else
            {
                ret = GetDefaultPlace();
            }
            return ret;
        }



        /// <summary>
        /// Enumerates every non-empty subset by counting i from 1 to 2^n - 1 in binary. Each '1'
        /// bit, read left to right, picks list[j], and the picked values are concatenated. For
        /// [1,2,3]: 001 gives "3", 010 "2", 011 "23", 100 "1", 101 "13", 110 "12", 111 "123". An
        /// empty list produces no entries. Each subset is also echoed to the console.
        /// </summary>
        public static List<string> GetCombination(List<int> list)
        {
            List<string> retlst = new List<string>();
            var count = Math.Pow(2, list.Count);
            for (int i = 1; i <= count - 1; i++)
            {
                string str = Convert.ToString(i, 2).PadLeft(list.Count, '0');
                var pstr = "";
                for (int j = 0; j < str.Length; j++)
                {
                    if (str[j] == '1')
                    {
                        pstr = pstr + list[j];
                        Console.Write(list[j]);
                    }
                    
                }
                retlst.Add(pstr);
                Console.WriteLine();
            }
            return retlst;
        }

        /// <summary>
        /// Returns one string per position, not every permutation. Each string is the character at
        /// that position followed by all the others in their original order, so "123" gives "123",
        /// "213" and "312". An empty string gives an empty list.
        /// </summary>
        public static List<string> perumation(string no)
        {
            var lst = new List<string>();
            var l = no.Length;
            for (int i = 0; i < l; i++)
            {
                string nse = no[i].ToString();
                for (int j = 0; j < l; j++)
                {
                    if (i != j)
                    {
                        nse = nse + no[j].ToString();
                    }
                }
                lst.Add(nse);
            }
            return lst;
        }


        /// <summary>
        /// Uses the stored "NumerologyInput" object when present. If the cast fails, the fixed
        /// sample values are set and inputFound stays false, so the "bd" branch below can still
        /// overwrite them. Without stored input, name, date parts and gender are copied from the
        /// current record, or from the sample values when there is none. The API key is always
        /// refreshed and the result stored back under "NumerologyInput" for the next call.
        /// </summary>
        public static bdshort getNumeroData()
        {
            bdshort bd = new bdshort();
            bool inputFound = false;
            try
            {
                if (CheckPropertiesContains("NumerologyInput"))
                {

                    bd = (bdshort)Application.Current.Properties["NumerologyInput"];
                    inputFound = true;
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                bd.Name = "Ravi Sharma";
                bd.Date = "01";
                bd.Month = "01";
                bd.Year = "2000";
                bd.gender = "Male";
            }
            if (!inputFound)
            {
                if (CheckPropertiesContains("bd"))
                {
                    torsatro bdinternal = JsonConvert.DeserializeObject<torsatro>(Application.Current.Properties["bd"].ToString());
                    bd.Name = bdinternal.Name;
                    bd.Date = bdinternal.Date;
                    bd.Month = bdinternal.Month;
                    bd.Year = bdinternal.Year;
                    bd.gender = bdinternal.gender;
                }
                else
                {
                    bd.Name = "Ravi Sharma";
                    bd.Date = "01";
                    bd.Month = "01";
                    bd.Year = "2000";
                    bd.gender = "Male";
                }
            }

            bd.MyAPIKey = clsApi.MyAPIKey;
            Application.Current.Properties["NumerologyInput"] = bd;
            return bd;
        }
        /// <summary>
        /// Stores a record for the current moment as a JSON string in Properties["bd"], the same
        /// form getCurrnettorsatro and getNumeroData deserialise. Here the ayanamsa is fixed to NC
        /// Lahari rather than taken from settings.
        /// </summary>
        public static void setDefaultTorsatro()
        {
            torsatro kc = new torsatro();
            DateTime dt = DateTime.Now;
            kc.Date = dt.Day.ToString();
            kc.Month = dt.Month.ToString();
            kc.Year = dt.Year.ToString();
            kc.Hour = dt.Hour.ToString();
            kc.Minutes = dt.Minute.ToString();
            kc.Seconds = dt.Second.ToString();
            kc.Lattitude = "28.40N";
            kc.Longitude = "77.13E";
            kc.WarTimeHour = 0;
            kc.WarTimeMin = 0;
            kc.WartimeSign = "0";
            kc.ayanmasa = Ayanamsa.ayanNCLahari;
            Application.Current.Properties["bd"] = JsonConvert.SerializeObject(kc);
        }
        /// <summary>
        /// Keeps only ASCII letters, digits and spaces, so "Ram's #1" becomes "Rams 1". Null input
        /// throws ArgumentNullException from Regex.Replace.
        /// </summary>
        public static string removeSpecialCharacter(string text)
        {
            return Regex.Replace(text, @"[^A-Za-z0-9 ]", "");
        }
        /// <summary>
        /// Asks for storage permission on the very first launch even when already granted, and
        /// otherwise only when it is not granted. If the request result lacks the storage entry,
        /// the earlier checked status decides the return value.
        /// </summary>
        public static async Task<bool> checkPermission()
        {
            var status = await CrossPermissions.Current.CheckPermissionStatusAsync(Permission.Storage);
            if ((VersionTracking.IsFirstLaunchEver) || (status != PermissionStatus.Granted))
            {
                var results = await CrossPermissions.Current.RequestPermissionsAsync(Permission.Storage);
                if (results.ContainsKey(Permission.Storage))
                {
                    status = results[Permission.Storage];
                }
            }
            if (status == PermissionStatus.Granted)
            {

                return true;
            }
            return false;
        }
        public static clsDeviceDetails getDeviceDetails()
        {
            return new clsDeviceDetails()
            {
                Name = DeviceInfo.Name,
                Model = DeviceInfo.Model,
                Manufacturer = DeviceInfo.Manufacturer,
                Version = DeviceInfo.VersionString,
                Platform = DeviceInfo.Platform.ToString(),
                Idiom = DeviceInfo.Idiom.ToString(),
                DeviceType = DeviceInfo.DeviceType.ToString(),
            };
        }

        /// <summary>
        /// Posts email, password and device data to the login endpoint. An empty Response shows a
        /// failure toast but processing continues. An "Error" naming a missing or expired
        /// subscription clears App.userdet and offers a subscribe link. Any other error toasts the
        /// server text and returns. On "Success" the Result holds a JSON string array whose first
        /// element is the token; a second call exchanges it for the user id. The statics and stored
        /// credential are then filled, the user folder is created, and the app either shows
        /// HomePage or, with blnpopup, pops the current page.
        /// </summary>
        public static async Task getLogin(string email, string password, bool blnpopup = false)
        {
            if (!string.IsNullOrEmpty(email) && !string.IsNullOrEmpty(password))
            {
                App app = Application.Current as App;
                Page page = app.MainPage;
                clsUserDetails login = new clsUserDetails();
                login.Email = email;
                login.Password = password;
                var utcdt = DateTime.Now;
                login.device_name = DeviceInfo.Name;
                login.logindate = new DateTime(utcdt.Year, utcdt.Month,
                     utcdt.Day, utcdt.Hour, utcdt.Minute, utcdt.Second);
                login.device_id = DependencyService.Get<IServiceIMEI>().getImei();
                var response = clsApi.webResponsePost(JsonConvert.SerializeObject(login),
                     "https://api.astro-service.example/loginregister/loginapp");
                clsResponse clsrespa = JsonConvert.DeserializeObject<clsResponse>(response);
                if (clsrespa.Response == "")
                {
                    stopindicator();
                    DependencyService.Get<IToastMessage>().Show("Login Failed");
                }
                if (clsrespa.Response == "Error")
                {
                    stopindicator();
                    if (clsrespa.Response == "Error" && (clsrespa.Result.Contains("Subscription not found") || clsrespa.Result.Contains("Subscription is expired")))
                    {
                        App.userdet = null;
                        if (clsrespa.Result.Contains("Subscription not found"))
                        {
                            if (page != null)
                            {
                                // DisplayAlert returns true for its accept button, which is
                                // labelled "Cancel" here, so false means "Subscribe Now" was
                                // pressed and the subscription page is opened.
                                var resp = await page.DisplayAlert("Subscription Expired", "", "Cancel", "Subscribe Now");
                                if (!resp)
                                {
                                    Device.OpenUri(new Uri("https://www.vendor-portal.example/Home/"));
                                }
                            }
                        }
                        else if (clsrespa.Result.Contains("Subscription is expired"))
                        {
                            if (page != null)
                            {
                                var resp = await page.DisplayAlert("Subscription Expired", "", "Cancel", "Subscribe Now");
                                if (!resp)
                                {
                                    Device.OpenUri(new Uri("https://www.vendor-portal.example/Home/"));
                                }
                            }
                        }
                    }
                    else
                    {
                        DependencyService.Get<IToastMessage>().Show(clsrespa.Result);
                        return;
                    }

                }

                // Runs for every outcome that reaches this point, so a failed or
                // subscription-error login leaves no stored credential behind.
                Preferences.Remove("LoginCredential");

                if (clsrespa.Response == "Success")
                {
                    try
                    {
                        var response2 = JsonConvert.DeserializeObject<String[]>(clsrespa.Result);
                        // Element 0 of the Result array is the token; it is sent on its own to
                        // getUserByToken, whose reply is a flat string dictionary containing
                        // "userid".
                        var token = JsonConvert.DeserializeObject<String[]>(clsrespa.Result)[0].ToString();
                        var r = clsApi.webResponsePost(@"{""token"":""" + token + @"""}",
                            "https://api.astro-service.example/loginregister/getUserByToken");
                        Dictionary<string, string> userDetails = new Dictionary<string, string>();
                        userDetails = JsonConvert.DeserializeObject<Dictionary<string, string>>(r);
                        login.Userid = userDetails["userid"].ToString();
                        login.Token = token;
                        App.userdet = login;
                        Token = token;
                        userid = userDetails["userid"].ToString();
                        clsAPItorsatromethods.createUserTorsaTroFolder(userDetails["userid"].ToString());
                        sessionid = App.userdet.sessionid;
                        Token = App.userdet.Token;
                        userid = App.userdet.Userid;
                        isUserLogin = true;
                        var respstr = JsonConvert.SerializeObject(login);
                        Preferences.Set("LoginCredential", respstr);
                        isUserLogin = true;
                        if (!blnpopup)
                        {
                            app.MainPage = new NavigationPage(new HomePage());
                        }
                        else
                        {
                            if (page != null)
                            {
                                try
                                {
                                    await page.Navigation.PopAsync();
                                }
                                catch (Exception excep)
                                {
                                    Console.WriteLine(excep.Message);
                                }
                            }
                        }
                    }
                    catch (JsonReaderException ex)
                    {

                        stopindicator();
                        DependencyService.Get<IToastMessage>().Show("Login Failed");
                    }
                    catch (System.Threading.Tasks.TaskCanceledException cancelex)
                    {
                        if (page != null)
                        {
                            try
                            {
                                await page.DisplayAlert("", "Error Catch", "OK");
                                clsApi.ChangeLoginSession(cancelex.Message);

                            }
                            catch (Exception ex)
                            { }
                        }
                    }
                    catch (Exception excep)
                    {
                        if (page != null)
                        {
                            try
                            {
                                await page.DisplayAlert("", "Error\n" + excep.Message, "OK");
                                clsApi.ChangeLoginSession(excep.Message);

                            }
                            catch (Exception bd)
                            {
                                Console.WriteLine(bd.Message);
                            }
                        }
                    }
                }


            }
        }
        /// <summary>
        /// getGroupByPref, getUserLinkAccByPref and getTorsaTroByPref share one pattern: missing
        /// key, empty text or unparseable JSON all yield an empty list, never null.
        /// </summary>
        public static List<clsGroup> getGroupByPref()
        {
            List<clsGroup> ret = new List<clsGroup>();
            if (Preferences.ContainsKey("BDCategory"))
            {
                string grpprf = Preferences.Get("BDCategory", "");
                if (!string.IsNullOrEmpty(grpprf))
                {
                    try
                    {
                        ret = JsonConvert.DeserializeObject<List<clsGroup>>(grpprf);
                    }
                    catch (Exception ex)
                    {

                    }
                }
            }
            return ret;
        }
        public static List<linkedAccounts> getUserLinkAccByPref()
        {
            List<linkedAccounts> ret = new List<linkedAccounts>();
            if (Preferences.ContainsKey("userAccountLinked"))
            {
                string grpprf = Preferences.Get("userAccountLinked", "");
                if (!string.IsNullOrEmpty(grpprf))
                {
                    try
                    {
                        ret = JsonConvert.DeserializeObject<List<linkedAccounts>>(grpprf);
                    }
                    catch (Exception ex)
                    {

                    }
                }
            }
            return ret;
        }
        public static List<torsatro> getTorsaTroByPref()
        {
            List<torsatro> ret = new List<torsatro>();
            if (Preferences.ContainsKey("BDLIST"))
            {
                string grpprf = Preferences.Get("BDLIST", "");
                if (!string.IsNullOrEmpty(grpprf))
                {
                    try
                    {
                        ret = JsonConvert.DeserializeObject<List<torsatro>>(grpprf);
                    }
                    catch (Exception ex)
                    {

                    }
                }
            }
            return ret;
        }
        /// <summary>
        /// Only the key's presence matters; setAppHomeDate writes it the first time a real date is
        /// passed.
        /// </summary>
        public static bool checkAppFirst()
        {
            bool retflag = false;
            if (Preferences.ContainsKey("AppFirstLogin"))
            {
                retflag = true;
            }
            return retflag;
        }
        /// <summary>
        /// DateTime.MinValue is never saved, so it can keep acting as the "no date" sentinel in
        /// GetFirstHomeScreenDate.
        /// </summary>
        public static void setAppHomeDate(DateTime dt)
        {
            if (dt > DateTime.MinValue)
                Preferences.Set("AppFirstLogin", dt);
        }
        /// <summary>
        /// new DateTime() equals DateTime.MinValue, so a missing key returns the same sentinel that
        /// checkReviewOccuredTime tests for.
        /// </summary>
        public static DateTime GetFirstHomeScreenDate()
        {
            DateTime dateTime1 = new DateTime();
            if (Preferences.ContainsKey("AppFirstLogin"))
            {
                dateTime1 = Preferences.Get("AppFirstLogin", DateTime.MinValue);
            }
            return dateTime1;
        }
        public static void setFirstReview(bool blnResult)
        {
            Preferences.Set("AppReview",blnResult);
        }
        /// <summary>
        /// True only when the "AppReview" key exists (whatever its stored value) and the first
        /// home-screen date is at least 15 calendar days before today. Both sides are cut to dates,
        /// so a date stored on the 10th first qualifies on the 25th.
        /// </summary>
        public static bool checkReviewOccuredTime()
        {
            bool retflag = false;
            if (Preferences.ContainsKey("AppReview"))
            {
                var firstscren = GetFirstHomeScreenDate(); 
                if (firstscren != DateTime.MinValue)

                {
                    TimeSpan ts = DateTime.Now.Date - firstscren.Date;
                    if (ts.TotalDays >= 15)
                    {
                        retflag = true;
                    }
                }
            }
            return retflag;
        }
        public static bool checkAppReview()
        {
            bool retflag = false;
            if (Preferences.ContainsKey("AppReview"))
            {
                retflag =Preferences.Get("AppReview",false);
            }
            return retflag;
        }
        /// <summary>
        /// Returns true when an update is available. Both versions have their dots removed and are
        /// compared as integers, e.g. store "2.1.5" gives 215 against app "2.1.4" giving 214, so
        /// the result is true. blnFlag is false exactly when the store number is larger. Any
        /// exception, such as a non-numeric version, yields false and so never blocks startup.
        /// </summary>
        public static bool checkUpdate()
        {
            try
            {
                var storeversion = clsApi.GetAndroidStoreAppVersion();
                var appversion = VersionTracking.CurrentVersion;
                var storeInt = Convert.ToInt32(storeversion.Replace(".", ""));
                var appInt = Convert.ToInt32(appversion.Replace(".", ""));
                bool blnFlag = true;
                if (storeInt > appInt)
                {
                    blnFlag = false;
                }
                if (!blnFlag)
                {
                    return true;
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                return false;
            }
            return false;
        }
        /// <summary>
        /// Thin wrapper that runs the whole startup login sequence in MainActivityMethods and
        /// returns its result.
        /// </summary>
        public async Task<bool> CheckUserLogin(String email = "", String pass = "", bool blnRedirect = false)
        {
            return await MainActivityMethods(email, pass, blnRedirect);
        }
        /// <summary>
        /// Device trial check. Device id and time are posted to the trial endpoint. "Device
        /// Blocked" shows a popup and exits, and "Login Mandatory" switches to the login page.
        /// Either case then replaces the main page with an error page. Otherwise the reply is read
        /// as a user with a start date. Starts 60 or more days old pass without a trial check.
        /// Newer ones get the days left until start + 7: started 3 days ago gives 4, shown as "4
        /// Days Remaining". 0 or fewer returns false.
        /// </summary>
        async Task<bool> CheckTimePeriod()
        {
            bool blnres = false;
            if (!clsGen.NetConnected)
            {
                blnres = false;
            }
            string ResultStr = string.Empty;
            var utcdt = DateTime.Now;
            clsUserDetails clu = new clsUserDetails()
            {
                device_id = DependencyService.Get<IServiceIMEI>().getImei(),
                logindate = new DateTime(utcdt.Year, utcdt.Month,
                         utcdt.Day, utcdt.Hour, utcdt.Minute, utcdt.Second)
            };
            var res = clsApi.webResponsePost(JsonConvert.SerializeObject(clu),
              "https://api.astro-service.example/loginregister/TrialMode?makelogEntry=true");

            if (res.Contains("Device Blocked"))
            {
                ResultStr = "Device Blocked from Accessing this App";
                // Popups and navigation here are suppressed while App.blnAppExpried is set; the
                // method then only sets its result.
                if (!App.blnAppExpried)
                {
                    messages = new popupMessages(ResultStr,
                        "", "Exit",
                        false, true, false);
                    await PopupNavigation.PushAsync(messages, true);
                    await messages.PopupClosedTask;
                    Environment.Exit(0);
                }

                blnres = false;
            }
            if (res.Contains("Login Mandatory"))
            {
                ResultStr = "Free usage ended. Registration Required";
                if (!App.blnAppExpried)
                {
                    messages = new popupMessages(ResultStr,
                           "Login", "",
                           true, false, false);
                    await PopupNavigation.PushAsync(messages, true);
                    Application.Current.MainPage = new NavigationPage(new loginuser(false));
                }
                blnres = false;
            }
            // ResultStr is non-empty only after one of the two server messages above, so this
            // block replaces the page only in those cases.
            if (!string.IsNullOrEmpty(ResultStr))
            {
                if (!App.blnAppExpried)
                {
                    MainThread.BeginInvokeOnMainThread(() =>
                    {
                        var pg = new TELDANIA.Pages.ErroMessagePages.pgErrorMessage(ResultStr);
                        Application.Current.MainPage = new NavigationPage(pg);
                    });
                }
            }
            else
            {
                try
                {
                    var response = JsonConvert.DeserializeObject<clsUserDetails>(res);
                    DateTime dt = response.startdate;
                    if (dt.AddDays(60) <= DateTime.Now)
                    {
                        //device is valid and make login to continue

                    }
                    else
                    {
                        dt = response.startdate;
                        var dtt = dt.Date.AddDays(7);
                        dt = DateTime.Now;
                        // Whole-day difference between the trial end date and today; a start 7 or
                        // more days back gives 0 or less and ends the trial.
                        var differnce = (dtt - dt.Date).TotalDays;
                        if (differnce < 1)
                        {
                            return false;
                        }
                        daysRemaining = (int)differnce + " Days Remaining";

                        //skip and continue
                    }
                    blnres = true;
                }
                catch (Exception excegp)
                {
                    Console.WriteLine(excegp.Message);
                    blnres = false;
                }

            }
            return blnres;
        }
        /// <summary>
        /// Startup login sequence; offline it returns false without contacting the server. Online
        /// it clears popups, shows a loading popup and checks for an update first. It then logs in
        /// with the supplied credentials, else the stored ones, else device fields only. A
        /// "Success" reply without "Device Trial Active" stores the full login. A trial reply goes
        /// through the 60-day/7-day rules. "Error" replies exit the app or send the user to login,
        /// depending on the message. Any other reply, or an unparseable one, exits.
        /// </summary>
        async Task<bool> MainActivityMethods(String email = "", String pass = "", bool blnRedirect = false)
        {
            bool blnRes = false;

            if (PopupNavigation.Instance.PopupStack.Count > 0)
            {
                MainThread.BeginInvokeOnMainThread(() =>
                {
                    PopupNavigation.Instance.PopAllAsync(true);
                });
            }

            if (clsGen.NetConnected)
            {
                var pop = new popupLoading();
                await PopupNavigation.Instance.PushAsync(pop, true);
                // The version check runs before any login, so an outdated install never reaches
                // the server login call.
                bool versioncontrol = clsGen.checkUpdate();

                pop.updateValues(0.25, "Checking Update");
                if (versioncontrol)
                {
                    pop.updateValues(1, "Update Avaliable");
                    if (PopupNavigation.Instance.PopupStack.Any(x => x is popupLoading))
                    {
                        await PopupNavigation.Instance.PopAsync(true);
                    }
                    // Whatever button is chosen, the app exits after this popup; the store page is
                    // opened first only when the popup result is true.
                    messages = new popupMessages("App update available.",
                            "Update Now", "Exit",
                            true, true);
                    await PopupNavigation.Instance.PushAsync(messages, true);
                    var resp = await messages.PopupClosedTask;
                    if (resp)
                    {
                        await Launcher.OpenAsync("https://play.google.com/store/apps/details?id=com.example.kundliChakraPro");

                    }
                    Environment.Exit(0);
                }
                clsUserDetails login = new clsUserDetails();

                // Explicit credentials override the stored ones; with neither, a request carrying
                // only device fields is sent, and the reply handling below covers the device-trial
                // answer.
                if (!string.IsNullOrEmpty(email) && !string.IsNullOrEmpty(pass))
                {
                    login.Email = email;
                    login.Password = pass;
                }
                else
                {
                    login = getLoginCredential();
                }
                if (login != null)
                {

                    var dtt = DateTime.Now;
                    login.device_name = DeviceInfo.Name;
                    login.logindate = new DateTime(dtt.Year, dtt.Month,
                         dtt.Day, dtt.Hour, dtt.Minute, dtt.Second);
                    login.device_id = DependencyService.Get<IServiceIMEI>().getImei();
                    login.devId = "YOUR_DEV_ID";
                }
                else
                {
                    blnRes = false;
                    login = new clsUserDetails();
                    var dtt = DateTime.Now;
                    login.device_name = DeviceInfo.Name;
                    login.logindate = new DateTime(dtt.Year, dtt.Month,
                         dtt.Day, dtt.Hour, dtt.Minute, dtt.Second);
                    login.device_id = DependencyService.Get<IServiceIMEI>().getImei();
                    login.devId = "YOUR_DEV_ID";

                }
                var postdata = JsonConvert.SerializeObject(login);

                MainThread.BeginInvokeOnMainThread(() =>
                {
                    pop.updateValues(0.55, "Login in Progress");
                });
                var res = clsApi.webResponsePost(postdata, "https://api.astro-service.example/loginregister/loginapp");
                try
                {
                    var response = JsonConvert.DeserializeObject<clsResponse>(res);
                    if (response.Response == "Success")
                    {
                        // A success whose Result mentions "Device Trial Active" skips the full
                        // login and goes to the trial branch further down.
                        if (response.Response == "Success" && !response.Result.Contains("Device Trial Active"))
                        {
                            Preferences.Remove("LoginCredential");
                            try
                            {
                                // The Result array holds the token at index 0, the user id at 1
                                // and, at 2, a JSON list of languages that replaces
                                // clsLanguage.languagelst.
                                var dd = JsonConvert.DeserializeObject<string[]>(response.Result);
                                var token = dd[0];
                                login.Userid = dd[1];
                                login.Token = token;
                                Token = token; userid = dd[1]; email = login.Email;
                                MainThread.BeginInvokeOnMainThread(() =>
                                {
                                    pop.updateValues(0.55, "Fetching User Details");
                                });
                                App.userdet = login;
                                var respstr = JsonConvert.SerializeObject(login);
                                Preferences.Set("LoginCredential", respstr);
                                isUserLogin = true;
                                blnRes = true;
                                MainThread.BeginInvokeOnMainThread(() =>
                                {
                                    pop.updateValues(0.75, "Loading Data");
                                });
                                clsLanguage.languagelst = JsonConvert.DeserializeObject<List<Language>>(dd[2]);

                                if (PopupNavigation.Instance.PopupStack.Any(x => x is popupLoading))
                                {
                                    await PopupNavigation.Instance.PopAsync(true);
                                }
                            }
                            catch (JsonReaderException Ex)
                            {
                                MainThread.BeginInvokeOnMainThread(async () =>
                                {
                                    if (PopupNavigation.Instance.PopupStack.Any(x => x is popupLoading))
                                    {
                                        await PopupNavigation.Instance.PopAsync(true);
                                    }
                                    messages = new popupMessages(Ex.Message,
                                        "", "Exit",
                                        false, true, false);
                                    await PopupNavigation.Instance.PushAsync(messages, true);
                                    var resp = await messages.PopupClosedTask;
                                    Environment.Exit(0);
                                });
                            }
                            catch (TaskCanceledException cancelex)
                            {
                                MainThread.BeginInvokeOnMainThread(async () =>
                                {
                                    if (PopupNavigation.Instance.PopupStack.Any(x => x is popupLoading))
                                    {
                                        await PopupNavigation.Instance.PopAsync(true);
                                    }
                                    messages = new popupMessages(cancelex.Message,
                                        "", "Exit",
                                        false, true, false);
                                    await PopupNavigation.Instance.PushAsync(messages, true);
                                    var resp = await messages.PopupClosedTask;
                                    Environment.Exit(0);
                                });
                            }
                            catch (Exception excep)
                            {
                                // Only the general handler also reports the exception text through
                                // ChangeLoginSession before exiting.
                                clsApi.ChangeLoginSession(excep.Message);
                                MainThread.BeginInvokeOnMainThread(async () =>
                                {
                                    if (PopupNavigation.Instance.PopupStack.Any(x => x is popupLoading))
                                    {
                                        await PopupNavigation.Instance.PopAsync(true);
                                    }
                                    messages = new popupMessages(excep.Message,
                                        "", "Exit", false, true, false);
                                    await PopupNavigation.Instance.PushAsync(messages, true);
                                    var resp = await messages.PopupClosedTask;
                                    Environment.Exit(0);
                                });
                            }
                        }
                        else
                        {
                            MainThread.BeginInvokeOnMainThread(() =>
                            {
                                pop.updateValues(0.75, "Loading ");
                            });
                            string ResultStr = "";
                            if (res.Contains("Device Blocked"))
                            {
                                ResultStr = "Device Blocked from Accessing this App";
                                if (!App.blnAppExpried)
                                {
                                    MainThread.BeginInvokeOnMainThread(() =>
                                    {
                                        pop.updateValues(1, "Loading ");
                                    });
                                    if (PopupNavigation.Instance.PopupStack.Any(x => x is popupLoading))
                                    {
                                        await PopupNavigation.Instance.PopAsync(true);
                                    }
                                    messages = new popupMessages(ResultStr,
                                        "", "Exit",
                                        false, true, false);
                                    await PopupNavigation.Instance.PushAsync(messages, true);
                                    await messages.PopupClosedTask;
                                    Environment.Exit(0);
                                }

                                blnRes = false;
                            }
                            if (res.Contains("Login Mandatory"))
                            {
                                ResultStr = "Free usage ended. Registration Required";
                                MainThread.BeginInvokeOnMainThread(() =>
                                {
                                    pop.updateValues(1, "Loading ");
                                });
                                if (!App.blnAppExpried)
                                {
                                    if (PopupNavigation.Instance.PopupStack.Any(x => x is popupLoading))
                                    {
                                        await PopupNavigation.Instance.PopAsync(true);
                                    }
                                    messages = new popupMessages(ResultStr,
                                        "Login", "Exit",
                                        true, true, false);
                                    await PopupNavigation.Instance.PushAsync(messages, true);
                                    // The login page is set as main page before the popup result
                                    // is awaited; a positive result sets it again, and a negative
                                    // one exits.
                                    Application.Current.MainPage = new NavigationPage(new loginuser(false));
                                    var resp = await messages.PopupClosedTask;
                                    if (resp)
                                    {
                                        Application.Current.MainPage = new NavigationPage(new loginuser(false));
                                    }
                                    else
                                    {
                                        Environment.Exit(0);
                                    }
                                }
                                blnRes = false;
                            }
                            if (!string.IsNullOrEmpty(ResultStr))
                            {
                                if (!App.blnAppExpried)
                                {
                                    MainThread.BeginInvokeOnMainThread(() =>
                                    {
                                        pop.updateValues(1, "Loading ");
                                        if (PopupNavigation.Instance.PopupStack.Any(x => x is popupLoading))
                                        {
                                            PopupNavigation.Instance.PopAsync(true);
                                        }
                                        var pg = new TELDANIA.Pages.ErroMessagePages.pgErrorMessage(ResultStr);
                                        Application.Current.MainPage = new NavigationPage(pg);
                                    });
                                    // Returns early with false once a blocking message has been
                                    // shown; when App.blnAppExpried is set, no page change happens
                                    // and control falls through to the final return.
                                    return blnRes;
                                }
                            }
                            else
                            {
                                try
                                {
                                    MainThread.BeginInvokeOnMainThread(() =>
                                    {
                                        pop.updateValues(1, "Loading ");
                                    });
                                    // In a trial reply the second array element is itself a JSON
                                    // user object whose startdate drives the same 60-day and 7-day
                                    // rules as CheckTimePeriod.
                                    var innerres = JsonConvert.DeserializeObject<string[]>(response.Result)[1];
                                    var usersLogin = JsonConvert.DeserializeObject<clsUserDetails>(innerres);
                                    DateTime dt = usersLogin.startdate;
                                    if (dt.AddDays(60) <= DateTime.Now)
                                    {
                                        //device is valid and make login to continue
                                        // 60 day check for device validity. 
                                        // free trial is start date + 7 days.
                                    }
                                    else
                                    {
                                        dt = usersLogin.startdate;
                                        var dtt = dt.Date.AddDays(7);
                                        dt = DateTime.Now;
                                        var differnce = (dtt - dt.Date).TotalDays;
                                        // Trial time is used up, e.g. a start 9 days ago gives -2;
                                        // the user is offered login or exit.
                                        if (differnce < 1)
                                        {
                                            if (PopupNavigation.Instance.PopupStack.Any(x => x is popupLoading))
                                            {
                                                await PopupNavigation.Instance.PopAsync(true);
                                            }
                                            blnRes = false;
                                            messages = new popupMessages("Free Trial is Over\nPlease Login to Continue",
                                 "Login", "Exit",
                                 true, true, true);
                                            await PopupNavigation.Instance.PushAsync(messages, true);
                                            var resp = await messages.PopupClosedTask;
                                            if (resp)
                                            {
                                                MainThread.BeginInvokeOnMainThread(() =>
                                                {
                                                    Application.Current.MainPage = new NavigationPage(new loginuser(false));
                                                });

                                            }
                                            else
                                            {
                                                Environment.Exit(0);
                                            }
                                        }
                                        else
                                        {
                                            blnRes = true;
                                            daysRemaining = (int)differnce + " Days Remaining";
                                        }

                                        //skip and continue
                                    }
                                    blnRes = true;
                                    if (PopupNavigation.Instance.PopupStack.Any(x => x is popupLoading))
                                    {
                                        await PopupNavigation.Instance.PopAsync(true);
                                    }
                                }
                                catch (Exception excegp)
                                {
                                    Console.WriteLine(excegp.Message);
                                    if (PopupNavigation.Instance.PopupStack.Any(x => x is popupLoading))
                                    {
                                        await PopupNavigation.Instance.PopAsync(true);
                                    }
                                    Environment.Exit(0);
                                    blnRes = false;
                                }
                            }


                        }
                    }
                    else if (response.Response == "Error")
                    {
                        // Messages containing "Application" or "Unauthorised" are shown and then
                        // end the app, so the later checks never see them.
                        if (response.Response == "Error"
                            && (response.Result.Contains("Application") || response.Result.Contains("Unauthorised")))
                        {
                            if (response.Result.Contains("Application"))
                            {
                                if (PopupNavigation.Instance.PopupStack.Any(x => x is popupLoading))
                                {
                                    await PopupNavigation.Instance.PopAsync(true);
                                }
                                messages = new popupMessages(response.Result,
                                    "", "Exit", false, true, false);
                                await PopupNavigation.Instance.PushAsync(messages, true);
                                var resp = await messages.PopupClosedTask;
                                Environment.Exit(0);
                                blnRes = false;
                            }
                            else if (response.Result.Contains("Unauthorised"))
                            {

                                if (PopupNavigation.Instance.PopupStack.Any(x => x is popupLoading))
                                {
                                    await PopupNavigation.Instance.PopAsync(true);
                                }
                                messages = new popupMessages(response.Result,
                                    "", "Exit", false, true, false);
                                await PopupNavigation.Instance.PushAsync(messages, true);
                                var resp = await messages.PopupClosedTask;
                                Environment.Exit(0);
                                blnRes = false;
                            }
                        }
                        // Missing or expired subscriptions clear App.userdet, optionally open the
                        // subscription page, and exit either way.
                        if (response.Response == "Error"
                            && (response.Result.Contains("Subscription not found") ||
                        response.Result.Contains("Subscription is expired")))
                        {
                            App.userdet = null;
                            if (response.Result.Contains("Subscription not found"))
                            {
                                if (PopupNavigation.Instance.PopupStack.Any(x => x is popupLoading))
                                {
                                    await PopupNavigation.Instance.PopAsync(true);
                                }
                                messages = new popupMessages("Subscription not found",
                                    "Subscribe Now", "Exit",
                                    true, true, false);
                                await PopupNavigation.Instance.PushAsync(messages, true);
                                var resp = await messages.PopupClosedTask;
                                if (resp)
                                {
                                    await Launcher.OpenAsync(new Uri("https://www.vendor-portal.example/Home/"));
                                }
                                Environment.Exit(0);
                            }
                            else if (response.Result.Contains("Subscription is expired"))
                            {
                                if (PopupNavigation.Instance.PopupStack.Any(x => x is popupLoading))
                                {
                                    await PopupNavigation.Instance.PopAsync(true);
                                }
                                messages = new popupMessages("Your Current Subscription is expired",
                                    "Renew", "Exit",
                                    true, true, false);
                                await PopupNavigation.Instance.PushAsync(messages, true);
                                var resp = await messages.PopupClosedTask;
                                if (resp)
                                {
                                    await Launcher.OpenAsync(new Uri("https://www.vendor-portal.example/Home/"));
                                }
                                Environment.Exit(0);
                            }
                        }
                        else if (response.Response == "Error")
                        {
                            if (PopupNavigation.Instance.PopupStack.Any(x => x is popupLoading))
                            {
                                await PopupNavigation.Instance.PopAsync(true);
                            }
                            messages = new popupMessages(response.Result,
                                " Login ",
                                "Exit",
                                true, true, false);
                            await PopupNavigation.Instance.PushAsync(messages, true);
                            var resp = await messages.PopupClosedTask;
                            if (resp)
                            {
                                MainThread.BeginInvokeOnMainThread(() =>
                                {
                                    DependencyService.Get<IToastMessage>().Show(response.Result);
                                    Application.Current.MainPage = new NavigationPage(new loginuser(false));
                                });
                            }
                            else
                            {
                                Environment.Exit(0);
                            }
                        }
                    }
                    else
                    {
                        blnRes = false;
                        //login failed
                        DependencyService.Get<IToastMessage>().Show(response.Result);
                        if (PopupNavigation.Instance.PopupStack.Any(x => x is popupLoading))
                        {
                            await PopupNavigation.Instance.PopAsync(true);
                        }
                        Environment.Exit(0);
                    }
                }
                catch (Exception ex)
                {
                    messages = new popupMessages("Opps! Something went wrong.",
                                "",
                                "Exit",
                                false, true, false);
                    await PopupNavigation.Instance.PushAsync(messages, true);
                    var resp = await messages.PopupClosedTask;
                    Environment.Exit(0);
                }
            }
            else
            {
                blnRes = false;
            }

            return blnRes;
        }
        /// <summary>
        /// Reloads the stored credential into App.userdet. When there is none, or no login happened
        /// in this session, the device trial check runs and a failed check switches to the login
        /// page.
        /// </summary>
        async Task MAinAppMethods()
        {
            App.userdet = getLoginCredential();
            if (App.userdet == null || isUserLogin == false)
            {
                var sts = await CheckTimePeriod();
                if (!sts)
                {
                    Application.Current.MainPage = new NavigationPage(new loginuser(false));
                }
                else
                {
                    isUserLogin = false;
                    var pg = Application.Current.MainPage as HomeCarouselPage;
                    if (pg != null)
                    {
                        var homepg = pg.CurrentPage as HomePage;
                    }
                }
            }
        }

        /// <summary>
        /// Posts the record to the calculation host and reads back a string dictionary. With
        /// popupPage 8 the values plus the serialised record are stored under "UserProfileValues",
        /// and the calculation statics are left untouched. Otherwise the raw positions, varga
        /// table, detailed lagna chart and Tithi are loaded into clsAstroCalc. With a fileName, a
        /// six-item JSON array is written whose order a reader must follow: the five raw value
        /// strings, then the serialised record. Failures are swallowed, so statics assigned before
        /// the failure keep their new values.
        /// </summary>
        public static void getStartupVals(torsatro bd, string fileName, int popupPage = 0)
        {
            var res = clsApi.PostApijson("Horo/getbasicval", JsonConvert.SerializeObject(bd), "https://astro.astro-service.example/", false);
            try
            {
                Dictionary<string, string> startup = JsonConvert.DeserializeObject<Dictionary<string, string>>(res);
                if (popupPage == 8)
                {
                    startup.Add("bd", JsonConvert.SerializeObject(bd));
                    Preferences.Set("UserProfileValues", JsonConvert.SerializeObject(startup));
                    return;
                }
                torsaTro.AstroClasses.clsAstroCalc.pp = JsonConvert.DeserializeObject<double[]>(startup["ppraw"]);

                torsaTro.AstroClasses.clsAstroCalc.ppF2 = JsonConvert.DeserializeObject<double[]>(startup["ppF2"]);
                torsaTro.AstroClasses.clsAstroCalc.varga = JsonConvert.DeserializeObject<int[,]>(startup["varga"]);
                torsaTro.AstroClasses.clsAstroCalc.lagnachart =
                    JsonConvert.DeserializeObject<List<Dictionary<string, string>>>(startup["lagnachartdetailed"]);
                torsaTro.AstroClasses.clsAstroCalc.currentBirthdta = bd;
                torsaTro.AstroClasses.clsAstroCalc.Tithi = Convert.ToInt32(startup["Tithi"]);
                if (!string.IsNullOrEmpty(fileName))
                {
                    var data = JsonConvert.SerializeObject(new List<object>()
                    {
                        startup["ppraw"],
                        startup["ppF2"],
                        startup["varga"],
                        startup["lagnachartdetailed"],
                        startup["Tithi"],
                        JsonConvert.SerializeObject(torsaTro.AstroClasses.clsAstroCalc.currentBirthdta)
                    });
                    File.WriteAllText(fileName, data);
                }
            }
            catch (Exception ex)
            {

            }
        }
        /// <summary>
        /// Requests contacts-read permission only when it is not already granted; true means
        /// granted either way.
        /// </summary>
        public static async Task<bool> checkContactPermission()
        {
            var status = await Xamarin.Essentials.Permissions.CheckStatusAsync<Xamarin.Essentials.Permissions.ContactsRead>();
            if (status != Xamarin.Essentials.PermissionStatus.Granted)
            {
                var requ = await Xamarin.Essentials.Permissions.RequestAsync<Xamarin.Essentials.Permissions.ContactsRead>();
                if (requ == Xamarin.Essentials.PermissionStatus.Granted)
                {
                    return true;
                }
            }
            else
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// These three signs are not letters, digits or '/', so GetStringSplitByUnicode treats each
        /// as the end of a degree, minute or second token.
        /// </summary>
        public const string DSign = "°";//alt+0176
        public const string MSign = "’";//alt+0146
        public const string SSign = "”";//alt+0148
        /// <summary>
        /// Slot 0 is empty so a 1-based month number indexes directly: arrMonth[3] is "Mar".
        /// </summary>
        public static string[] arrMonth = { "", "Jan", "Feb", "Mar", "Apr", "May", "Jun", "July", "Aug", "Sep", "Oct", "Nov", "Dec" };


    }
}
