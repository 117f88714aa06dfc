using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using torsaTro.Gen_Classes;
using Xamarin.Forms;

namespace torsaTro.AstroClasses
{
    /// <summary>
    /// Predictions worked out from the chart (gems, Kaal Sarp), the name syllables of the
    /// nakshatra padas, and the daily numerology predictions fetched from the server.
    /// Longitude arrays are laid out as clsAstroCalc.pp (planet i at pp[i + 1]).
    /// </summary>
    public class clsPredictions
    {
        /// <summary>
        /// The starting syllable of a name for each of the 108 padas (4 per nakshatra, Ashwini to
        /// Revati); pada k lies in sign k / 9.
        /// </summary>
        static readonly string[] padaSyllables =
        {
            "Chu", "Che", "Cho", "La", "Li", "Lu", "Le", "Lo", "A", "I", "U", "E", "O", "Va", "Vi", "Vu",
            "Ve", "Vo", "Ka", "Ki", "Ku", "Gha", "Ng", "Chha", "Ke", "Ko", "Ha", "Hi", "Hu", "He", "Ho", "Da",
            "Di", "Du", "De", "Do", "Ma", "Mi", "Mu", "Me", "Mo", "Ta", "Ti", "Tu", "Te", "To", "Pa", "Pi",
            "Pu", "Sha", "Na", "Tha", "Pe", "Po", "Ra", "Ri", "Ru", "Re", "Ro", "Ta", "Ti", "Tu", "Te", "To",
            "Na", "Ni", "Nu", "Ne", "No", "Ya", "Yi", "Yu", "Ye", "Yo", "Bha", "Bhi", "Bhu", "Dha", "Pha", "Dha",
            "Bhe", "Bho", "Ja", "Ji", "Khi", "Khu", "Khe", "Kho", "Ga", "Gi", "Gu", "Ge", "Go", "Sa", "Si", "Su",
            "Se", "So", "Da", "Di", "Du", "Tha", "Jha", "Na", "De", "Do", "Cha", "Chi"
        };

        /// <summary>
        /// The name syllables for boys ("m") and girls ("f"), with the nakshatra (1..27) and sign
        /// (1..12) of their pada.
        /// </summary>
        public static List<nakbyname> lstNakByNames = buildNakByNames();

        static List<nakbyname> buildNakByNames()
        {
            var lst = new List<nakbyname>();
            int id = 1;
            foreach (string gender in new[] { "m", "f" })
            {
                for (int k = 0; k < padaSyllables.Length; k++)
                {
                    lst.Add(new nakbyname
                    {
                        ID = (id++).ToString(),
                        gender = gender,
                        engcharacter = padaSyllables[k],
                        nakshatrano = (k / 4 + 1).ToString(),
                        rashino = (k / 9 + 1).ToString()
                    });
                }
            }
            return lst;
        }

        static readonly string[] stones = { "", "Ruby", "Pearl", "Red Coral", "Emerald", "Yellow Sapphire", "Diamond", "Blue Sapphire" };

        static double lon(double[] pp, int planet)
        {
            double l = pp[planet + 1] % 360;
            return l < 0 ? l + 360 : l;
        }

        /// <summary>
        /// The gems of the lords of the 1st, 5th and 9th houses (counted in signs from the
        /// ascendant): one row each of planet index, sign index and "stone_reason".
        /// </summary>
        public static string[,] getGemsPrediction(double[] pp)
        {
            int asc = (int)(lon(pp, 0) / 30);
            int[] houses = { 1, 5, 9 };
            string[] reasons = { "health, long life and self-confidence", "intelligence, children and success in studies", "luck, fortune and growth" };
            string[,] ret = new string[3, 3];
            for (int r = 0; r < 3; r++)
            {
                int sign = (asc + houses[r] - 1) % 12;
                int lord = clsAstroCalc.signLords[sign];
                ret[r, 0] = lord.ToString();
                ret[r, 1] = sign.ToString();
                ret[r, 2] = stones[lord] + "_" + reasons[r];
            }
            return ret;
        }

        static readonly string[] kaalsarpNames = { "Anant", "Kulik", "Vasuki", "Shankhpal", "Padma", "Mahapadma", "Takshak", "Karkotak", "Shankhchud", "Ghatak", "Vishdhar", "Sheshnag" };

