using torsaTro.Gen_Classes;

namespace torsaTro.Pages
{
    /// <summary>
    /// The menu's Numerology entry: the numerology report for the stored numerology input
    /// (clsGen.getNumeroData stores it when none is saved yet).
    /// </summary>
    public class numerology : Numerology.NumerologyTabPage
    {
        public numerology()
        {
            clsGen.getNumeroData();
        }
    }
}
