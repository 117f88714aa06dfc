// Stand-in for the remote chart service: the chart data of a birth record (Horo/getbasicval), by the
// chart rule in Chart.cs.
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Newtonsoft.Json;

namespace ApiServer
{
    static class RoutesChartData
    {
        public static void Map(WebApplication app, ApiServerHost host)
        {
            // body: the torsatro JSON; reply: a JSON object of strings (ppraw, ppF2, varga,
            // lagnachartdetailed, navamsachart, Tithi, TithiName)
            app.MapPost("/Horo/getbasicval", async (HttpRequest req) =>
                JsonConvert.SerializeObject(Chart.Of(Chart.Record(await Routes.Body(req))).BasicValues()));
        }
    }
}
