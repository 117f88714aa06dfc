namespace torsaTro.Pages
{
    /// <summary>
    /// Match making carousel page "Lagna Chart and Planet Position".
    /// </summary>
    public class Matchmakingres1 : MatchMakingResultPage
    {
        public Matchmakingres1() : base("Lagna Chart and Planet Position") { }
    }
}
