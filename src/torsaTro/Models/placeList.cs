/*
 * One place lookup result: names, coordinates with separate sign strings, time zone and zone sign,
 * API credentials, and a war-time offset split into hour, minute and sign.
 */
namespace torsaTro.Models
{
    public class placeList
    {
        public string id { get; set; }
        public string placename { get; set; }
        public string cityname { get; set; }
        public string statename { get; set; }
        public string country { get; set; }
        public string latitude { get; set; }
        public string longitude { get; set; }
        public string latsign { get; set; }
        public string longsign { get; set; }
        public string Timezone { get; set; }
        public string zone { get; set; }
        public string zonesign { get; set; }
        public string apisecretkey { get; set; }
        public string clientid { get; set; }

        public int wtHour { get; set; }
        public int wtMinute { get; set; }
        /// <summary>
        /// Defaults to "+", so an unset war-time sign reads as positive.
        /// </summary>
        public string wtSign { get; set; } = "+";
    }
}
