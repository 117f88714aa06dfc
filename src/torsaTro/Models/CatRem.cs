/*
 * One category id with a label string for each language suffix, one property per language.
 */
namespace torsaTro.Models
{
    public class CatRem
    {
        public string catid { get; set; }
        public string catEng { get; set; }
        public string catHin { get; set; }
        public string catMar { get; set; }
        public string catPun { get; set; }
        public string catTamil { get; set; }
        public string catKannada { get; set; }
    }
}
