/*
 * Wraps a single state name string.
 */
namespace torsaTro.Models
{
    public class stateList
    {
        public string State { get; set; }
    }
}
