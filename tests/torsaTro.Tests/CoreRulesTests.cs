/*
 * Checks a few app rules directly. It covers how clsApi.chkErrstatus turns a server reply into a
 * "0"/"1" flag plus a message, how clsGen.removeSpecialCharacter strips punctuation, and how
 * clsDateTime.age counts whole years. The subscription test runs clsGen.getUserAppSubscriptions on
 * the phone's UI thread through PhoneSession.On, before and after the server marks the account
 * paid.
 */
using torsaTro.Gen_Classes;
using torsaTro.Models;
using Xunit;

namespace torsaTro.Tests
{
    public class CoreRulesTests
    {
        [Fact]
        public void chkErrstatus_tells_errors_from_values()
        {
            // An empty reply is an error whose message stays empty.
            Assert.Equal(new[] { "0", "" }, clsApi.chkErrstatus(""));
            // A JSON object with a Message field is an error, and that field's text becomes the
            // message.
            Assert.Equal(new[] { "0", "Invalid token" }, clsApi.chkErrstatus("{\"Message\":\"Invalid token\"}"));
            // Any other JSON object counts as a value and is passed back whole with flag "1".
            Assert.Equal(new[] { "1", "{\"Result\":\"x\"}" }, clsApi.chkErrstatus("{\"Result\":\"x\"}"));
            // Text that looks like an exception trace is reduced to the fixed message "Server
            // Error".
            Assert.Equal(new[] { "0", "Server Error" }, clsApi.chkErrstatus("System.NullReferenceException at Save"));
            // A quoted reply is a value; the quotes and the "!" are dropped.
            Assert.Equal(new[] { "1", "Saved" }, clsApi.chkErrstatus("\"Saved!\""));
        }

        [Fact]
        public void removeSpecialCharacter_keeps_letters_digits_and_spaces()
        {
            // The quotes, "!" and "#" are removed while the spaces stay, so "Successfully! #2"
            // becomes "Successfully 2".
            Assert.Equal("Registered Successfully 2", clsGen.removeSpecialCharacter("\"Registered Successfully! #2\""));
        }

        [Fact]
        public void age_counts_whole_years_and_takes_a_29_February_birthday()
        {
            var today = DateTime.Today;
            Assert.Equal(30, new clsDateTime { dob = today.AddYears(-30) }.age);
            // One day short of thirty years means the birthday is not yet reached, so the age is
            // 29.
            Assert.Equal(29, new clsDateTime { dob = today.AddYears(-30).AddDays(1) }.age);
            var leap = new DateTime(2000, 2, 29);
            // The test counts a 29 February birthday as reached on 28 February in every year; on
            // 27 February 2030 this gives 30 - 1 = 29, and from 28 February it gives 30.
            int expected = today.Year - 2000 - (today < new DateTime(today.Year, 2, 28) ? 1 : 0);
            Assert.Equal(expected, new clsDateTime { dob = leap }.age);
        }

        [Fact]
        public void subscriptions_come_from_the_server_and_an_account_is_unpaid_until_marked_paid()
        {
            var account = PhoneSession.Server.Accounts.Register("Sub Tester", "sub@mail.example", "5550002222", "pass123");
            var subs = PhoneSession.On(() =>
            {
                // Starts from empty preferences, with only the new account's Userid set in
                // App.userdet.
                Xamarin.Essentials.Preferences.Clear();
                App.userdet = new clsUserDetails { Userid = account.Userid };
                return clsGen.getUserAppSubscriptions();
            });
            // The account is not yet paid, so the server returns no subscription.
            Assert.Empty(subs);

            // Marks the account paid; the next call is expected to return exactly one subscription
            // with Status 1.
            PhoneSession.Server.Accounts.MarkPaid("sub@mail.example");
            subs = PhoneSession.On(() => clsGen.getUserAppSubscriptions());
            Assert.Single(subs);
            Assert.Equal(1, subs[0].Status);
        }
    }
}
