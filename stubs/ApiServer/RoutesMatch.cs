// Stand-in for the app's remote services: the routes of match making (issue: match).
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace ApiServer
{
    static class RoutesMatch
    {
        public static void Map(WebApplication app, ApiServerHost host)
        {
        }
    }
}
