/*
 * Compact birth-detail record: name, gender, date and time parts, place, coordinates and time
 * zone, an API key, and two bool options.
 */
using torsaTro.Gen_Classes;
using System;
using Xamarin.Forms;

namespace torsaTro.Models
{
    public class bdshort 
    {
        public string Name { get; set; }
        public string Date { get; set; }
        public string Month { get; set; }
        public string gender { get; set; }
        public string Year { get; set; }
        public string Hour { get; set; }
        public string Minutes { get; set; }
        public string Seconds { get; set; }
        public string Place { get; set; }
        /// <summary>
        /// Dates, times and coordinates are all strings, so callers have to parse them before doing
        /// any arithmetic.
        /// </summary>
        public string Lattitude { get; set; }
        public string Longitude { get; set;}
        public string TimeZone { get; set; }
        public string MyAPIKey {get;set;}

        public bool blnUseChaldean { get; set; }
        public bool blnYasVowel { get; set; }

    }
}
