// Stand-in for the remote chart service: the chart pages' values (avakhada, ghat chakra, grah phal,
// retrograde and transit texts, transit aspects) by the chart rule and standard tables; every text is
// built from the computed values.
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace ApiServer
{
    public sealed partial class Chart
    {
        public static string Ordinal(int n) => n + (n % 100 / 10 == 1 ? "th" : n % 10 == 1 ? "st" : n % 10 == 2 ? "nd" : n % 10 == 3 ? "rd" : "th");

        /// <summary>The transit chart of a record: its Transit* moment and place, else now at the birth place.</summary>
        public static Chart TransitOf(JObject bd)
        {
            if (string.IsNullOrEmpty((string)bd["TransitDate"]))
                return At(DateTime.UtcNow, Angle((string)bd["Lattitude"]), Angle((string)bd["Longitude"]));
            var t = OfTransit(bd);
            return string.IsNullOrEmpty((string)bd["TransitLattitude"]) ? At(t.UT, Angle((string)bd["Lattitude"]), Angle((string)bd["Longitude"])) : t;
        }

        /// <summary>Planet table of horo/getPP: names, not indexes (ppres1/ppres2 show them as they come).</summary>
        public List<Dictionary<string, string>> NamedRows() => LagnaRows().Select(r => new Dictionary<string, string>
        {
            ["Planet"] = Planets[int.Parse(r["Planets"])],
            ["Rashi"] = r["Rashi_Name"],
            ["Degree"] = r["Degree"],
            ["SignLord"] = Planets[int.Parse(r["SignLord"])],
            ["Nakshatra"] = Naks[int.Parse(r["Nakshatra"])],
            ["Pad"] = r["Pad"],
            ["NakshatraLord"] = Planets[int.Parse(r["NakshatraLord"])],
            ["SubLord"] = Planets[int.Parse(r["SubLord"])],
            ["SubSubLord"] = Planets[int.Parse(r["SubSubLord"])],
        }).ToList();

        static readonly string[] taras = { "Janma", "Sampat", "Vipat", "Kshema", "Pratyari", "Sadhaka", "Vadha", "Mitra", "Ati-Mitra" };
        static readonly string[] elements = { "Agni", "Bhumi", "Vayu", "Jal" };
        static readonly string[] payas = { "Swarna", "Rajat", "Tamra", "Loha" };
        /// <summary>Vashya of each sign (index into Vashyas).</summary>
        static readonly int[] signVashya = { 0, 0, 1, 2, 3, 1, 1, 4, 1, 2, 1, 2 };

        /// <summary>Varga (letter group) of a name syllable by its first letter.</summary>
        static string LetterVarga(string syl)
        {
            string s = syl.ToLowerInvariant();
            if ("aeiou".Contains(s[0])) return "Garuda";
            if (s.StartsWith("ch") || s[0] == 'j') return "Simha";
            if ("kg".Contains(s[0]) || s.StartsWith("ng")) return "Marjara";
            if ("tdn".Contains(s[0])) return "Sarpa";
            if ("pbm".Contains(s[0])) return "Mushaka";
            if ("yrlv".Contains(s[0])) return "Mriga";
            return "Mesha";
        }

        /// <summary>The avakhada chakra of the birth Moon (AvakhdaChakra/getAvakhda).</summary>
        public Dictionary<string, string> Avakhada()
        {
            int ms = Sign(2), mn = Nak(2);
            string syl = Syllable(2);
            int moonHouse = House(2);
            return new Dictionary<string, string>
            {
                ["Varna"] = Varnas[signVarna[ms]],
                ["Vashya"] = Vashyas[signVashya[ms]],
                ["Tara"] = taras[mn % 9],
                ["Yoni"] = Yonis[nakYoni[mn]],
                ["Graha_Maitri"] = Planets[SignLords[ms]],
                ["Graha_Gana"] = Ganas[nakGana[mn]],
                ["Bhakoot"] = Signs[ms],
                ["Nadi"] = Nadis[nadiOf[mn % 6]],
                ["Yunja"] = mn == 26 || mn <= 4 ? "Purva" : mn <= 17 ? "Madhya" : "Para",
                ["Hansak"] = elements[ms % 4],
                ["Janam_Alphabet"] = syl,
                ["Namakshar_Varga"] = LetterVarga(syl),
                ["Janam_Rashi_paya"] = payas[new[] { 0, 1, 2, 3, 1, 0, 2, 3, 1, 2, 0, 3 }[moonHouse - 1]],
                ["Janam_Nak_Paya"] = payas[mn % 4],
                ["Janam_Rashi_Lord"] = Planets[SignLords[ms]],
                ["Janam_Nak_Charan"] = Naks[mn] + "-" + Pad(2),
                ["Janam_Nak_Lord"] = Planets[NakLord(mn)],
            };
        }

        /// <summary>Ghat chakra of each Moon sign (Aries..Pisces): month, tithi group, weekday, nakshatra, prahar.</summary>
        static readonly (string month, string tithi, int day, int nak, int prahar)[] ghatTable =
        {
            ("Kartika", "Nanda (1, 6, 11)", 0, 9, 1), ("Margashirsha", "Purna (5, 10, 15)", 6, 12, 4), ("Ashadha", "Bhadra (2, 7, 12)", 1, 14, 3),
            ("Pausha", "Bhadra (2, 7, 12)", 3, 16, 1), ("Jyeshtha", "Jaya (3, 8, 13)", 6, 18, 1), ("Bhadrapada", "Purna (5, 10, 15)", 6, 21, 1),
            ("Magha", "Rikta (4, 9, 14)", 4, 23, 4), ("Ashvin", "Nanda (1, 6, 11)", 5, 26, 1), ("Shravana", "Jaya (3, 8, 13)", 5, 1, 1),
            ("Vaishakha", "Rikta (4, 9, 14)", 2, 3, 4), ("Chaitra", "Jaya (3, 8, 13)", 4, 5, 3), ("Phalguna", "Purna (5, 10, 15)", 5, 8, 4),
        };

        /// <summary>The inauspicious (ghat) times of the birth Moon sign (GhatChakra/getGhat).</summary>
        public Dictionary<string, string> Ghat()
        {
            var g = ghatTable[Sign(2)];
            return new Dictionary<string, string>
            {
                ["Janam Rashi"] = Signs[Sign(2)],
                ["Ghat Month"] = g.month,
                ["Ghat Tithi"] = g.tithi,
                ["Ghat Day"] = Weekdays[g.day],
                ["Ghat Nakshatra"] = Naks[g.nak],
                ["Ghat Prahar"] = Ordinal(g.prahar),
            };
        }

        /// <summary>The chart of a ghat request (CvRequest: latitude, longitude, date local, timezone "5.30").</summary>
        public static Chart OfGhatRequest(JObject r)
        {
            var local = (DateTime)r["date"];
            double zone = HoursMinutes((string)r["timezone"] ?? "0");
            return At(local.AddHours(-zone), (double)r["latitude"], (double)r["longitude"], local);
        }

        /// <summary>GhatChakra/getGhatPanchang: the panchang of the moment.</summary>
        public Dictionary<string, string> GhatPanchang() => new Dictionary<string, string>
        {
            ["monthnameamant"] = LunarMonths[LunarMonth - 1],
            ["tithiname"] = TithiName,
            ["vaaraname"] = Weekdays[Weekday],
            ["nakshatraname"] = Naks[Nak(2)],
            ["karananame"] = KaranaName,
            ["yoganame"] = Yogas[Yoga],
            ["unaMatraAscendant"] = Ordinal(Local.Hour / 3 + 1) + " prahar",
            ["ascendantname"] = Signs[Sign(0)],
            ["ascendantDegree"] = DMS(Deg(0)),
            ["vkramasamvat"] = VikramSamvat.ToString(),
        };

        /// <summary>GhatChakra/getGhatPlanets: sidereal longitudes of Sun..Rahu.</summary>
        public Dictionary<string, double> GhatPlanets() => Enumerable.Range(1, 8).ToDictionary(b => Planets[b], b => Math.Round(Sid[b], 4));

        static readonly string[] weekdayOf = { "", "Sunday", "Monday", "Tuesday", "Wednesday", "Thursday", "Friday", "Saturday", "Saturday", "Tuesday" };

        /// <summary>A short reading of body b (1..11): its house, sign and dignity, and the houses it rules.</summary>
        public string Reading(int b)
        {
            int h = House(b);
            var owns = Enumerable.Range(0, 12).Where(s => SignLords[s] == b).Select(s => Ordinal((s - Sign(0) + 12) % 12 + 1)).ToList();
            string text = Planets[b] + " in the " + Ordinal(h) + " house, in " + Signs[Sign(b)] + (Dignity(b) == "" ? "" : " (" + Dignity(b) + ")")
                + (Retro[b] && b != 8 && b != 9 ? ", retrograde" : "") + ": it bears on " + HouseMatters[h - 1] + ".";
            if (owns.Count > 0) text += " As lord of the " + string.Join(" and ", owns) + " house it links them to this house.";
            return text;
        }

        /// <summary>Weak: debilitated, combust, or in the 6th, 8th or 12th house.</summary>
        public bool Weak(int b)
        {
            double sunDist = Math.Abs(Norm(Sid[b] - Sid[1] + 180) - 180);
            return Dignity(b) == "debilitated" || (b >= 2 && b <= 7 && sunDist <= combustOrb[b]) || new[] { 6, 8, 12 }.Contains(House(b));
        }

        /// <summary>Common/getGrahPhal: "i-Grahphal" and "i-Upaay" (i 1..11, Sun..Neptune), each a JSON string array.</summary>
        public Dictionary<string, string> GrahPhal()
        {
            var d = new Dictionary<string, string>();
            for (int b = 1; b < 12; b++)
            {
                var effects = new List<string> { Reading(b) };
                if (b <= 9) effects.Add("It brings " + PlanetQualities[b] + (Weak(b) ? ", with a tendency to " + PlanetDrawbacks[b] : "") + ".");
                var remedies = new List<string>();
                if (b <= 9 && Weak(b))
                {
                    remedies.Add("Worship and fast on " + weekdayOf[b] + ", the day of " + Planets[b] + ".");
                    remedies.Add("Wear " + PlanetStones[b] + " only on advice, as " + Planets[b] + " is weak in the " + Ordinal(House(b)) + " house.");
                }
                d[b + "-Grahphal"] = JsonConvert.SerializeObject(effects);
                d[b + "-Upaay"] = JsonConvert.SerializeObject(remedies);
            }
            return d;
        }

        /// <summary>Transit/getRetPred: one text per body retrograde at birth (Mars..Saturn, Uranus..Pluto).</summary>
        public List<Dictionary<string, object>> RetroPredictions() => new[] { 3, 4, 5, 6, 7, 10, 11, 12 }.Where(b => Retro[b])
            .Select(b => new Dictionary<string, object>
            {
                ["planet"] = b,
                ["text"] = Planets[b] + " was retrograde at birth, in " + Signs[Sign(b)] + " in the " + Ordinal(House(b)) + " house: matters of "
                    + HouseMatters[House(b) - 1] + " come through delays, second tries and review"
                    + (b <= 9 ? "; its " + PlanetQualities[b] + " turn inward." : "."),
            }).ToList();

        /// <summary>
        /// Transit predictions of bodies 1..9 (Transit/getTransitPred): the house from the birth Moon and its matters;
        /// detailed adds the house from the ascendant, the nakshatra and the date the body leaves its sign.
        /// </summary>
        public static List<Dictionary<string, object>> TransitPredictions(Chart birth, Chart transit, bool detailed)
        {
            var list = new List<Dictionary<string, object>>();
            for (int b = 1; b <= 9; b++)
            {
                int fromMoon = (transit.Sign(b) - birth.Sign(2) + 12) % 12 + 1;
                string text = Planets[b] + " transits " + Signs[transit.Sign(b)] + ", the " + Ordinal(fromMoon) + " house from your Moon sign ("
                    + Signs[birth.Sign(2)] + "): " + HouseMatters[fromMoon - 1] + " are touched by " + PlanetQualities[b] + ".";
                if (detailed)
                {
                    int fromAsc = (transit.Sign(b) - birth.Sign(0) + 12) % 12 + 1;
                    int days = 1;
                    while (days < 4000 && At(transit.UT.AddDays(days), transit.Lat, transit.Lon).Sign(b) == transit.Sign(b)) days++;
                    text += " From your ascendant (" + Signs[birth.Sign(0)] + ") it is the " + Ordinal(fromAsc) + " house: " + HouseMatters[fromAsc - 1]
                        + ". It is in " + Naks[transit.Nak(b)] + " pada " + transit.Pad(b) + " and stays in " + Signs[transit.Sign(b)]
                        + " until " + transit.UT.AddDays(days).ToString("dd-MMM-yyyy") + ".";
                }
                list.Add(new Dictionary<string, object> { ["planet"] = b, ["text"] = text });
            }
            return list;
        }

        static readonly (string name, double angle, string tone)[] aspects =
            { ("conjunct", 0, "brings to the fore"), ("opposite", 180, "challenges"), ("trine", 120, "supports"), ("square", 90, "presses on"), ("sextile", 60, "opens chances for") };

        /// <summary>
        /// Transit/aspectTransit: the aspects (within 2°) the slow transiting bodies (Mars, Jupiter, Saturn,
        /// Rahu) make to the birth bodies 0..9 over the year from the transit moment, each with its span.
        /// </summary>
        public static List<Dictionary<string, object>> TransitAspects(Chart birth, Chart transit)
        {
            var days = Enumerable.Range(0, 366).Select(d => At(transit.UT.AddDays(d), transit.Lat, transit.Lon)).ToList();
            var list = new List<Dictionary<string, object>>();
            foreach (int t in new[] { 3, 5, 7, 8 })
                for (int n = 0; n <= 9; n++)
                    foreach (var a in aspects)
                    {
                        int start = -1;
                        for (int d = 0; d <= days.Count; d++)
                        {
                            bool on = d < days.Count && Math.Abs(Math.Abs(Norm(days[d].Sid[t] - birth.Sid[n] + 180) - 180) - a.angle) <= 2;
                            if (on && start < 0) start = d;
                            if (!on && start >= 0)
                            {
                                list.Add(new Dictionary<string, object>
                                {
                                    ["transitPlanet"] = t, ["natalPlanet"] = n, ["aspect"] = a.name,
                                    ["fromDate"] = days[start].UT.Date, ["toDate"] = days[d - 1].UT.Date,
                                    ["text"] = "Transiting " + Planets[t] + " " + a.tone + " your birth " + Planets[n] + " (" + Signs[birth.Sign(n)]
                                        + ", " + Ordinal(birth.House(n)) + " house): " + HouseMatters[birth.House(n) - 1] + ".",
                                });
                                start = -1;
                            }
                        }
                    }
            return list.OrderBy(x => (DateTime)x["fromDate"]).ToList();
        }
    }
}
