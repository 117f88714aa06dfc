namespace torsaTro.Pages
{
    /// <summary>
    /// Match making carousel page "Birth Details".
    /// </summary>
    public class MMBirthdetails : MatchMakingResultPage
    {
        public MMBirthdetails() : base("Birth Details") { }
    }
}
