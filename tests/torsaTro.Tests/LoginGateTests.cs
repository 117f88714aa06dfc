/*
 * Drives the login page of a freshly started app. An account the server has not marked paid must
 * meet the "Subscription not found" message, and a paid one must reach HomePage.
 */
using Xunit;

namespace torsaTro.Tests
{
    public class LoginGateTests
    {
        /// <summary>
        /// Starts the app fresh, types the credentials, taps Log In and waits until the screen
        /// shows the expected text, returning that screen.
        /// </summary>
        static string LogIn(string email, string password, string expected)
        {
            PhoneSession.StartApp();
            PhoneSession.Type("Email", email);
            PhoneSession.Type("Password", password);
            PhoneSession.Tap("Log In", "button");
            return PhoneSession.WaitFor(expected);
        }

        [Fact]
        public void An_unpaid_account_meets_the_subscription_popup()
        {
            PhoneSession.Server.Accounts.Register("Unpaid", "unpaid@mail.example", "5550003333", "pass123");
            var screen = LogIn("unpaid@mail.example", "pass123", "Subscription not found");
            Assert.Contains("Subscription not found", screen);
        }

        [Fact]
        public void A_paid_account_logs_in_to_the_home_page()
        {
            PhoneSession.Server.Accounts.Register("Paid", "paid@mail.example", "5550004444", "pass123");
            PhoneSession.Server.Accounts.MarkPaid("paid@mail.example");
            var screen = LogIn("paid@mail.example", "pass123", "== HomePage");
            Assert.Contains("== HomePage", screen);
        }
    }
}
