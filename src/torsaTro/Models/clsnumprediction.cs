/*
 * A prediction text along with its paragraph, id and type strings.
 */
namespace torsaTro.Models
{
    public class clsnumprediction
    {
        public string id { get; set; }
        public string paragraph { get; set; }
        public string prediction { get; set; }
        public string type { get; set; }
    }
}
