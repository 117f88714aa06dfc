// Stand-in for the remote account service: accounts kept in memory for the server's lifetime.
using System.Collections.Concurrent;

namespace ApiServer
{
    public sealed class Account
    {
        public string Userid, Name, Email, Phone, Password, Token;
        public bool Paid;
        public DateTime PaidOn;
        public List<string> Exceptions = new List<string>();
        /// <summary>Plan requests (subscriptionRequest) and the paid order; kept for the orders page.</summary>
        public List<Order> Orders = new List<Order>();
    }

    /// <summary>A plan of the subscription service: Duration in months, Price in rupees.</summary>
    public sealed record Plan(string Plan_Id, string Plan_Name, int Duration, double Price, string Description);

    /// <summary>An order: a plan request, paid only by the billing service (here: MarkPaid).</summary>
    public sealed class Order
    {
        public int id;
        public string request_id, Plan_id, Plan_Name, Userid, Name, Email, Phone;
        public int Duration;
        public double Amount;
        public bool Payment_Status;
        public DateTime requesttime, Start_Date, End_Date;
    }

    public sealed class Accounts
    {
        readonly ConcurrentDictionary<string, Account> byEmail = new ConcurrentDictionary<string, Account>(StringComparer.OrdinalIgnoreCase);
        public readonly ConcurrentQueue<string> Exceptions = new ConcurrentQueue<string>();
        int next, nextOrder;
        readonly ConcurrentDictionary<string, bool> blockedDevices = new ConcurrentDictionary<string, bool>();

        /// <summary>The service's plans.</summary>
        public static readonly Plan[] Plans =
        {
            new Plan("P1", "Monthly", 1, 199, "All charts and predictions for one month"),
            new Plan("P3", "Quarterly", 3, 499, "All charts and predictions for three months"),
            new Plan("P12", "Yearly", 12, 1499, "All charts and predictions for one year"),
        };

        public Account Find(string email) => email != null && byEmail.TryGetValue(email, out var a) ? a : null;
        public Account ByToken(string token) => byEmail.Values.FirstOrDefault(a => a.Token == token);
        public Account ById(string id) => byEmail.Values.FirstOrDefault(a => a.Userid == id);
        public IEnumerable<Account> All => byEmail.Values;

        /// <summary>Registers an account; null when the email is taken.</summary>
        public Account Register(string name, string email, string phone, string password)
        {
            var a = new Account { Userid = "U" + Interlocked.Increment(ref next), Name = name, Email = email, Phone = phone, Password = password };
            return byEmail.TryAdd(email ?? "", a) ? a : null;
        }

        /// <summary>
        /// Billing: every account is unpaid. Only a test's own in-process call marks one paid;
        /// no route, setting or flag of the app's can. paidOn (today when not given) is the day the
        /// plan starts: a day long past gives a plan that has ended.
        /// </summary>
        public void MarkPaid(string email, DateTime? paidOn = null)
        {
            var a = Find(email);
            a.Paid = true;
            a.PaidOn = paidOn ?? DateTime.Today;
            var plan = Plans[^1];
            lock (a.Orders)
                if (!a.Orders.Any(o => o.Payment_Status))
                    a.Orders.Add(NewOrder(a, plan, true));
        }

        /// <summary>A new order of a plan for an account; its dates are set only once it is paid.</summary>
        public Order NewOrder(Account a, Plan plan, bool paid)
        {
            int id = Interlocked.Increment(ref nextOrder);
            return new Order
            {
                id = id, request_id = "ORD" + id.ToString("D5"), Plan_id = plan.Plan_Id, Plan_Name = plan.Plan_Name,
                Duration = plan.Duration, Amount = plan.Price, Userid = a.Userid, Name = a.Name, Email = a.Email,
                Phone = a.Phone, requesttime = DateTime.Now, Payment_Status = paid,
                Start_Date = paid ? a.PaidOn : default, End_Date = paid ? a.PaidOn.AddMonths(plan.Duration) : default,
            };
        }

        /// <summary>
        /// Blocks a device from the app (the service's own decision; only a test's in-process call
        /// sets it, no route or app setting).
        /// </summary>
        public void BlockDevice(string deviceId) => blockedDevices[deviceId ?? ""] = true;
        public void UnblockDevice(string deviceId) => blockedDevices.TryRemove(deviceId ?? "", out _);
        public bool IsBlocked(string deviceId) => deviceId != null && blockedDevices.ContainsKey(deviceId);
    }
}
