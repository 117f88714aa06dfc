// Stand-in for the app's remote services: the routes of birth records, groups, sync, war time, places.
// Records and groups are kept per user in memory for the server's lifetime (BirthStore).
using System.Globalization;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace ApiServer
{
    public sealed partial class ApiServerHost
    {
        public BirthStore Birth { get; } = new BirthStore();
    }

    /// <summary>Birth records (the app's torsatro JSON, kept as sent) and groups, per user.</summary>
    public sealed class BirthStore
    {
        public sealed class Group { public string catid, catname, userid; }
        public sealed class User
        {
            public readonly List<Group> Groups = new List<Group>();
            public readonly List<JObject> Records = new List<JObject>();
            /// <summary>The accounts linked to this one (the app's linkedAccounts JSON, with userid and the day linked).</summary>
            public readonly List<JObject> Linked = new List<JObject>();
        }
        readonly Dictionary<string, User> users = new Dictionary<string, User>();
        int next;
        public readonly object Lock = new object();

        /// <summary>A user's store; a new user starts with one group, as the app needs at least one.</summary>
        public User Of(string userid)
        {
            if (!users.TryGetValue(userid, out var u))
            {
                users[userid] = u = new User();
                u.Groups.Add(new Group { catid = NewId("G"), catname = "General", userid = userid });
            }
            return u;
        }

        public string NewId(string prefix) => prefix + DateTime.Now.ToString("yyyyMMddHHmmss") + Interlocked.Increment(ref next);

        /// <summary>Adds or replaces a record (a record with no id gets one); returns its id.</summary>
        public string Put(string userid, JObject rec)
        {
            var u = Of(userid);
            var id = (string)rec["torsatroId"];
            if (string.IsNullOrEmpty(id)) rec["torsatroId"] = id = NewId("BD");
            rec["Userid"] = userid;
            rec["Token"] = null;
            rec["lastUpdatedt"] = DateTime.Now;
            u.Records.RemoveAll(r => (string)r["torsatroId"] == id);
            u.Records.Add(rec);
            return id;
        }

        public JObject Find(string id) => users.Values.SelectMany(u => u.Records).FirstOrDefault(r => (string)r["torsatroId"] == id);
    }

    static class RoutesBirth
    {
        /// <summary>The account a request speaks for: its user id with that account's current token.</summary>
        static Account Auth(ApiServerHost host, string userid, string token)
        {
            var a = host.Accounts.ById(userid);
            return a != null && a.Token != null && a.Token == token ? a : null;
        }

        static string Error(string message) => JsonConvert.SerializeObject(new { Message = message });

        static string Groups(BirthStore.User u) => JsonConvert.SerializeObject(u.Groups);

        public static void Map(WebApplication app, ApiServerHost host)
        {
            var store = host.Birth;

            // A record saved from PopupBD, bdnew or the quick chart's notes: the torsatro JSON.
            // Replies the record's id (plain text; the app takes any reply not starting "{" as saved).
            app.MapPost("/bd/saveupdate", async (HttpRequest req) =>
            {
                var rec = JObject.Parse(await Routes.Body(req));
                if (Auth(host, (string)rec["Userid"], (string)rec["Token"]) == null) return Error("Unauthorised");
                lock (store.Lock) return store.Put((string)rec["Userid"], rec);
            });

            // A changed record (bdnew) or a deleted one (status 2, openTorsatro): kept with its status.
            app.MapPost("/bd/editStatus", async (HttpRequest req) =>
            {
                var rec = JObject.Parse(await Routes.Body(req));
                var userid = (string)rec["Userid"];
                if (Auth(host, userid, (string)rec["Token"]) == null) return Error("Unauthorised");
                lock (store.Lock)
                {
                    var id = (string)rec["torsatroId"];
                    if ((int?)rec["status"] == 2 && !store.Of(userid).Records.Any(r => (string)r["torsatroId"] == id))
                        return Error("Torsatro not found");
                    store.Put(userid, rec);
                    return (int?)rec["status"] == 2 ? "Deleted Successfully" : "Updated Successfully";
                }
            });

            // Groups: the body is the user's {Userid, Token}. addcat replies the user's whole group list.
            app.MapPost("/bd/addcat", async (HttpRequest req) =>
            {
                var u = JObject.Parse(await Routes.Body(req));
                var userid = (string)u["Userid"];
                if (Auth(host, userid, (string)u["Token"]) == null) return Error("Unauthorised");
                string name = req.Query["newcat"];
                lock (store.Lock)
                {
                    var s = store.Of(userid);
                    if (string.IsNullOrWhiteSpace(name)) return Error("Group name required");
                    if (s.Groups.Any(g => string.Equals(g.catname, name, StringComparison.OrdinalIgnoreCase)))
                        return Error("Group already exists");
                    s.Groups.Add(new BirthStore.Group { catid = store.NewId("G"), catname = name, userid = userid });
                    return Groups(s);
                }
            });

            app.MapPost("/bd/editcat", async (HttpRequest req) =>
            {
                var u = JObject.Parse(await Routes.Body(req));
                var userid = (string)u["Userid"];
                if (Auth(host, userid, (string)u["Token"]) == null) return Error("Unauthorised");
                string name = req.Query["newcatname"], old = req.Query["oldcat"];
                lock (store.Lock)
                {
                    var s = store.Of(userid);
                    var g = s.Groups.FirstOrDefault(x => x.catname == old);
                    if (g == null) return Error("Group not found");
                    if (string.IsNullOrWhiteSpace(name) || s.Groups.Any(x => x != g && string.Equals(x.catname, name, StringComparison.OrdinalIgnoreCase)))
                        return Error("Group name not available");
                    g.catname = name;
                    return "Group Renamed Successfully";
                }
            });

            // Deleting a group deletes its records: they go out to other devices with status 3
            // (removed there without asking).
            app.MapPost("/bd/delgroup", async (HttpRequest req) =>
            {
                var u = JObject.Parse(await Routes.Body(req));
                var userid = (string)u["Userid"];
                if (Auth(host, userid, (string)u["Token"]) == null) return Error("Unauthorised");
                string name = req.Query["catname"];
                lock (store.Lock)
                {
                    var s = store.Of(userid);
                    var g = s.Groups.FirstOrDefault(x => x.catname == name);
                    if (g == null) return Error("Group not found");
                    if (s.Groups.Count <= 1) return Error("Atleast one Group should be available");
                    s.Groups.Remove(g);
                    foreach (var r in s.Records.Where(r => (string)r["catid"] == g.catid))
                    {
                        r["status"] = 3;
                        r["lastUpdatedt"] = DateTime.Now;
                    }
                    return "Group Deleted Successfully";
                }
            });

            // Link Account (pgSetting): body JSON string[2] = [the account to link, as the app's
            // linkedAccounts JSON, JSON user details]. The account is found by its e-mail and its
            // current token (from its last login); the link is kept for the user. Replies the linked
            // account's user id.
            app.MapPost("/bd/linkAccount", async (HttpRequest req) =>
            {
                var parts = JsonConvert.DeserializeObject<string[]>(await Routes.Body(req));
                var link = JObject.Parse(parts[0]);
                var user = JObject.Parse(parts[1]);
                var a = Auth(host, (string)user["Userid"], (string)user["Token"]);
                if (a == null) return Error("Unauthorised");
                var other = host.Accounts.Find((string)link["email"]);
                if (other == null || other == a || other.Token == null || other.Token != (string)link["Token"])
                    return Error("No account with this Email Id and Token");
                link["userid"] = other.Userid;
                link["linkDate"] = DateTime.Now;
                lock (store.Lock)
                {
                    var links = store.Of(a.Userid).Linked;
                    links.RemoveAll(l => (string)l["userid"] == other.Userid);
                    links.Add(link);
                }
                return other.Userid;
            });

            // Sync: body JSON string[2] = [JSON records changed on the device, JSON user details].
            // The device's records are kept (status 2: deleted); the reply is JSON string[2] =
            // ["1", JSON {Groups, linkedAccount, AllTorsatro}] with AllTorsatro the user's records
            // changed since the device's last sync (all live records on a first load), less those
            // the device just sent. The linked accounts' groups and records come beside the user's
            // own (all live records of an account linked since the last sync).
            app.MapPost("/bd/synclocalData", async (HttpRequest req) =>
            {
                var parts = JsonConvert.DeserializeObject<string[]>(await Routes.Body(req));
                var user = JObject.Parse(parts[1]);
                var userid = (string)user["Userid"];
                if (Auth(host, userid, (string)user["Token"]) == null) return Error("Unauthorised");
                var since = (DateTime?)user["lastSyncedDate"] ?? DateTime.MinValue;
                lock (store.Lock)
                {
                    var s = store.Of(userid);
                    var sent = new HashSet<string>();
                    foreach (JObject rec in JArray.Parse(parts[0]))
                        sent.Add(store.Put(userid, rec));
                    bool Changed(JObject r, DateTime from) => from == DateTime.MinValue ? (int)r["status"] < 2 : (DateTime)r["lastUpdatedt"] >= from;
                    var changed = s.Records.Where(r => !sent.Contains((string)r["torsatroId"]) && Changed(r, since)).ToList();
                    var groups = s.Groups.ToList();
                    foreach (var l in s.Linked)
                    {
                        var o = store.Of((string)l["userid"]);
                        groups.AddRange(o.Groups);
                        changed.AddRange(o.Records.Where(r => Changed(r, (DateTime)l["linkDate"] >= since ? DateTime.MinValue : since)));
                    }
                    var all = new Dictionary<string, string>
                    {
                        ["Groups"] = JsonConvert.SerializeObject(groups),
                        ["linkedAccount"] = JsonConvert.SerializeObject(s.Linked),
                        ["AllTorsatro"] = JsonConvert.SerializeObject(changed),
                    };
                    return JsonConvert.SerializeObject(new[] { "1", JsonConvert.SerializeObject(all) });
                }
            });

            // The server list (bdList, clsGen): body {Userid, Token} or {Userid, apisecretkey,
            // clientid}; replies the user's live records as a JSON array.
            app.MapPost("/bd/getall", async (HttpRequest req) =>
            {
                var u = JObject.Parse(await Routes.Body(req));
                var userid = (string)u["Userid"];
                bool client = !string.IsNullOrEmpty((string)u["clientid"]) && !string.IsNullOrEmpty((string)u["apisecretkey"]);
                if (host.Accounts.ById(userid) == null || (!client && Auth(host, userid, (string)u["Token"]) == null))
                    return Error("Unauthorised");
                lock (store.Lock)
                    return JsonConvert.SerializeObject(store.Of(userid).Records.Where(r => (int)r["status"] < 2));
            });

            // Records a message carries (popupViewMessage): body {userid, bidLst}; replies the live
            // records with those ids, whoever saved them.
            app.MapPost("/bd/torsatrobyIDS", async (HttpRequest req) =>
            {
                var u = JObject.Parse(await Routes.Body(req));
                if (host.Accounts.ById((string)u["userid"]) == null) return Error("Unauthorised");
                var ids = u["bidLst"]?.ToObject<List<string>>() ?? new List<string>();
                lock (store.Lock)
                    return JsonConvert.SerializeObject(ids.Select(store.Find).Where(r => r != null && (int)r["status"] < 2));
            });

            // War/summer time at a place and moment: {War_Hour, War_Minute, war_Sign} from WarTime.
            app.MapPost("/wt/chkwt", (HttpRequest req) =>
            {
                var q = req.Query;
                int I(string k) => int.TryParse(q[k], out var v) ? v : 0;
                DateTime t;
                try { t = new DateTime(I("yy"), I("mm"), I("dd"), I("hh"), I("min"), I("ss")); }
                catch (Exception) { return Error("Invalid Date"); }
                int minutes = WarTime.Correction(q["Countryname"], t);
                return JsonConvert.SerializeObject(new Dictionary<string, string>
                {
                    ["War_Hour"] = (Math.Abs(minutes) / 60).ToString(),
                    ["War_Minute"] = (Math.Abs(minutes) % 60).ToString(),
                    ["war_Sign"] = minutes < 0 ? "-" : "+",
                });
            });

            // The atlas (bdnew's SetDefaultPlace): form "country=India" + credentials; replies the
            // places of that country as the app's placeList JSON ("[]" for a country it lacks).
            app.MapPost("/atlas/getall", async (HttpRequest req) =>
            {
                string country = req.HasFormContentType ? (string)(await req.ReadFormAsync())["country"] : (string)req.Query["country"];
                return JsonConvert.SerializeObject(Atlas.Where(p => string.Equals(p.country, country, StringComparison.OrdinalIgnoreCase)));
            });
        }

        sealed class Place { public string id, placename, cityname, statename, country, latitude, longitude, latsign, longsign, Timezone, zone, zonesign; }

        /// <summary>The atlas: a few capitals, in the app's placeList shape (degrees.minutes).</summary>
        static readonly Place[] Atlas =
        {
            new Place { id = "1", placename = "New Delhi", cityname = "New Delhi", statename = "Delhi", country = "India", latitude = "28.36", longitude = "77.12", latsign = "N", longsign = "E", Timezone = "5.30", zone = "82.30", zonesign = "E" },
            new Place { id = "2", placename = "Mumbai", cityname = "Mumbai", statename = "Maharashtra", country = "India", latitude = "18.58", longitude = "72.50", latsign = "N", longsign = "E", Timezone = "5.30", zone = "82.30", zonesign = "E" },
            new Place { id = "3", placename = "Kolkata", cityname = "Kolkata", statename = "West Bengal", country = "India", latitude = "22.34", longitude = "88.22", latsign = "N", longsign = "E", Timezone = "5.30", zone = "82.30", zonesign = "E" },
            new Place { id = "4", placename = "London", cityname = "London", statename = "England", country = "U.K.", latitude = "51.30", longitude = "0.07", latsign = "N", longsign = "W", Timezone = "0.0", zone = "0.00", zonesign = "E" },
        };
    }

    /// <summary>
    /// War and summer time corrections (minutes to add to the zone time) from standard tables:
    /// British India's war time (1 Sep 1942 - 15 Oct 1945, +1h), the EU/UK summer time rule
    /// since 1996 (last Sunday of March - last Sunday of October, +1h) and the US rule since 2007
    /// (second Sunday of March - first Sunday of November, +1h).
    /// </summary>
    public static class WarTime
    {
        static readonly string[] BritishIndia = { "INDIA", "PAKISTAN", "BANGLADESH", "BURMA", "MYANMAR", "SRI LANKA" };
        static readonly string[] Europe = { "U.K.", "IRELAND", "FRANCE", "GERMANY", "ITALY", "SPAIN", "NETHERLANDS", "BELGIUM",
            "AUSTRIA", "SWITZERLAND", "DENMARK", "SWEDEN", "NORWAY", "FINLAND", "POLAND", "PORTUGAL", "GREECE" };

        public static int Correction(string country, DateTime t)
        {
            country = (country ?? "").Trim().ToUpperInvariant();
            if (BritishIndia.Contains(country))
                return t >= new DateTime(1942, 9, 1) && t < new DateTime(1945, 10, 15) ? 60 : 0;
            if (Europe.Contains(country) && t.Year >= 1996)
                return t >= LastSunday(t.Year, 3).AddHours(1) && t < LastSunday(t.Year, 10).AddHours(1) ? 60 : 0;
            if (country == "USA" && t.Year >= 2007)
                return t >= NthSunday(t.Year, 3, 2).AddHours(2) && t < NthSunday(t.Year, 11, 1).AddHours(2) ? 60 : 0;
            return 0;
        }

        static DateTime LastSunday(int year, int month)
        {
            var d = new DateTime(year, month, DateTime.DaysInMonth(year, month));
            return d.AddDays(-(int)d.DayOfWeek);
        }

        static DateTime NthSunday(int year, int month, int n)
        {
            var d = new DateTime(year, month, 1);
            return d.AddDays(((7 - (int)d.DayOfWeek) % 7) + 7 * (n - 1));
        }
    }
}
