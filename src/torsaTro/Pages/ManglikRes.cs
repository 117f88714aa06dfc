using System.Collections.Generic;
using torsaTro.Gen_Classes;
using torsaTro.Models;

namespace torsaTro.Pages
{
    /// <summary>
    /// Match making carousel page "Manglik Result": each person's Manglik check and whether the
    /// two match.
    /// </summary>
    public class ManglikRes : MatchMakingResultPage
    {
        public ManglikRes() : base("Manglik Result") { }

        protected override void show(clsTorsatroMM bdMM, Dictionary<string, string> res)
        {
            AddLine(clsLanguage.getLanguageString("Manglik Result"), true);
            AddLine(res["MaleManglik"]);
            AddLine(res["FemaleManglik"]);
            AddLine(res["ManglikResult"], true);
        }
    }
}
