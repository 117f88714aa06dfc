namespace torsaTro.Models
{
    /// <summary>
    /// One retrograde prediction row of Transit/getRetPred (pgRetroGration): the planet index and
    /// its text.
    /// </summary>
    public class transGenralDetailed
    {
        public int planet { get; set; }
        public string text { get; set; }
    }
}
