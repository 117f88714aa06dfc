/*
 * Carries two full sets of birth details in one object, one under M-prefixed properties and one
 * under F-prefixed ones. Each set has date and time parts as strings, coordinates, time zone,
 * place, a war-time offset, an Ayanamsa and a truerahuketu flag. An API key and a single transit
 * time are shared by both sets.
 */
using torsaTro.Gen_Classes;
using System;

namespace torsaTro.Models
{
    public class clsTorsatroMM
    {
        public string MName { get; set; }
        public string MDate { get; set; }
        public string MMonth { get; set; }
        public string MYear { get; set; }
        public string MHour { get; set; }
        public string MMinutes { get; set; }
        public string MSeconds { get; set; }
        public string MLattitude { get; set; }
        public string MLongitude { get; set; }
        public string MTimeZone { get; set; }
        public string MPlace { get; set; }
        public string MCity { get; set; }
        public string MCountry { get; set; }
        public string MWartimeSign { get; set; }
        /// <summary>
        /// Split the same way as in torsatro: a sign string plus integer hours and minutes.
        /// </summary>
        public int MWarTimeHour { get; set; }
        public int MWarTimeMin { get; set; }
        /// <summary>
        /// Each set has its own Ayanamsa, so the two charts can use different settings.
        /// </summary>
        public Ayanamsa Mayanmasa { get; set; }
        public bool Mtruerahuketu { get; set; }

        /// <summary>
        /// The F set mirrors the M set name for name, so code that fills one set maps onto the
        /// other by swapping the prefix.
        /// </summary>
        public string FName { get; set; }
        public string FDate { get; set; }
        public string FMonth { get; set; }
        public string FYear { get; set; }
        public string FHour { get; set; }
        public string FMinutes { get; set; }
        public string FSeconds { get; set; }
        public string FLattitude { get; set; }
        public string FLongitude { get; set; }
        public string FTimeZone { get; set; }
        public string FPlace { get; set; }
        public string FCity { get; set; }
        public string FCountry { get; set; }

        public string FWartimeSign { get; set; }
        public int FWarTimeHour { get; set; }
        public int FWarTimeMin { get; set; }
        public Ayanamsa Fayanmasa { get; set; }
        public bool Ftruerahuketu { get; set; }
        /// <summary>
        /// Has no default here, unlike the MyAPIKey field in torsatro.
        /// </summary>
        public string MyAPIKey { get; set; }
        /// <summary>
        /// Held as one DateTime, unlike torsatro, which keeps each transit date part as a separate
        /// string.
        /// </summary>
        public DateTime transitTime { get; set; }
    }
}
