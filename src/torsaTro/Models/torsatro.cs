/*
 * Main birth-chart record: personal and family details, birth date and time as strings, birth
 * place with coordinates, time zone and war-time offset, chart options, a separate transit place
 * and transit date and time, and file bookkeeping fields. It inherits Token, Userid and email from
 * clsValidateUser, and clstorsatroSelected extends it. ShallowCopy clones every field, inherited
 * ones included.
 */
using torsaTro.Gen_Classes;
using System;
using Xamarin.Essentials;

namespace torsaTro.Models
{
    public class torsatro : clsValidateUser
    {

        #region Properties
        /// <summary>
        /// MemberwiseClone keeps the runtime type, so on a clstorsatroSelected it returns that
        /// subtype, with blnSelect copied, cast to torsatro. Reference members are shared rather
        /// than duplicated; strings are immutable, so replacing a string property on the copy
        /// leaves the original unchanged.
        /// </summary>
        public torsatro ShallowCopy() => (torsatro)MemberwiseClone();  
        public string clientid { get; set; }
        public string apisecretkey { get; set; }
        public string Password { get; set; }
        public string torsatroId { get; set; }
        public string Name { get; set; }
       public string Date { get; set; }
       public string Month { get; set; }
       public string Year { get; set; }
        public string gender { get; set; }
        public string Hour { get; set; }
        public string Minutes { get; set; }
        public string Seconds { get; set; }
        public string Rashi { get; set; }
        public string Ascendent { get; set; }
        public string Place { get; set; }
        public string Lattitude { get; set; }
        public string Longitude { get; set; }
        public string Zone { get; set; }
        public string TimeZone { get; set; }
        public string City { get; set; }
        public string Country { get; set; }
        public string WartimeSign { get; set; }

        public bool rahuketu { get; set; } = true;
        public int WarTimeHour { get; set; }
        public int WarTimeMin { get; set; }
        public Ayanamsa ayanmasa { get; set; }
        public string FatherName { get; set; }
        public string MotherName { get; set; }
        public string GrandFather { get; set; }
        public string GrandMother { get; set; }
        public string Cast { get; set; }
        public string Gotra { get; set; }
        public string Email { get; set; }
        public string Phone { get; set; }
        public string Notes { get; set; }
        public string NotesSize { get; set; }
        public string NotesFont { get; set; }
        public string PhotoUrl { get; set; }


        public string TransitPlace { get; set; }
        public string TransitLattitude { get; set; }
        public string TransitLongitude { get; set; }
        public string TransitZone { get; set; }
        public string TransitTimeZone { get; set; }
        public string TransitCity { get; set; }
        public string TransitCountry { get; set; }
        /// <summary>
        /// The transit place has its own war-time offset under t-prefixed names, independent of the
        /// birth offset.
        /// </summary>
        public string tWartimeSign { get; set; }
        public int tWarTimeHour { get; set; }
        public int tWarTimeMin { get; set; }

  
        public string catid { get; set; }
        public string fileId { get; set; }
        public string fileName { get; set; }
        public DateTime lastUpdatedt { get; set; }
        public int status { get; set; }
        /// <summary>
        /// Transit defaults come from the local clock when the object is constructed. Day, month,
        /// hour, minute and second are zero-padded with "00", so 5 becomes "05", while the year
        /// uses plain formatting. A ShallowCopy keeps the original's values rather than the time of
        /// copying, since no initializer runs.
        /// </summary>
        public string TransitDate { get; set; } = DateTime.Now.Day.ToString("00");
        public string TransitMonth { get; set; } = DateTime.Now.Month.ToString("00");
        public string TransitYear { get; set; } = DateTime.Now.Year.ToString();
        public string TransitHour { get; set; } = DateTime.Now.Hour.ToString("00");
        public string TransitMinutes { get; set; } = DateTime.Now.Minute.ToString("00");
        public string TransitSeconds { get; set; } = DateTime.Now.Second.ToString("00");

        /// <summary>
        /// These are public fields, not properties; pubappkey copies clsGen.publickey at
        /// construction, so later changes to it do not reach existing objects.
        /// </summary>
        public string appName = "Kundli Chakra 2023";
        public string MyAPIKey = "YOUR_API_KEY";
        public string pubappkey = clsGen.publickey;

        #endregion
    }
}
