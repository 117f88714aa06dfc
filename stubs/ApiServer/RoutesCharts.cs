// Stand-in for the app's remote services: the routes of chart pages: kundli, planet tables, aspects, SBC, avakhada, ghat, transit (issue: charts).
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace ApiServer
{
    static class RoutesCharts
    {
        public static void Map(WebApplication app, ApiServerHost host)
        {
        }
    }
}
