// Stand-in for the app's remote services: the routes of dasha, panchang, hora, daily lagna, muhurta lists.
// Each reply is computed from the birth record in the request body by the chart rule (Chart.cs, Chart.Panchang.cs).
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace ApiServer
{
    static class RoutesDasha
    {
        public static void Map(WebApplication app, ApiServerHost host)
        {
            // body: the torsatro JSON; reply: a JSON object of strings, the 20 panchang keys of the moment
            // and of that day's sunrise at the place, plus Sunrise_Time, Sunset_Time and Weekday.
            app.MapPost("/panchang/getPanchangDetails", async (HttpRequest req) =>
                JsonConvert.SerializeObject(Panchang(Chart.Of(Chart.Record(await Routes.Body(req))))));

            // body: the torsatro JSON; reply: string[25,2], rows 1-12 the day horas, 13-24 the night
            // horas (column 0 the planet index, column 1 "HH:mm - HH:mm").
            app.MapPost("/panchang/hora", async (HttpRequest req) =>
                JsonConvert.SerializeObject(Chart.Of(Chart.Record(await Routes.Body(req))).Horas()));

            // body: the torsatro JSON of a moment and place; reply: a JSON object of strings: Tithi,
            // TithiName, ppraw, BasicChart (rows Planet 1..10 = Lagna..Ketu, Rashi 1..12, Planet_Name,
            // Rashi_Name) and DailyLagna (rows rashi 0..11, dt, monthno: the lagna through that day).
            app.MapPost("/horo/getBasicValues", async (HttpRequest req) =>
            {
                var c = Chart.Of(Chart.Record(await Routes.Body(req)));
                var rows = Enumerable.Range(0, 10).Select(b => new Dictionary<string, string>
                {
                    ["Planet"] = (b + 1).ToString(),
                    ["Rashi"] = (c.Sign(b) + 1).ToString(),
                    ["Planet_Name"] = b == 0 ? "Lagna" : Chart.Planets[b],
                    ["Rashi_Name"] = Chart.Signs[c.Sign(b)],
                });
                return JsonConvert.SerializeObject(new Dictionary<string, string>
                {
                    ["Tithi"] = c.Tithi.ToString(),
                    ["TithiName"] = c.TithiName,
                    ["ppraw"] = JsonConvert.SerializeObject(c.PP),
                    ["BasicChart"] = JsonConvert.SerializeObject(rows),
                    ["DailyLagna"] = JsonConvert.SerializeObject(c.DailyLagna()),
                });
            });

            // Muhurta lists of the month of the request's date at its place: a JSON list of rows
            // (Date dd-MM-yyyy, Day, Nakshatra, From, Till; the festivals: Date, Day, Parv, Tithi, Month).
            app.MapPost("/muhurta/SarvarthSiddhiYog", async (HttpRequest req) =>
                JsonConvert.SerializeObject(Chart.Of(Chart.Record(await Routes.Body(req))).MuhurtaDays(w => Chart.SarvarthSiddhi[w])));
            app.MapPost("/muhurta/AmratSiddhiYog", async (HttpRequest req) =>
                JsonConvert.SerializeObject(Chart.Of(Chart.Record(await Routes.Body(req))).MuhurtaDays(w => new[] { Chart.AmritSiddhi[w] })));
            app.MapPost("/muhurta/HinduParv", async (HttpRequest req) =>
                JsonConvert.SerializeObject(Chart.Of(Chart.Record(await Routes.Body(req))).ParvDays()));
        }

        /// <summary>The panchang of a moment: at the moment itself ("At_Birth") and at that day's sunrise.</summary>
        static Dictionary<string, string> Panchang(Chart c)
        {
            var r = c.AtLocal(c.Sunrise);
            string t(DateTime d) => d.ToString("dd-MM-yyyy HH:mm");
            return new Dictionary<string, string>
            {
                ["Vikram_Samvat"] = r.VikramSamvat.ToString(),
                ["Saka_Samvat"] = r.SakaSamvat.ToString(),
                ["Month"] = Chart.LunarMonths[r.LunarMonth - 1],
                ["Paksha"] = r.Paksha,
                ["Sun_At_Sunrise"] = Chart.Signs[r.Sign(1)],
                ["Moon_At_Sunrise"] = Chart.Signs[r.Sign(2)],
                ["Sun_At_Birth"] = Chart.Signs[c.Sign(1)],
                ["Moon_At_Birth"] = Chart.Signs[c.Sign(2)],
                ["Tithi_At_Sunrise"] = r.TithiName,
                ["Titi_Endign_Time"] = t(r.TithiEnd),
                ["Tithi_At_Birth"] = c.TithiName,
                ["Nak_At_Sunrise"] = Chart.Naks[r.Nak(2)],
                ["Nak_Ending_Time"] = t(r.NakEnd),
                ["Nak_At_Birth"] = Chart.Naks[c.Nak(2)],
                ["Yoga_At_Sunrise"] = Chart.Yogas[r.Yoga],
                ["Yoga_Ending_Time"] = t(r.YogaEnd),
                ["Yoga_At_Birth"] = Chart.Yogas[c.Yoga],
                ["Karan_At_Sunrise"] = r.KaranaName,
                ["Karan_Ending_Time"] = t(r.KaranaEnd),
                ["Karan_At_Birth"] = c.KaranaName,
                ["Sunrise_Time"] = r.Local.ToString("HH:mm"),
                ["Sunset_Time"] = c.Sunset.ToString("HH:mm"),
                ["Weekday"] = Chart.Weekdays[c.Weekday],
            };
        }
    }
}
