/*
 * Holds five string properties; even rashino and nakshatrano are stored as strings, not numbers.
 */
namespace torsaTro.AstroClasses
{
    public class nakbyname
    {
        public string ID { get; set; }
        public string rashino { get; set; }
        public string gender { get; set; }
        public string nakshatrano { get; set; }
        public string engcharacter { get; set; }
    }
}
