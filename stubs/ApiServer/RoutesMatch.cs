// Stand-in for the app's remote services: the routes of match making. Each reply is
// computed from the request by the chart rule (Chart.cs) and the koota tables (Chart.Match.cs); the
// texts are plain text built from those values.
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace ApiServer
{
    static class RoutesMatch
    {
        /// <summary>Both persons of a two-person record (clsTorsatroMM JSON): name, chart, kootas.</summary>
        sealed class Pair
        {
            public string M, F;
            public Chart CM, CF;
            public double[] Marks;
            public string[] MKoot, FKoot;
            public double Total => Marks.Sum();

            public Pair(string body)
            {
                var mm = Chart.Record(body);
                M = (string)mm["MName"]; F = (string)mm["FName"];
                CM = Chart.OfPerson(mm, "M"); CF = Chart.OfPerson(mm, "F");
                (Marks, MKoot, FKoot) = Chart.Ashtakoota(CM.Sign(2), CM.Deg(2), CM.Nak(2), CF.Sign(2), CF.Deg(2), CF.Nak(2));
            }

            public string Moons => M + ": Moon in " + Chart.Signs[CM.Sign(2)] + ", " + Chart.Naks[CM.Nak(2)] + " pada " + CM.Pad(2) + ". "
                + F + ": Moon in " + Chart.Signs[CF.Sign(2)] + ", " + Chart.Naks[CF.Nak(2)] + " pada " + CF.Pad(2) + ".";
            public string Guna => N(Total) + " of 36 gunas: " + Chart.Verdict(Total) + " match.";
            public string Manglik(string name, Chart c) => name + ": Mars in house " + c.House(3) + " from the ascendant and " + c.MarsFromMoon
                + " from the Moon, " + (c.Manglik ? "Manglik." : "not Manglik.");
            public string ManglikResult => CM.Manglik == CF.Manglik
                ? "Manglik dosha matches: " + (CM.Manglik ? "both are Manglik." : "neither is Manglik.")
                : "Manglik dosha does not match: only " + (CM.Manglik ? M : F) + " is Manglik.";
        }

        static string N(double v) => v.ToString(System.Globalization.CultureInfo.InvariantCulture);

        static string Quality(double marks, double max) => marks >= max ? "full marks" : marks == 0 ? "no marks" : "part of the marks";

        /// <summary>The eight Text keys of match/AstkootPred: each koota's subjects and marks.</summary>
        static Dictionary<string, string> Predictions(string m, string f, double[] marks, string[] mk, string[] fk)
        {
            string[] keys = { "VaranText", "VashyaText", "TaraText", "YoniText", "GrahaMatriText", "GanaText", "BhakootText", "NadiText" };
            var d = new Dictionary<string, string>();
            for (int i = 0; i < 8; i++)
                d[keys[i]] = Chart.Kootas[i] + ": " + mk[i] + " (" + m + ") and " + fk[i] + " (" + f + ") give " + N(marks[i]) + " of "
                    + N(Chart.KootaMax[i]) + ", " + Quality(marks[i], Chart.KootaMax[i]) + ".";
            return d;
        }

        public static void Map(WebApplication app, ApiServerHost host)
        {
            // body: clsTorsatroMM JSON; reply {"result": text}: both Moons, the guna total and verdict, Manglik
            app.MapPost("/match/getCompatible", async (HttpRequest req) =>
            {
                var p = new Pair(await Routes.Body(req));
                return JsonConvert.SerializeObject(new Dictionary<string, string>
                {
                    ["result"] = p.Moons + " Ashtakoota: " + p.Guna + " " + p.ManglikResult
                });
            });

            // body: clsTorsatroMM JSON; reply: strings MarksCalculation, MaleKoot, FemaleKoot (JSON string
            // arrays, Varna..Nadi), FinalMarks, Result
            app.MapPost("/match/AshtkootGuna", async (HttpRequest req) =>
            {
                var p = new Pair(await Routes.Body(req));
                return JsonConvert.SerializeObject(new Dictionary<string, string>
                {
                    ["MarksCalculation"] = JsonConvert.SerializeObject(p.Marks.Select(N).ToArray()),
                    ["MaleKoot"] = JsonConvert.SerializeObject(p.MKoot),
                    ["FemaleKoot"] = JsonConvert.SerializeObject(p.FKoot),
                    ["FinalMarks"] = N(p.Total),
                    ["Result"] = p.Guna,
                });
            });

            // body: clsTorsatroMM JSON; reply {"Prediction": JSON string of the eight *Text keys}
            app.MapPost("/match/AstkootPred", async (HttpRequest req) =>
            {
                var p = new Pair(await Routes.Body(req));
                return JsonConvert.SerializeObject(new Dictionary<string, string>
                {
                    ["Prediction"] = JsonConvert.SerializeObject(Predictions(p.M, p.F, p.Marks, p.MKoot, p.FKoot))
                });
            });

            // body: clsTorsatroMM JSON; reply: strings MaleLagna, FemaleLagna (lagnachartdetailed rows),
            // MaleManglik, FemaleManglik, ManglikResult
            app.MapPost("/match/getMatchpg", async (HttpRequest req) =>
            {
                var p = new Pair(await Routes.Body(req));
                return JsonConvert.SerializeObject(new Dictionary<string, string>
                {
                    ["MaleLagna"] = JsonConvert.SerializeObject(p.CM.LagnaRows()),
                    ["FemaleLagna"] = JsonConvert.SerializeObject(p.CF.LagnaRows()),
                    ["MaleManglik"] = p.Manglik(p.M, p.CM),
                    ["FemaleManglik"] = p.Manglik(p.F, p.CF),
                    ["ManglikResult"] = p.ManglikResult,
                });
            });

            // query rashino1/2 (1..12), nakno1/2 (1..27) of the boy and the girl; reply: an object of
            // strings, one tab each ("Compatibility", "Ashtkoot Guna"); without both names, 400 and a text
            app.MapPost("/match/getMatchbyName", (HttpRequest req) =>
            {
                int Q(string k, int max) => int.TryParse(req.Query[k], out int v) && v >= 1 && v <= max ? v - 1 : -1;
                int ms = Q("rashino1", 12), fs = Q("rashino2", 12), mn = Q("nakno1", 27), fn = Q("nakno2", 27);
                if (ms < 0 || fs < 0 || mn < 0 || fn < 0)
                    return Results.BadRequest("Select both names");
                // the Moon's degree in its sign: the middle of the part of the nakshatra that lies in the sign
                double Deg(int s, int n) => (Math.Max(s * 30, n * 40 / 3.0) + Math.Min(s * 30 + 30, (n + 1) * 40 / 3.0)) / 2 - s * 30;
                var (marks, mk, fk) = Chart.Ashtakoota(ms, Deg(ms, mn), mn, fs, Deg(fs, fn), fn);
                double total = marks.Sum();
                var pred = Predictions("boy", "girl", marks, mk, fk);
                return Results.Text(JsonConvert.SerializeObject(new Dictionary<string, string>
                {
                    ["Compatibility"] = "Boy: " + Chart.Signs[ms] + ", " + Chart.Naks[mn] + ". Girl: " + Chart.Signs[fs] + ", " + Chart.Naks[fn]
                        + ". " + N(total) + " of 36 gunas: " + Chart.Verdict(total) + " match.",
                    ["Ashtkoot Guna"] = string.Join("\n", pred.Values),
                }));
            });

            // body: bdshort JSON of one chart; reply: a JSON array of three string[10,10] tables [column,
            // row] (natural, temporary, combined friendship of Sun .. Ketu)
            app.MapPost("/Horo/getMaitri", async (HttpRequest req) =>
                JsonConvert.SerializeObject(Chart.Of(Chart.Record(await Routes.Body(req))).Maitri()));
        }
    }
}
