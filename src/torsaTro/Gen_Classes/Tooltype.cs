/*
 * Fourteen kinds of chart or table, numbered implicitly from 0 (lagnachart) to 13 (NavamsaChart);
 * reordering the members renumbers them.
 */
namespace torsaTro.Gen_Classes
{
    public enum Tooltype
    {
        lagnachart,
        lagnachartwithoutRotatio,
        moonchart,
        sunchart,
        houseposition,
        Aspects,
        NaisargikMaitri,
        TatkalikMaitri,
        PanchdaMaitri,
        Dasha,
        jaminiDasha,
        LagnaChartDetailed,
        Sbc,
        NavamsaChart
    }
}
