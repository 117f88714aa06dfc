// Stand-in for the app's remote services: the routes of numerology, names, predictions, Lal Kitab.
// Every reply is computed from the request: numerology by the standard tables (Numerology.cs), charts by
// the chart rule (Chart.cs) and the tables of Chart.Numerology.cs; texts are plain text built from them.
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace ApiServer
{
    static class RoutesNumerology
    {
        public static void Map(WebApplication app, ApiServerHost host)
        {
            // query name (starting letters), gender Male|Female; reply: JSON list of {Name, Meaning}
            app.MapPost("/Common/getSuggestedNames", (HttpRequest req) =>
                JsonConvert.SerializeObject(Numerology.NamesStarting(req.Query["name"].ToString(), req.Query["gender"].ToString())));

            // body: the torsatro JSON; reply: JSON string[] { syllable of the Moon's nakshatra pad,
            // JSON list of {Name, Meaning} starting with it (or, when none does, with its first letter) }
            app.MapPost("/Common/getNames", async (HttpRequest req) =>
            {
                var bd = Chart.Record(await Routes.Body(req));
                var c = Chart.Of(bd);
                string syllable = c.Syllable(2);
                var names = Numerology.NamesStarting(syllable, (string)bd["gender"]);
                if (names.Count == 0)
                    names = Numerology.NamesStarting(syllable.Substring(0, 1), (string)bd["gender"]);
                return JsonConvert.SerializeObject(new[] { syllable + " (" + Chart.Naks[c.Nak(2)] + " pad " + c.Pad(2) + ")", JsonConvert.SerializeObject(names) });
            });

            // body: bdshort JSON; reply: JSON list of clsnumprediction {id, paragraph, prediction, type}
            app.MapPost("/numerology/getNumPrediction", async (HttpRequest req) =>
                JsonConvert.SerializeObject(NumPrediction(Numerology.Person.Of(Chart.Record(await Routes.Body(req))))));

            // body: bdshort JSON; reply: JSON string[] { today, this month, this year, tomorrow }
            app.MapPost("/numerology/getDailyPrediction", async (HttpRequest req) =>
                JsonConvert.SerializeObject(DailyPrediction(Numerology.Person.Of(Chart.Record(await Routes.Body(req))), DateTime.Today)));

            // body: the torsatro JSON; reply: JSON string[5] { physical features, character, education
            // and profession, family, health } from the Moon's nakshatra and sign
            app.MapPost("/pred/getNakphal", async (HttpRequest req) =>
                JsonConvert.SerializeObject(NakPhal(Chart.Of(Chart.Record(await Routes.Body(req))))));

            // body: JSON double[] in the app's pp layout; reply: JSON object "planet_sign" -> JSON
            // string list, Sun to Ketu in order
            app.MapPost("/Pred/getRashiPhal", async (HttpRequest req) =>
                JsonConvert.SerializeObject(RashiPhal(Chart.FromPP(JsonConvert.DeserializeObject<double[]>(await Routes.Body(req))))));

            // body: the torsatro JSON; reply: JSON object of strings (andheGrah, ratandhgrah, dharmigrah,
            // dharmiteva, muqablekgrah, nabalingteva: JSON string[1,4] {flag, planet, planet or text, text};
            // takravkegrah: JSON {planet: text}; soyahuagrah: JSON int[])
            app.MapPost("/Lalkitab/getParibhasha", async (HttpRequest req) =>
                JsonConvert.SerializeObject(Paribhasha(Chart.Of(Chart.Record(await Routes.Body(req))))));

            // query year (of life, 1..120); body: the torsatro JSON; reply: JSON list of {Rashi, Planets,
            // House}, the year's chart by the Lal Kitab year table (house 1 is Aries, as in Lal Kitab)
            app.MapPost("/Lalkitab/getVarshphal", async (HttpRequest req) =>
            {
                var c = Chart.Of(Chart.Record(await Routes.Body(req)));
                int year = int.TryParse(req.Query["year"], out int y) ? Math.Min(120, Math.Max(1, y)) : 1;
                return JsonConvert.SerializeObject(Enumerable.Range(0, 10).Select(b =>
                {
                    int house = b == 0 ? 1 : c.LalKitabHouse(b, year);
                    return new Dictionary<string, string> { ["Rashi"] = (house - 1).ToString(), ["Planets"] = b.ToString(), ["House"] = house.ToString() };
                }));
            });
        }

        static List<Dictionary<string, string>> NumPrediction(Numerology.Person p)
        {
            var list = new List<Dictionary<string, string>>();
            void Add(string type, string paragraph, string text) => list.Add(new Dictionary<string, string>
                { ["id"] = (list.Count + 1).ToString(), ["paragraph"] = paragraph, ["prediction"] = text, ["type"] = type });
            int b = p.Birth, pl = Numerology.Planet[b];

            Add("qg", "Birth number", $"Birth number {b} ({Numerology.PlanetOf(b)}): {Numerology.Quality(b)}");
            Add("qg", "Name number", $"Name number {p.NameNo} of {p.Name} by the {p.System} values ({Numerology.PlanetOf(p.NameNo)}): {Numerology.Quality(p.NameNo)}");
            Add("qg", "Soul urge number", $"Soul urge number {p.SoulUrge} from the vowels {p.Vowels}: inwardly you value {Numerology.Quality(p.SoulUrge)}");
            Add("qg", "Personality number", $"Personality number {p.Personality} from the consonants: others see {Numerology.Quality(p.Personality)}");
            Add("qg", "Life path number", $"Life path number {p.LifePath} ({Numerology.PlanetOf(p.LifePath)}): a path of {Numerology.Quality(p.LifePath)}");
            Add("qd", "Birth number", $"Birth number {b}: watch {Numerology.Drawback(b)}");
            Add("qd", "Name number", $"Name number {p.NameNo}: watch {Numerology.Drawback(p.NameNo)}");
            Add("health", "Birth number", $"Birth number {b} is ruled by {Numerology.PlanetOf(b)}: take care of the {Chart.PlanetHealth[pl]}");
            Add("health", "Life path number", $"Life path number {p.LifePath} ({Numerology.PlanetOf(p.LifePath)}): also mind the {Chart.PlanetHealth[Numerology.Planet[p.LifePath]]}");
            Add("fortunatedays", "Birth number", $"Your fortunate days are {Numerology.Days[b]}; the dates {string.Join(", ", Enumerable.Range(0, 4).Select(k => b + 9 * k).Where(d => d >= 1 && d <= 31))} of any month also favour you");
            Add("luckycolors", "Birth number", $"Your lucky colours are {Numerology.Colours[b]}");
            Add("luckyjewelsandstones", "Birth number", $"Your lucky stone is {Chart.PlanetStones[pl]}, the stone of {Numerology.PlanetOf(b)}");
            if (Numerology.Planet[p.NameNo] != pl)
                Add("luckyjewelsandstones", "Name number", $"For your name number {p.NameNo}, {Chart.PlanetStones[Numerology.Planet[p.NameNo]]} also suits you");
            Add("importantyears", "Birth number", $"Important ages for birth number {b}: {string.Join(", ", Enumerable.Range(0, 9).Select(k => b + 9 * k))}");
            int thisYear = DateTime.Today.Year;
            Add("importantyears", "Calendar years", $"Coming years that add up to {b}: {string.Join(", ", Enumerable.Range(thisYear, 40).Where(y => Numerology.Digits(y.ToString()) == b).Take(3))}");
            Add("marriageandfriends", "Birth number", $"Friendly numbers of {b}: {Numerology.Friendly[b]}; friends and partners born on dates adding up to these suit you best");
            Add("marriageandfriends", "Birth number", $"Unfriendly numbers of {b}: {(Numerology.Unfriendly[b] == "" ? "none" : Numerology.Unfriendly[b])}");
            Add("husband", "Birth number", $"As a husband, birth number {b} ({Numerology.PlanetOf(b)}) brings {Numerology.Quality(b)}; a wife with birth number {Numerology.Friendly[b]} suits you best; avoid {Numerology.Drawback(b)} at home");
            Add("wife", "Birth number", $"As a wife, birth number {b} ({Numerology.PlanetOf(b)}) brings {Numerology.Quality(b)}; a husband with birth number {Numerology.Friendly[b]} suits you best; avoid {Numerology.Drawback(b)} at home");
            return list;
        }

        static string[] DailyPrediction(Numerology.Person p, DateTime today)
        {
            string Day(DateTime d)
            {
                int n = Numerology.PersonalNumbers(p, d)[2];
                return $"On {d:dd-MM-yyyy} your personal day number is {n} ({Numerology.PlanetOf(n)}). A day of {Numerology.Cycle[n]}. Lucky colours: {Numerology.Colours[n]}";
            }
            int[] now = Numerology.PersonalNumbers(p, today);
            string relation = Numerology.Friendly[now[0]].Contains(p.LifePath.ToString()) ? "a helpful year"
                : Numerology.Unfriendly[now[0]].Contains(p.LifePath.ToString()) ? "a testing year" : "a neutral year";
            return new[]
            {
                Day(today),
                $"In {today:MMMM yyyy} your personal month number is {now[1]} ({Numerology.PlanetOf(now[1])}). A month of {Numerology.Cycle[now[1]]}. Favourable days: {Numerology.Days[now[1]]}",
                $"In {today.Year} your personal year number is {now[0]} ({Numerology.PlanetOf(now[0])}). A year of {Numerology.Cycle[now[0]]}. With life path number {p.LifePath} it is {relation}",
                Day(today.AddDays(1)),
            };
        }

        static string[] NakPhal(Chart c)
        {
            int nak = c.Nak(2), lord = Chart.NakLord(nak), sign = c.Sign(2), slord = Chart.SignLords[sign], h = c.House(2);
            int fourth = (c.Sign(0) + 3) % 12;
            return new[]
            {
                $"Moon in {Chart.Naks[nak]} pad {c.Pad(2)}, in {Chart.Signs[sign]}. The nakshatra lord {Chart.Planets[lord]} gives {Chart.PlanetBody[lord]}; the sign lord {Chart.Planets[slord]} adds {Chart.PlanetBody[slord]}",
                $"Ruled by {Chart.Planets[lord]}, you show {Chart.PlanetQualities[lord]}. Watch {Chart.PlanetDrawbacks[lord]}",
                $"Studies and work suit {Chart.PlanetWork[lord]}; the sign lord {Chart.Planets[slord]} also favours {Chart.PlanetWork[slord]}",
                $"The Moon stands in house {h}, the house of {Chart.HouseMatters[h - 1]}. The 4th house of home and mother is {Chart.Signs[fourth]}, ruled by {Chart.Planets[Chart.SignLords[fourth]]}",
                $"Take care of the {Chart.PlanetHealth[lord]} (nakshatra lord {Chart.Planets[lord]}) and the {Chart.PlanetHealth[slord]} (sign lord {Chart.Planets[slord]})",
            };
        }

        static Dictionary<string, string> RashiPhal(Chart c)
        {
            var res = new Dictionary<string, string>();
            for (int b = 1; b <= 9; b++)
            {
                int s = c.Sign(b), h = c.House(b), lord = Chart.SignLords[s];
                string dignity = c.Dignity(b);
                var lines = new List<string>
                {
                    $"{Chart.Planets[b]} in {Chart.Signs[s]}{(dignity == "" ? "" : " (" + dignity + ")")}, house {h} from the ascendant, nakshatra {Chart.Naks[c.Nak(b)]}",
                    $"It brings {Chart.PlanetQualities[b]} to matters of {Chart.HouseMatters[h - 1]}",
                    lord == b ? $"In its own sign it acts with full strength" : $"The sign lord {Chart.Planets[lord]} adds {Chart.PlanetQualities[lord]}",
                };
                if (dignity == "debilitated")
                    lines.Add($"Being debilitated it may show {Chart.PlanetDrawbacks[b]}");
                res[b + "_" + s] = JsonConvert.SerializeObject(lines);
            }
            return res;
        }

        static Dictionary<string, string> Paribhasha(Chart c)
        {
            int[] house = Enumerable.Range(0, 10).Select(b => b == 0 ? 1 : c.House(b)).ToArray();
            IEnumerable<int> In(int h) => Enumerable.Range(1, 9).Where(b => house[b] == h);
            string P(int b) => Chart.Planets[b];
            string Row(bool flag, string a, string b, string text) => JsonConvert.SerializeObject(new string[,] { { flag ? "true" : "false", a, b, text } });
            (int, int)? EnemyPair(IEnumerable<(int, int)> pairs) => pairs.Where(x => Chart.LkEnemy(x.Item1, x.Item2)).Select(x => ((int, int)?)x).FirstOrDefault();

            var res = new Dictionary<string, string>();
            var blind = EnemyPair(from a in In(10) from b in In(10) where a < b select (a, b));
            res["andheGrah"] = blind is (int a1, int b1)
                ? Row(true, a1.ToString(), b1.ToString(), $"{P(a1)} and {P(b1)}, enemies, share house 10: andha teva (blind chart)") : Row(false, "", "", "");
            bool ratandh = house[1] == 4 && house[7] == 7;
            res["ratandhgrah"] = Row(ratandh, "1", "7", ratandh ? "Sun in house 4 and Saturn in house 7: ratandh teva (night-blind chart)" : "");
            int dharmi = house[8] == 4 ? 8 : house[9] == 4 ? 9 : house[7] == 11 ? 7 : 0;
            res["dharmigrah"] = dharmi > 0
                ? Row(true, dharmi.ToString(), $"{P(dharmi)} in house {house[dharmi]} turns dharmi (virtuous) and does no harm", "") : Row(false, "", "", "");
            bool dharmiTeva = house[5] == house[7];
            res["dharmiteva"] = Row(dharmiTeva, "5", "7", dharmiTeva ? $"Jupiter and Saturn together in house {house[5]}: dharmi teva (virtuous chart)" : "");
            var facing = EnemyPair(from a in Enumerable.Range(1, 9) from b in Enumerable.Range(1, 9) where a < b && (house[b] - house[a] + 12) % 12 == 6 select (a, b));
            res["muqablekgrah"] = facing is (int a2, int b2)
                ? Row(true, a2.ToString(), b2.ToString(), $"{P(a2)} in house {house[a2]} faces its enemy {P(b2)} in house {house[b2]}") : Row(false, "", "", "");
            var takrav = new Dictionary<int, string>();
            foreach (int a in Enumerable.Range(1, 9))
            {
                var hit = In((house[a] + 6) % 12 + 1).ToList();
                if (hit.Count > 0)
                    takrav[a] = $"{P(a)} in house {house[a]} strikes {string.Join(", ", hit.Select(P))} in the 8th house from it";
            }
            res["takravkegrah"] = JsonConvert.SerializeObject(takrav);
            // asleep: no planet in the house a planet looks at (the 7th from it)
            res["soyahuagrah"] = JsonConvert.SerializeObject(Enumerable.Range(1, 9).Where(a => !In((house[a] + 5) % 12 + 1).Any()).ToArray());
            bool minor = new[] { 1, 4, 7, 10 }.All(h => !In(h).Any());
            res["nabalingteva"] = Row(minor, "", "", minor ? "Houses 1, 4, 7 and 10 are empty: naabalik teva (minor chart)" : "");
            return res;
        }
    }
}
