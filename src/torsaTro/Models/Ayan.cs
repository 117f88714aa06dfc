/*
 * Values run from 256 to 263 and match Ayanamsa member for member; for example, NC_Lahari and
 * ayanNCLahari are both 256.
 */
namespace torsaTro.Models
{
    public enum Ayan
    {
        NC_Lahari = 256,
        BV_Raman = 257,
        KP_ = 258,
        KP_2 = 259,
        Sayan_ = 260,
        Sri_Sanatan = 261,
        Manu_ = 262,
        SPS_ = 263
    }
}
