/*
 * Holds the same eight values, 256 to 263, as Ayan but in a different order, so a numeric cast
 * between the two enums keeps the meaning.
 */
namespace torsaTro.Models
{
    public enum Ayanamsa
    {
        ayanNCLahari = 256,
        ayanSriSanatan = 261,
        ayanKP = 258,
        ayanKP2 = 259,
        ayanBVRaman = 257,
        ayanManu = 262,
        ayanSayan = 260,
        ayanSPS = 263
    }
}
