using System;

namespace GARVOZA.ViewModels
{
    /// <summary>
    /// The birth details pgGhatChakra is opened with: a heading text (message), the birth date
    /// and time, the place, its latitude, longitude and time zone, and the ayanamsa.
    /// </summary>
    public class CtrlBirthdetails
    {
        public string message { get; set; }
        public DateTime? dDate { get; set; }
        public DateTime? dTime { get; set; }
        public string latitude { get; set; }
        public string longitude { get; set; }
        public string timezone { get; set; }
        public string ayanamsa { get; set; }
        public string placeName { get; set; }
    }
}
