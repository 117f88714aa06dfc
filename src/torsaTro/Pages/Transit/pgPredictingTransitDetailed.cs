namespace torsaTro.Pages.Transit
{
    /// <summary>
    /// Transit Predictions (Detailed): pgPredictingTransit's page under its own heading, with the detailed texts.
    /// </summary>
    public class pgPredictingTransitDetailed : pgPredictingTransit
    {
        public pgPredictingTransitDetailed() : base("Transit Predictions (Detailed)", true) { }
    }
}
