/*
 * A mutable struct holding a CorrectionType, three strings and crtime; assignment copies the whole
 * value.
 */
namespace torsaTro.Gen_Classes
{
    public struct correction
    {
        public CorrectionType correctiontype;
        public string latt;
        public string longt;
        public string zone;
        public double crtime;
    }
}
