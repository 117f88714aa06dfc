namespace torsaTro.Models
{
    /// <summary>
    /// One prediction row of Transit/getRetPred (pgRetroGration) and Transit/getTransitPred
    /// (pgPredictingTransit): the planet index and its text.
    /// </summary>
    public class transGenralDetailed
    {
        public int planet { get; set; }
        public string text { get; set; }
    }
}
