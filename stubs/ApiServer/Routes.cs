// Stand-in for the app's remote services: the routes, matched by path (hosts in the app are
// placeholders), each answering in the shape the app's code parses.
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace ApiServer
{
    static class Routes
    {
        /// <summary>The version the store page shows (the app compares it with its own).</summary>
        public static string StoreVersion = "1.0";

        public static void Map(WebApplication app, ApiServerHost host)
        {
            var accounts = host.Accounts;
            RoutesChartData.Map(app, host);
            RoutesAccounts.Map(app, host);
            RoutesBirth.Map(app, host);
            RoutesCharts.Map(app, host);
            RoutesDasha.Map(app, host);
            RoutesMatch.Map(app, host);
            RoutesNumerology.Map(app, host);
            RoutesMessaging.Map(app, host);
            RoutesHome.Map(app, host);

            // The trial (licence) check always refuses: the app then asks for a login; a blocked
            // device is refused as blocked.
            app.MapPost("/loginregister/TrialMode", async (HttpRequest req) =>
                accounts.IsBlocked((string)JObject.Parse(await Body(req))["device_id"]) ? "Device Blocked" : "Login Mandatory");

            app.MapPost("/loginregister/SaveException", async (HttpRequest req) =>
            {
                accounts.Exceptions.Enqueue(await Body(req));
                return "Saved";
            });

            // The store page: clsApi.GetAndroidStoreAppVersion reads the text beside "Current Version".
            app.MapGet("/store/apps/details", () => Results.Content(
                "<html><body><div><div>Current Version</div><span><div><span>" + StoreVersion +
                "</span></div></span></div></body></html>", "text/html"));

            // Accounts: registeruser posts a form.
            app.MapPost("/loginregister/register", async (HttpRequest req) =>
            {
                var f = await req.ReadFormAsync();
                if (string.IsNullOrEmpty(f["Email"]) || string.IsNullOrEmpty(f["Password"]))
                    return "Error: Email and Password Required";
                return accounts.Register(f["Name"], f["Email"], f["Phone"], f["Password"]) == null
                    ? "User Already Exists" : "Success";
            });

            app.MapPost("/loginregister/loginapp", async (HttpRequest req) =>
            {
                var u = JObject.Parse(await Body(req));
                // A blocked device is answered in the device-trial form the app checks it in.
                if (accounts.IsBlocked((string)u["device_id"]))
                    return Reply("Success", JsonConvert.SerializeObject(new[] { "Device Trial Active", "Device Blocked" }));
                var a = accounts.Find((string)u["Email"]);
                if (a == null || a.Password != (string)u["Password"])
                    return Reply("Error", "Unauthorised: wrong email or password");
                if (!a.Paid)
                    return Reply("Error", "Subscription not found");
                lock (a.Orders)
                    if (!a.Orders.Any(o => o.Payment_Status && DateTime.Now < o.End_Date))
                        return Reply("Error", "Subscription is expired");   // the paid plan has ended
                a.Token = Guid.NewGuid().ToString("N");
                return Reply("Success", JsonConvert.SerializeObject(new[] { a.Token, a.Userid, "[]" }));
            });

            app.MapPost("/loginregister/getUserByToken", async (HttpRequest req) =>
            {
                var a = accounts.ByToken((string)JObject.Parse(await Body(req))["token"]);
                return a == null ? "{}" : JsonConvert.SerializeObject(new Dictionary<string, string>
                    { ["userid"] = a.Userid, ["name"] = a.Name, ["email"] = a.Email, ["phone"] = a.Phone });
            });

            // Billing: a user's subscriptions; unpaid accounts have none.
            app.MapPost("/AppSubscription/usersOrdersubs", async (HttpRequest req) =>
            {
                var a = accounts.ById((string)JObject.Parse(await Body(req))["Userid"]);
                if (a == null || !a.Paid) return "[]";
                lock (a.Orders)
                    return JsonConvert.SerializeObject(a.Orders.Where(o => o.Payment_Status).Select(o =>
                    {
                        var p = Accounts.Plans.First(x => x.Plan_Id == o.Plan_id);
                        return new
                        {
                            Userid = a.Userid, Subid = "S" + o.id, Pid = p.Plan_Id, Orderid = o.request_id,
                            StartDate = o.Start_Date, EndDate = o.End_Date, Status = DateTime.Now < o.End_Date ? 1 : 0,
                            AppPlan = new { Planid = p.Plan_Id, PlanName = p.Plan_Name, Duration = (o.End_Date - o.Start_Date).Days, Price = p.Price },
                        };
                    }).ToList());
            });
        }

        internal static string Reply(string response, string result) =>
            JsonConvert.SerializeObject(new { Response = response, Result = result });

        internal static async Task<string> Body(HttpRequest req)
        {
            using var r = new StreamReader(req.Body);
            return await r.ReadToEndAsync();
        }
    }
}