        /// <summary>
        /// Kaal Sarp: all of Sun..Saturn on one side of the Rahu-Ketu axis. "PlanetPosition" is a
        /// JSON table of Sun..Ketu (sign index, planet index, degree in the sign, whether the
        /// planet lies on the arc from Rahu to Ketu); "Dosh" says whether the dosh is there and,
        /// if so, its name (from Rahu's house); "DoshGridHeading" heads the table.
        /// </summary>
        public Dictionary<string, string> getKaalSarp(double[] pp)
        {
            double rahu = lon(pp, 8);
            string[,] table = new string[9, 4];
            int inside = 0;
            for (int i = 1; i <= 9; i++)
            {
                double l = lon(pp, i);
                int sign = (int)(l / 30);
                double fromRahu = (l - rahu + 360) % 360;
                bool onArc = fromRahu <= 180;
                if (i <= 7 && onArc) inside++;
                table[i - 1, 0] = sign.ToString();
                table[i - 1, 1] = i.ToString();
                table[i - 1, 2] = clsAstroCalc.toDMS(l - sign * 30);
                table[i - 1, 3] = (i >= 8) ? "-" : clsLanguage.getLanguageString(onArc ? "Yes" : "No");
            }
            string dosh;
            if (inside == 7 || inside == 0)
            {
                int asc = (int)(lon(pp, 0) / 30);
                int rahuhouse = (((int)(rahu / 30)) - asc + 12) % 12;
                dosh = clsLanguage.getLanguageString("Kaal Sarp Dosh is present") + ": " + clsLanguage.getLanguageString(kaalsarpNames[rahuhouse]);
            }
            else
                dosh = clsLanguage.getLanguageString("Kaal Sarp Dosh is not present");
            return new Dictionary<string, string>
            {
                { "PlanetPosition", JsonConvert.SerializeObject(table) },
                { "Dosh", dosh },
                { "DoshGridHeading", clsLanguage.getLanguageString("Planets between Rahu and Ketu") }
            };
        }

        /// <summary>
        /// Manglik dosh: Mars in the 1st, 2nd, 4th, 7th, 8th or 12th house, counted in signs from the
        /// ascendant or from the Moon. Returns the rule, the finding and, when the dosh is there,
        /// remedies (else empty), as manglikPrediction shows them.
        /// </summary>
        public static string[] getManglik(double[] pp)
        {
            int[] doshHouses = { 1, 2, 4, 7, 8, 12 };
            int mars = (int)(lon(pp, 3) / 30);
            int fromLagna = (mars - (int)(lon(pp, 0) / 30) + 12) % 12 + 1;
            int fromMoon = (mars - (int)(lon(pp, 2) / 30) + 12) % 12 + 1;
            bool bylagna = Array.IndexOf(doshHouses, fromLagna) >= 0, bymoon = Array.IndexOf(doshHouses, fromMoon) >= 0;
            string theory = clsLanguage.getLanguageString("Mars in the 1st, 2nd, 4th, 7th, 8th or 12th house from the ascendant or from the Moon makes one Manglik.");
            string study = clsLanguage.getLanguageString("Mars is in house") + " " + fromLagna + " " + clsLanguage.getLanguageString("from the ascendant and in house") + " " + fromMoon + " " + clsLanguage.getLanguageString("from the Moon") + ": "
                + clsLanguage.getLanguageString(bylagna && bymoon ? "Manglik from both the ascendant and the Moon." : bylagna ? "Manglik from the ascendant." : bymoon ? "Manglik from the Moon." : "Not Manglik.");
            string remedies = (bylagna || bymoon) ? clsLanguage.getLanguageString("Marriage with a Manglik partner cancels the dosh; prayers to Hanuman on Tuesdays are advised.") : "";
            return new[] { theory, study, remedies };
        }

        /// <summary>
        /// Fetches the daily, monthly and yearly numerology predictions of the numerology input
        /// (clsGen.getNumeroData) and keeps them, a JSON string array (today, this month, this
        /// year, tomorrow), under the "DailyPrediction" property.
        /// </summary>
        public static void getDailyPredictionres()
        {
            var bd = clsGen.getNumeroData();
            string res = clsApi.PostApijson("numerology/getDailyPrediction?lang=" + clsGen.getselectLangIndex().ToString(), JsonConvert.SerializeObject(bd), "https://astro.astro-service.example/", false);
            Application.Current.Properties["DailyPrediction"] = res;
        }
    }
}
