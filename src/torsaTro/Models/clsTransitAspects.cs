using System;

namespace torsaTro.Models
{
    /// <summary>
    /// One row of Transit/aspectTransit (TransitAspects): a transiting planet's aspect to a birth
    /// planet, the period it holds and its text. Shown through the converters in
    /// torsaTro.Converter.
    /// </summary>
    public class clsTransitAspects
    {
        public int transitPlanet { get; set; }
        public int natalPlanet { get; set; }
        public string aspect { get; set; }
        public DateTime fromDate { get; set; }
        public DateTime toDate { get; set; }
        public string text { get; set; }
    }
}
