// Stand-in for the app's remote services: the routes of numerology, names, predictions, Lal Kitab (issue: numerology/predictions).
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
        }
    }
}
