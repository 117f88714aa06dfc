// Stand-in for the remote account service: accounts kept in memory for the server's lifetime.
using System.Collections.Concurrent;

namespace ApiServer
{
    public sealed class Account
    {
        public string Userid, Name, Email, Phone, Password, Token;
        public bool Paid;
        public List<string> Exceptions = new List<string>();
    }

    public sealed class Accounts
    {
        readonly ConcurrentDictionary<string, Account> byEmail = new ConcurrentDictionary<string, Account>(StringComparer.OrdinalIgnoreCase);
        public readonly ConcurrentQueue<string> Exceptions = new ConcurrentQueue<string>();
        int next;

        public Account Find(string email) => email != null && byEmail.TryGetValue(email, out var a) ? a : null;
        public Account ByToken(string token) => byEmail.Values.FirstOrDefault(a => a.Token == token);
        public Account ById(string id) => byEmail.Values.FirstOrDefault(a => a.Userid == id);

        /// <summary>Registers an account; null when the email is taken.</summary>
        public Account Register(string name, string email, string phone, string password)
        {
            var a = new Account { Userid = "U" + Interlocked.Increment(ref next), Name = name, Email = email, Phone = phone, Password = password };
            return byEmail.TryAdd(email ?? "", a) ? a : null;
        }

        /// <summary>
        /// Billing: every account is unpaid. Only a test's own in-process call marks one paid;
        /// no route, setting or flag of the app's can.
        /// </summary>
        public void MarkPaid(string email) => Find(email).Paid = true;
    }
}
