/*
 * Describes one banner: image and navigation URLs, a start and end date, and API and secret key
 * strings.
 */
using System;

namespace torsaTro.Models
{
    class clsbanner
    {
        public string bannerId { get; set; }
        public string bannerURL { get; set; }
        public DateTime startDate { get; set; }
        public DateTime endDate { get;set; }
        public string navURL { get; set; }
        public string apiKey { get; set; }
        public string secretKey { get; set; }
    }
}
