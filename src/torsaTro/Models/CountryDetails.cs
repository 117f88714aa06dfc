/*
 * Pairs a country name with its time zone and zone strings.
 */
using System;

namespace torsaTro.Models
{
    public class CountryDetails
    {
        public string Country { get; set; }
        public string TimeZone { get; set; }
        public  string Zone { get; set; }
    }
}
