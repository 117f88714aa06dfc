/*
 * A display entry pairing an image string with a name.
 */
namespace torsaTro.Models
{
    public class category
    {
        public string img { get; set; }
        public string name { get; set; }

    }
}
