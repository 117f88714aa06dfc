/*
 * Extends torsatro with one bool, blnSelect, that marks the record as selected.
 */
namespace torsaTro.Models
{
    public class clstorsatroSelected:torsatro
    {
            public bool blnSelect { get; set; }
    }
}
