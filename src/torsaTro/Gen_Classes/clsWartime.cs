using System.Collections.Generic;
using Newtonsoft.Json;

namespace torsaTro.Gen_Classes
{
    /// <summary>
    /// War/summer time tables loaded on the first run, and the correction check for a birth
    /// moment at a place.
    /// </summary>
    public class clsWartime
    {
        public static List<Country_Details> lstCountryDetails = new List<Country_Details>();
        public static List<Correction> lstcorr = new List<Correction>();
        public static List<Country_Places_Correction> lstCountryPlaceCorrection = new List<Country_Places_Correction>();
        public static List<Country_zoneCorrection> lstCountryZoneCorrection = new List<Country_zoneCorrection>();
        public static string DecryptKey;

        /// <summary>
        /// Asks the war-time route (as bdnew does) and returns its map: War_Hour, War_Minute and
        /// war_Sign.
        /// </summary>
        public Dictionary<string, string> CheckWT(string dd, string mm, string yy, string hh, string min, string ss, string country, string place)
        {
            string resp = clsApi.PostApijson("wt/chkwt?dd=" + dd + "&mm=" + mm + "&yy=" + yy + "&hh=" + hh + "&min=" + min + "&ss=" + ss + "&Countryname=" + country + "&place=" + place, "", "https://api.horoscope-service.example/", false);
            return JsonConvert.DeserializeObject<Dictionary<string, string>>(resp);
        }
    }

    /// <summary>Rows of the war-time tables; kept as the server sends them.</summary>
    public class Country_Details
    {
    }

    public class Correction
    {
    }

    public class Country_Places_Correction
    {
    }

    public class Country_zoneCorrection
    {
    }
}
