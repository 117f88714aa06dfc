/*
 * Draws one lagna chart and a planet list for each person from the stored match result. show
 * parses the JSON row lists held in the result under MaleLagna and FemaleLagna. person then picks
 * the chart control by the chart style setting and adds one line per row below it, male first and
 * female second.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using torsaTro.AstroClasses;
using torsaTro.ContentViews;
using torsaTro.Gen_Classes;
using torsaTro.Models;

namespace torsaTro.Pages
{
    /// <summary>
    /// Match making carousel page "Lagna Chart and Planet Position": each person's lagna chart (in
    /// the chart style of the settings) and the sign and degree of each planet.
    /// </summary>
    public class Matchmakingres1 : MatchMakingResultPage
    {
        public Matchmakingres1() : base("Lagna Chart and Planet Position") { }

        protected override void show(clsTorsatroMM bdMM, Dictionary<string, string> res)
        {
            person(bdMM.MName, JsonConvert.DeserializeObject<List<Dictionary<string, string>>>(res["MaleLagna"]));
            person(bdMM.FName, JsonConvert.DeserializeObject<List<Dictionary<string, string>>>(res["FemaleLagna"]));
        }

        void person(string name, List<Dictionary<string, string>> lagna)
        {
            string title = name + " - " + clsLanguage.getLanguageString("Lagna Chart");
            // South and Bangla charts take the rows alone. The north chart also gets its
            // first-house number as the first row's Rashi plus one, so a Rashi of 4 in row 0 gives
            // 5. An empty list throws at that point, and setData's catch ends the drawing.
            if (clsAppSettings.ChartStyle == chartstyle.South)
                stk.Children.Add(new SouthChart(lagna, title, Tooltype.lagnachart, false));
            else if (clsAppSettings.ChartStyle == chartstyle.Bangla)
                stk.Children.Add(new BanglaChart(lagna, title, Tooltype.lagnachart));
            else
                stk.Children.Add(new NorthChart1(lagna, Convert.ToInt32(lagna[0]["Rashi"]) + 1, title, false, 0, 300, Tooltype.lagnachart, false, false, false));
            string[] planets = clsAstroCalc.getPlanetNames(false);
            string[] rashis = clsAstroCalc.getRashiNames(false);
            // Planets and Rashi are indexes into the name arrays, while Degree and Retrograde are
            // shown as received. A row with Planets 0, Rashi 4 and Degree 12.5 shows the first
            // planet name, the fifth sign name and 12.5.
            foreach (var row in lagna)
                AddLine(planets[Convert.ToInt32(row["Planets"])] + "   " + rashis[Convert.ToInt32(row["Rashi"])] + "   " + row["Degree"] + " " + row["Retrograde"]);
        }
    }
}
