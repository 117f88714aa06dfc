/*
 * Country entry holding its time zone, zone and zone sign as strings.
 */
using System;

namespace torsaTro.Models
{
    public class countryList
    {
        public string Country { get; set; }
        public string TimeZone { get; set; }
        public string Zone { get; set; }
        public string ZoneSign { get; set; }
    }
}
