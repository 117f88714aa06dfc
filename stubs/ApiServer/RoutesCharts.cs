// Stand-in for the app's remote services: the routes of chart pages: kundli, planet tables, aspects, SBC, avakhada, ghat, transit.
// Every value comes from the chart rule (Chart.cs, Chart.Charts.cs) of the posted birth record.
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace ApiServer
{
    static class RoutesCharts
    {
        static string J(object o) => JsonConvert.SerializeObject(o);

        public static void Map(WebApplication app, ApiServerHost host)
        {
            async Task<JObject> record(HttpRequest req) => Chart.Record(await Routes.Body(req));

            // ppres1/ppres2: JSON array, one object a body (Asc first) with names: Planet, Rashi, Degree,
            // SignLord, Nakshatra, Pad, NakshatraLord, SubLord, SubSubLord.
            app.MapPost("/horo/getPP", async (HttpRequest req) => J(Chart.Of(await record(req)).NamedRows()));

            // PopupShare/HomePage: the lagna chart rows (horo/getchart), the raw longitudes in pp layout (Horo/plntseq).
            app.MapPost("/horo/getchart", async (HttpRequest req) => J(Chart.Of(await record(req)).LagnaRows()));
            app.MapPost("/Horo/plntseq", async (HttpRequest req) => J(Chart.Of(await record(req)).PP));

            // viewSBC: object of JSON strings: rawBirth/rawbirth2 (pp, cusps), rawTransit/rawTranist2, ppbirth,
            // lagnabirth, ppTransit, lagnaTransit (rows).
            app.MapPost("/Horo/getSBC", async (HttpRequest req) =>
            {
                var bd = await record(req);
                Chart b = Chart.Of(bd), t = Chart.TransitOf(bd);
                return J(new Dictionary<string, string>
                {
                    ["rawBirth"] = J(b.PP), ["rawbirth2"] = J(b.Cusps), ["rawTransit"] = J(t.PP), ["rawTranist2"] = J(t.Cusps),
                    ["ppbirth"] = J(b.LagnaRows()), ["lagnabirth"] = J(b.LagnaRows()), ["ppTransit"] = J(t.LagnaRows()), ["lagnaTransit"] = J(t.LagnaRows()),
                });
            });

            // pgGrahPhal: "1-Grahphal".."11-Grahphal", "1-Upaay".."11-Upaay", each a JSON string array.
            app.MapPost("/Common/getGrahPhal", async (HttpRequest req) => J(Chart.Of(await record(req)).GrahPhal()));

            // pgAvkahda, pgNamakshar: object of the avakhada values (Varna .. Janam_Nak_Lord).
            app.MapPost("/AvakhdaChakra/getAvakhda", async (HttpRequest req) => J(Chart.Of(await record(req)).Avakhada()));
            // pgAvkahda, PopupShare: object of the ghat chakra values of the birth Moon sign.
            app.MapPost("/GhatChakra/getGhat", async (HttpRequest req) => J(Chart.Of(await record(req)).Ghat()));

            // pgGhatChakra (body CvRequest): the panchang of the moment and the planets' longitudes.
            app.MapPost("/GhatChakra/getGhatPanchang", async (HttpRequest req) => J(Chart.OfGhatRequest(JObject.Parse(await Routes.Body(req))).GhatPanchang()));
            app.MapPost("/GhatChakra/getGhatPlanets", async (HttpRequest req) => J(Chart.OfGhatRequest(JObject.Parse(await Routes.Body(req))).GhatPlanets()));

            // pgRetroGration: JSON list {planet, text}, or the text "No Retrogade Planets Found".
            app.MapPost("/Transit/getRetPred", async (HttpRequest req) =>
            {
                var list = Chart.Of(await record(req)).RetroPredictions();
                return list.Count == 0 ? "No Retrogade Planets Found" : J(list);
            });

            // pgPredictingTransit(Detailed): JSON list {planet, text}; detailed=1 adds the longer texts.
            app.MapPost("/Transit/getTransitPred", async (HttpRequest req) =>
            {
                var bd = await record(req);
                return J(Chart.TransitPredictions(Chart.Of(bd), Chart.TransitOf(bd), req.Query["detailed"] == "1"));
            });

            // TransitPage: TransitLagnaChart (transit rows), lagnachartdetailed (birth rows), TransitPlanetPostitions (transit pp).
            app.MapPost("/Horo/getTransitPage", async (HttpRequest req) =>
            {
                var bd = await record(req);
                Chart b = Chart.Of(bd), t = Chart.TransitOf(bd);
                return J(new Dictionary<string, string>
                {
                    ["TransitLagnaChart"] = J(t.LagnaRows()), ["lagnachartdetailed"] = J(b.LagnaRows()), ["TransitPlanetPostitions"] = J(t.PP),
                });
            });

            // TransitAspects: JSON list of clsTransitAspects {transitPlanet, natalPlanet, aspect, fromDate, toDate, text}.
            app.MapPost("/Transit/aspectTransit", async (HttpRequest req) =>
            {
                var bd = await record(req);
                return J(Chart.TransitAspects(Chart.Of(bd), Chart.TransitOf(bd)));
            });
        }
    }
}
