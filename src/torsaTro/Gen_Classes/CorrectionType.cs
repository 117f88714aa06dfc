/*
 * BOTH (3) numerically equals WARTIME (1) plus DST (2), though the enum has no Flags attribute.
 */
namespace torsaTro.Gen_Classes
{
    public enum CorrectionType
    {
        NONE = 0,
        WARTIME = 1,
        DST = 2,
        BOTH = 3
    }
}
