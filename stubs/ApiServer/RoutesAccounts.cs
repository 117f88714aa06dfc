// Stand-in for the app's remote services: the routes of accounts, passwords, plans, orders, subscription requests, updates.
using System.Globalization;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace ApiServer
{
    public sealed partial class ApiServerHost
    {
        /// <summary>The version the store page shows (a test's in-process call may publish a newer one).</summary>
        public string StoreVersion { get => Routes.StoreVersion; set => Routes.StoreVersion = value; }
    }

    static class RoutesAccounts
    {
        public static void Map(WebApplication app, ApiServerHost host)
        {
            var accounts = host.Accounts;

            // ForgetPassword: {Email}; "true" when the account exists.
            app.MapPost("/loginregister/chkuser", async (HttpRequest req) =>
                accounts.Find((string)JObject.Parse(await Routes.Body(req))["Email"]) != null ? "true" : "false");

            // SetNewPassword ({Email, Password}) and userProfile (the whole user, new Password).
            app.MapPost("/loginregister/changepass", async (HttpRequest req) =>
            {
                var u = JObject.Parse(await Routes.Body(req));
                var a = accounts.Find((string)u["Email"]);
                if (a == null) return "User Not Found";
                if (string.IsNullOrEmpty((string)u["Password"])) return "Password Required";
                a.Password = (string)u["Password"];
                return "Successfull";
            });

            // planExpired: an Orders JSON; the request is kept as an unpaid order. Reply [status, orderId].
            app.MapPost("/AppSubscription/subscriptionRequest", async (HttpRequest req) =>
            {
                var o = JObject.Parse(await Routes.Body(req));
                var plan = Accounts.Plans.FirstOrDefault(p => p.Plan_Id == (string)o["Plan_id"]);
                var a = accounts.ById((string)o["Userid"]) ?? accounts.Find((string)o["Email"] ?? (string)o["email"]);
                if (plan == null) return JsonConvert.SerializeObject(new[] { "Failed", "Plan not found" });
                if (a == null) return JsonConvert.SerializeObject(new[] { "Failed", "User not found" });
                var order = accounts.NewOrder(a, plan, false);
                order.Name = (string)o["Name"] ?? a.Name;
                order.Phone = (string)o["Phone"] ?? a.Phone;
                lock (a.Orders) a.Orders.Add(order);
                return JsonConvert.SerializeObject(new[] { "Success", order.request_id });
            });

            // SubscribePremiumPage: {Token, Userid, email}; AllOrders and AllPlans as JSON strings.
            app.MapPost("/subscription/getSubscriptionDetails", async (HttpRequest req) =>
            {
                var u = JObject.Parse(await Routes.Body(req));
                var a = accounts.ByToken((string)u["Token"]);
                List<Order> orders;
                if (a == null || a.Userid != (string)u["Userid"]) orders = new List<Order>();
                else lock (a.Orders) orders = a.Orders.ToList();
                var plans = Accounts.Plans.Select(p => new
                {
                    p.Plan_Id, p.Plan_Name, p.Duration, p.Price, Status = true, Discount = 0, p.Description, Img = "",
                });
                return JsonConvert.SerializeObject(new Dictionary<string, string>
                {
                    ["AllOrders"] = JsonConvert.SerializeObject(orders),
                    ["AllPlans"] = JsonConvert.SerializeObject(plans),
                });
            });

            // pgUpdate: the war-time tables changed since dt (the rules of WarTime), in the shape
            // HomePage's loadWt reads: each key holds a JSON string.
            app.MapPost("/wt/getWTDB", (HttpRequest req) =>
            {
                DateTime.TryParse(req.Query["dt"], CultureInfo.InvariantCulture, DateTimeStyles.None, out var since);
                var rules = new[]
                {
                    new { Country = "INDIA", From = new DateTime(1942, 9, 1), To = new DateTime(1945, 10, 15), Minutes = 60, Changed = new DateTime(1945, 10, 15) },
                    new { Country = "U.K.", From = new DateTime(1996, 1, 1), To = DateTime.MaxValue, Minutes = 60, Changed = new DateTime(1996, 1, 1) },
                    new { Country = "USA", From = new DateTime(2007, 1, 1), To = DateTime.MaxValue, Minutes = 60, Changed = new DateTime(2007, 1, 1) },
                }.Where(r => r.Changed >= since).ToList();
                return JsonConvert.SerializeObject(new Dictionary<string, string>
                {
                    ["CountryDetails"] = JsonConvert.SerializeObject(rules.Select(r => new { r.Country })),
                    ["CountryCorr"] = JsonConvert.SerializeObject(rules.Select(r => new { r.Country, r.From, r.To, r.Minutes })),
                    ["PlaceCorr"] = "[]",
                    ["ZoneCorr"] = "[]",
                    ["decKey"] = "",
                });
            });
        }
    }
}
