namespace torsaTro.Pages
{
    /// <summary>
    /// Match making carousel page "Manglik Result".
    /// </summary>
    public class ManglikRes : MatchMakingResultPage
    {
        public ManglikRes() : base("Manglik Result") { }
    }
}
