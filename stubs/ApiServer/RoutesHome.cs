// Stand-in for the app's remote services: the routes of home and start-up data, language table.
using System.Collections.Concurrent;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace ApiServer
{
    public sealed partial class ApiServerHost
    {
        /// <summary>Path and query of every request the server received, in order.</summary>
        public ConcurrentQueue<string> Requests { get; } = new ConcurrentQueue<string>();
    }

    static class RoutesHome
    {
        /// <summary>
        /// The language table (the app's Language rows): the English text and its translations. A
        /// text missing here, or a language missing in a row, stays in English in the app.
        /// </summary>
        static readonly string[][] table =
        {
            //          English            Hindi              French
            new[] { "Home",             "मुखपृष्ठ",          "Accueil" },
            new[] { "Horoscope",        "कुंडली",            "Horoscope" },
            new[] { "Numerology",       "अंक ज्योतिष",       "Numérologie" },
            new[] { "Match Making",     "कुंडली मिलान",      "Compatibilité" },
            new[] { "Settings",         "सेटिंग्स",           "Paramètres" },
            new[] { "Menu",             "मेनू",               "Menu" },
            new[] { "Login",            "लॉग इन",            "Connexion" },
            new[] { "Logout",           "लॉग आउट",           "Déconnexion" },
            new[] { "Register",         "पंजीकरण",           "S'inscrire" },
            new[] { "Share",            "साझा करें",          "Partager" },
            new[] { "Alert Settings",   "अलर्ट सेटिंग्स",      "Alertes" },
            new[] { "Astro Bio Data",   "ज्योतिष बायोडाटा",   "Biodonnées astrales" },
            new[] { "Happy Birthday",   "जन्मदिन मुबारक",     "Joyeux anniversaire" },
            new[] { "Save",             "सहेजें",             "Enregistrer" },
            new[] { "Tithi",            "तिथि",               "Tithi" },
            new[] { "Purnima",          "पूर्णिमा",            "Pleine lune" },
            new[] { "Amavasya",         "अमावस्या",           "Nouvelle lune" },
        };

        public static void Map(WebApplication app, ApiServerHost host)
        {
            app.Use(async (ctx, next) =>
            {
                host.Requests.Enqueue(ctx.Request.Path + ctx.Request.QueryString);
                await next();
            });

            // HomePage.DownloadFirstRunData: a JSON object of strings, "Language" (the language
            // table as a JSON list of rows) and "Wartime" (a JSON object of the war-time tables, each
            // a JSON list string, and decKey). The war-time tables are empty: the app asks the
            // war-time route (wt/chkwt) for each correction instead.
            app.MapPost("/gen/getFirstRunData", () =>
            {
                var rows = table.Select(r => new Dictionary<string, string> { ["English"] = r[0], ["Hindi"] = r[1], ["French"] = r[2] });
                var wartime = new Dictionary<string, string> { ["CountryDetails"] = "[]", ["CountryCorr"] = "[]", ["PlaceCorr"] = "[]", ["ZoneCorr"] = "[]", ["decKey"] = "" };
                return JsonConvert.SerializeObject(new Dictionary<string, string>
                {
                    ["Language"] = JsonConvert.SerializeObject(rows),
                    ["Wartime"] = JsonConvert.SerializeObject(wartime)
                });
            });
        }
    }
}
