/*
 * Fills the match making page with birth details: the base page reads both stored records and the
 * result, then calls show, which writes four lines per person, male first and female second, each
 * opened by a name heading.
 */
using System.Collections.Generic;
using torsaTro.Gen_Classes;
using torsaTro.Models;

namespace torsaTro.Pages
{
    /// <summary>
    /// Match making carousel page "Birth Details": the two persons' birth details, as stored in
    /// Properties["bdMM"].
    /// </summary>
    public class MMBirthdetails : MatchMakingResultPage
    {
        public MMBirthdetails() : base("Birth Details") { }

        /// <summary>
        /// res is not read here, only the stored pair's fields, but setData still needs a stored
        /// result before it calls show.
        /// </summary>
        protected override void show(clsTorsatroMM b, Dictionary<string, string> res)
        {
            person(b.MName, b.MDate, b.MMonth, b.MYear, b.MHour, b.MMinutes, b.MSeconds, b.MPlace, b.MLattitude, b.MLongitude, b.MTimeZone);
            person(b.FName, b.FDate, b.FMonth, b.FYear, b.FHour, b.FMinutes, b.FSeconds, b.FPlace, b.FLattitude, b.FLongitude, b.FTimeZone);
        }

        void person(string name, string date, string month, string year, string hour, string min, string sec, string place, string latt, string longi, string zone)
        {
            AddLine(name, true);
            // Parts are joined as stored, without padding: date 5, month 3, year 1990 and time 7,
            // 5, 0 show as 5/3/1990 and 7:5:0.
            AddLine(clsLanguage.getLanguageString("Date") + ": " + date + "/" + month + "/" + year + "   " + clsLanguage.getLanguageString("Time") + ": " + hour + ":" + min + ":" + sec);
            AddLine(clsLanguage.getLanguageString("Place") + ": " + place);
            AddLine(clsLanguage.getLanguageString("Lattitude") + ": " + latt + "   " + clsLanguage.getLanguageString("Longitude") + ": " + longi + "   " + clsLanguage.getLanguageString("Time Zone") + ": " + zone);
        }
    }
}
