using System;
using System.Threading.Tasks;
using Newtonsoft.Json;

namespace torsaTro.Data
{
    /// <summary>
    /// The request of the ghat chakra calls: place, birth and transit moments, time zone and
    /// (for the planets) the ayanamsa.
    /// </summary>
    public class CvRequest
    {
        public double latitude { get; set; }
        public double longitude { get; set; }
        public DateTime date { get; set; }
        public DateTime transitDate { get; set; }
        public string timezone { get; set; }
        public string Ayanamsa { get; set; }
    }
}

namespace GARVOZA.ServiceCall.Ghat
{
    /// <summary>
    /// The ghat chakra service calls (pgGhatChakra.CtrlGhat.loadData): the panchang of the birth
    /// moment and the planet longitudes, each the parsed JSON reply.
    /// </summary>
    public class GhatPanchang
    {
        torsaTro.Data.CvRequest request;

        public GhatPanchang(torsaTro.Data.CvRequest req)
        {
            request = req;
        }

        public Task<object> getGhatPanchang()
        {
            return Task.Run(() => JsonConvert.DeserializeObject(torsaTro.clsApi.PostApijson("GhatChakra/getGhatPanchang", JsonConvert.SerializeObject(request), "https://service.example/")));
        }

        public Task<object> getGhatPlanets()
        {
            return Task.Run(() => JsonConvert.DeserializeObject(torsaTro.clsApi.PostApijson("GhatChakra/getGhatPlanets", JsonConvert.SerializeObject(request), "https://service.example/")));
        }
    }
}

namespace torsaTro.DTO
{
    /// <summary>
    /// The ghat panchang reply as pgGhatChakra reads it.
    /// </summary>
    public class PanchangAttributes
    {
        public string monthnameamant { get; set; }
        public string tithiname { get; set; }
        public string vaaraname { get; set; }
        public string nakshatraname { get; set; }
        public string karananame { get; set; }
        public string yoganame { get; set; }
        public string unaMatraAscendant { get; set; }
        public string ascendantname { get; set; }
        public string ascendantDegree { get; set; }
        public string vkramasamvat { get; set; }
    }

    /// <summary>
    /// The ghat planets reply: each planet's longitude in degrees.
    /// </summary>
    public class PlanetListAttributes
    {
        public double Sun { get; set; }
        public double Moon { get; set; }
        public double Mars { get; set; }
        public double Mercury { get; set; }
        public double Jupiter { get; set; }
        public double Venus { get; set; }
        public double Saturn { get; set; }
        public double Rahu { get; set; }
    }

    /// <summary>
    /// Reading the ghat replies and writing their values for display.
    /// </summary>
    public class modPlacenames
    {
        public PanchangAttributes DeserializePanchangAttributes(string json)
        {
            return JsonConvert.DeserializeObject<PanchangAttributes>(json);
        }

        public PlanetListAttributes DeserializePlanetListAttributes(string json)
        {
            return JsonConvert.DeserializeObject<PlanetListAttributes>(json);
        }

        public string ConvertDoubletoDMSLat(double lat)
        {
            return Math.Abs(lat).ToDMS() + (lat < 0 ? " S" : " N");
        }

        public string ConvertDoubletoDMSLon(double lon)
        {
            return Math.Abs(lon).ToDMS() + (lon < 0 ? " W" : " E");
        }
    }

    public static class GhatFormatExtensions
    {
        /// <summary>
        /// Degrees as D°M'S".
        /// </summary>
        public static string ToDMS(this double value)
        {
            int d = (int)value;
            double m = (value - d) * 60;
            int mi = (int)m;
            int s = (int)Math.Round((m - mi) * 60);
            if (s == 60) { s = 0; mi++; }
            if (mi == 60) { mi = 0; d++; }
            return d + "°" + mi + "'" + s + "\"";
        }

        public static string FormatAppDate(this DateTime value)
        {
            return value.ToString("dd-MMM-yyyy");
        }

        public static string FormatApptimeZone(this DateTime value)
        {
            return value.ToString("HH:mm:ss");
        }
    }
}
