/*
 * Drives the torsaTro app end to end through a headless phone session and checks its account
 * flows: log in, register, password reset and change, plan requests, orders, account linking,
 * updates and blocking dialogs. Most tests create their own account on the test server through
 * NewAccount, then tap and type on the shared in-process screen. They check the rendered text, the
 * phone's event log, saved preferences and the server's account state. A static mail server starts
 * before the first test, and its port is written into the app's SMTP setting so OTP mails are
 * caught. Flows that end the app run in a separate Phone.dll process through ChildPhone, driven by
 * text commands on standard input and read back from its output.
 */
using System.Diagnostics;
using System.Text;
using System.Text.RegularExpressions;
using MailServer;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

using torsaTro.Models;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xunit;
using static torsaTro.Tests.PhoneSession;

namespace torsaTro.Tests
{
    /// <summary>Accounts and subscription: log in, register, passwords, profile, plans, orders, updates, error messages.</summary>
    public class AccountsTests
    {
        /// <summary>
        /// Password given to every account made by NewAccount; tests compare the server's stored
        /// password with it to show that a refused change left the account untouched.
        /// </summary>
        const string Pass = "pass123";
        /// <summary>
        /// Read later by A_wrong_otp_is_refused, which takes the last mail sent to an address from
        /// it.
        /// </summary>
        static readonly MailServerHost Mail = StartMail();
        /// <summary>
        /// An explicit static constructor makes C# run the field initializers exactly when the
        /// class is first used, not at some earlier unspecified moment, so StartMail runs in a
        /// fixed place relative to the tests.
        /// </summary>
        static AccountsTests() { } // the mail stand-in starts before the first test

        /// <summary>
        /// Order matters: Screen is touched before clsSetting is written, and port 0 lets the mail
        /// server take any free port, which is then copied into the app's setting.
        /// </summary>
        static MailServerHost StartMail()
        {
            _ = Screen;                                  // the phone (its documents folder) before the app's settings
            var mail = MailServerHost.Start(0);          // the setting's port (587) may be taken here
            // From here on the app's SMTP sends go to this in-process server instead of the
            // setting's own port.
            clsSetting.SmtpPort = mail.Port;
            return mail;
        }

        /// <summary>
        /// Registers straight on the test server, bypassing the app's register page; the e-mail is
        /// built from name, so each test passes a different name to get its own account, and paid:
        /// true marks it paid for tests whose login must reach HomePage.
        /// </summary>
        static string NewAccount(string name, bool paid = false)
        {
            var email = name + "@accounts.example";
            Server.Accounts.Register("Tester " + name, email, "5550007777", Pass);
            if (paid) Server.Accounts.MarkPaid(email);
            return email;
        }

        /// <summary>
        /// Both helpers read Events under a lock on the list itself; EventCount marks a position,
        /// and EventsSince returns only what was logged after it, so toasts from earlier tests do
        /// not match.
        /// </summary>
        static int EventCount() { lock (Phone.HeadlessPlatform.Device.Events) return Phone.HeadlessPlatform.Device.Events.Count; }
        static List<string> EventsSince(int n) { lock (Phone.HeadlessPlatform.Device.Events) return Phone.HeadlessPlatform.Device.Events.Skip(n).ToList(); }

        /// <summary>
        /// Restarts the app at the login page, fills both entries, taps the control of kind button
        /// captioned Log In, and returns what WaitFor gives once expected appears, which callers
        /// search again.
        /// </summary>
        static string LogIn(string email, string password, string expected)
        {
            StartApp();
            Type("Email", email);
            Type("Password", password);
            Tap("Log In", "button");
            return WaitFor(expected);
        }

        /// <summary>The text printed to the console (the Launcher stand-in prints what it opens) while f runs.</summary>
        static string Console(Action f)
        {
            // Inside this class Console names this method, so the real console must be written
            // System.Console.
            var old = System.Console.Out;
            var sw = new StringWriter();
            // A synchronized wrapper serializes writes made from any thread while f runs; the
            // finally restores the old writer even when f throws, so later output goes to the real
            // console.
            System.Console.SetOut(TextWriter.Synchronized(sw));
            try { f(); } finally { System.Console.SetOut(old); }
            return sw.ToString();
        }

        // ---- log in

        [Fact]
        public void Log_in_saves_the_login_and_the_next_start_opens_home()
        {
            var email = NewAccount("login1", paid: true);
            Assert.Contains("== HomePage", LogIn(email, Pass, "== HomePage"));
            // The saved login is JSON of clsUserDetails under LoginCredential; it must carry the
            // e-mail and a non-empty token from the server.
            var saved = JsonConvert.DeserializeObject<clsUserDetails>(On(() => Preferences.Get("LoginCredential", "")));
            Assert.Equal(email, saved.Email);
            Assert.False(string.IsNullOrEmpty(saved.Token));
            // A new App started over the same preferences must skip the login page because of the
            // saved credential.
            var next = On(() => { new App().SendStart(); Screen.Settle(); return Screen.Render(); });
            Assert.Contains("== HomePage", next);
        }

        [Fact]
        public void A_wrong_password_shows_the_services_message()
        {
            var email = NewAccount("login2");
            // The password is wrong for an existing account, so the refusal text comes back from
            // the server's login answer.
            Assert.Contains("Unauthorised", LogIn(email, "wrong99", "Unauthorised"));
        }

        [Fact]
        public void An_empty_password_is_asked_for()
        {
            StartApp();
            Type("Email", "login3@accounts.example");
            // n marks the event log before the tap, so only a toast raised by this tap counts; the
            // screen must still be the login page.
            int n = EventCount();
            var screen = Tap("Log In", "button");
            Assert.Contains("Toast: Enter Password", EventsSince(n));
            Assert.Contains("== loginuser", screen);
        }

        [Fact]
        public void A_newer_store_version_asks_for_the_update_before_login()
        {
            var email = NewAccount("login4", paid: true);
            // A store version above the app's own makes login show the update prompt; the finally
            // resets it to 1.0 so later logins are not stopped.
            Server.StoreVersion = "99.0";
            try { Assert.Contains("App update available.", LogIn(email, Pass, "App update available.")); }
            finally { Server.StoreVersion = "1.0"; }
        }

        [Fact]
        public void Unpaid_login_subscribe_now_opens_the_page_and_the_app_ends()
        {
            // Subscribe Now and Exit end the app's process, so they run in a child process; using
            // disposes it, which asks it to quit and kills it if it still runs.
            using var phone = new ChildPhone();
            // Registering through the app leaves the account unpaid, so login stops at the
            // subscription prompt with these two choices.
            phone.RegisterAndLogIn("child1@accounts.example");
            phone.Tap("Subscribe Now");
            var output = phone.WaitFor("(the app has ended)");
            Assert.Contains("Launcher: open https://www.vendor-portal.example/Home/", output);
        }

        [Fact]
        public void Unpaid_login_exit_ends_the_app()
        {
            using var phone = new ChildPhone();
            phone.RegisterAndLogIn("child2@accounts.example");
            phone.Tap("Exit");
            var output = phone.WaitFor("(the app has ended)");
            // Exit must end the app without opening any page.
            Assert.DoesNotContain("Launcher: open", output);
        }

        // ---- register

        [Fact]
        public void Register_keeps_the_account_and_fills_the_login_page()
        {
            StartApp();
            Tap("Register For Free");
            Type("Name", "Asha Rao");
            Type("Email", "reg1@accounts.example");
            Type("Phone", "5550001111");
            Type("Password", "secret1");
            Tap("Register", "button");
            WaitFor("Registered Successfully");
            // After OK the login page shows again with the new e-mail filled in, and the server
            // must hold the password exactly as typed.
            var screen = Tap("OK");
            Assert.Contains("== loginuser", screen);
            Assert.Contains("reg1@accounts.example", screen);
            Assert.Equal("secret1", Server.Accounts.Find("reg1@accounts.example").Password);
        }

        [Fact]
        public void Registering_a_taken_email_says_it_already_exists()
        {
            // The account already exists, so the toast must name it, and the stored password must
            // still be Pass, showing that the second registration overwrote nothing.
            var email = NewAccount("reg2");
            StartApp();
            Tap("Register For Free");
            Type("Name", "Other");
            Type("Email", email);
            Type("Password", "secret2");
            int n = EventCount();
            Tap("Register", "button");
            Assert.Contains("Toast: User Already Exists", EventsSince(n));
            Assert.Equal(Pass, Server.Accounts.Find(email).Password);
        }

        // ---- forgot password -> new password

        [Fact]
        public void Forgot_password_mails_an_otp_and_the_new_password_logs_in()
        {
            var email = NewAccount("pass1", paid: true);
            StartApp();
            Tap("Forgot Password?");
            // The e-mail entry is found by its placeholder text.
            Type("xyz@gmail.com", email);
            Tap("send otp");
            WaitFor("Enter OTP");
            // the phone shows the mail the OTP came in
            var mail = EventsSince(0).Last(e => e.StartsWith("Mail to " + email + ": One Time Password (OTP)"));
            // Takes the digits after "password is"; an empty value here would mean the mail text
            // changed.
            var otp = Regex.Match(mail, @"password is (\d+)").Groups[1].Value;
            Type("One Time Password", otp);
            Tap("Verify OTP");
            var screen = WaitFor("== SetNewPassword");
            Assert.Contains(email, screen);
            // Errors lists failures caught by the phone's loop; only those added after this count
            // are checked.
            int errors = Phone.HeadlessPlatform.Loop.Errors.Count;
            Tap("Submit");                                       // nothing typed yet: the page stays, no crash
            Assert.Empty(Phone.HeadlessPlatform.Loop.Errors.Skip(errors));
            Type("New Password", "fresh42");
            Type("Confirm Password", "fresh42");
            Tap("Submit");
            Assert.Contains("== loginuser", WaitFor("== loginuser"));
            // The new password must log in and the old one must be refused.
            Assert.Contains("== HomePage", LogIn(email, "fresh42", "== HomePage"));
            Assert.Contains("Unauthorised", LogIn(email, Pass, "Unauthorised"));
        }

        [Fact]
        public void A_wrong_otp_is_refused()
        {
            var email = NewAccount("pass2");
            StartApp();
            Tap("Forgot Password?");
            Type("xyz@gmail.com", email);
            Tap("send otp");
            WaitFor("Enter OTP");
            // Here the OTP is read from the mail server's copy; removing "=\r\n" joins
            // quoted-printable soft line breaks so a code split across lines is read whole.
            var otp = Regex.Match(Mail.LastTo(email).Text.Replace("=\r\n", ""), @"password is (\d+)").Groups[1].Value;
            // Any single digit other than the real code: an OTP of 1 gives 2, and any other OTP
            // (say 4821) gives 1, which cannot equal it.
            Type("One Time Password", otp == "1" ? "2" : "1");
            var screen = Tap("Verify OTP");
            Assert.Contains("Invaid OTP", screen);
            Tap("OK");
            // A refused OTP must leave the password as it was.
            Assert.Equal(Pass, Server.Accounts.Find(email).Password);
        }

        // ---- profile

        [Fact]
        public void Profile_changes_the_password_and_logs_out()
        {
            var email = NewAccount("prof1", paid: true);
            LogInPaid(email, Pass);
            Tap("Menu");
            Tap(email, "row");                                   // the side menu's profile row
            Tap("Change Password");
            Type("Current Password", Pass);
            Type("New Password", "prof777");
            Type("Confirm New Password", "prof777");
            int n = EventCount();
            Tap("SAVE");
            WaitFor("== userProfile");
            Assert.Contains("Toast: Password Changed Successfully", EventsSince(n));
            Assert.Equal("prof777", Server.Accounts.Find(email).Password);
            // the saved login holds the new password, so the next start logs in with it
            Assert.Equal("prof777", JsonConvert.DeserializeObject<clsUserDetails>(On(() => Preferences.Get("LoginCredential", ""))).Password);
            // Logout asks for confirmation; after Ok the saved login must be gone, so a new start
            // would show the login page.
            Tap("Logout");
            var screen = Tap("Ok");
            Assert.Contains("== loginuser", screen);
            Assert.False(On(() => Preferences.ContainsKey("LoginCredential")));
            // Logs in again in the same app, now with the changed password.
            Type("Email", email);
            Type("Password", "prof777");
            Tap("Log In", "button");
            Assert.Contains("== HomePage", WaitFor("== HomePage"));
        }

        [Fact]
        public void Profile_refuses_a_wrong_current_password()
        {
            var email = NewAccount("prof2", paid: true);
            LogInPaid(email, Pass);
            // Pushes the profile page straight onto the main navigation stack instead of going
            // through the menu.
            On(() => { Application.Current.MainPage.Navigation.PushAsync(new torsaTro.Pages.userProfile()); Screen.Settle(); });
            Tap("Change Password");
            Type("Current Password", "nope");
            Type("New Password", "x1234");
            Type("Confirm New Password", "x1234");
            // SAVE shows a dialog rather than a toast, so its text is in the screen Tap returns.
            Assert.Contains("Current Password Does not match", Tap("SAVE"));
            Tap("Ok");
            // A refused change must leave the server's password untouched.
            Assert.Equal(Pass, Server.Accounts.Find(email).Password);
        }

        // ---- plan expired -> request a plan

        static void OpenPlanExpired(string email, bool withPhone = true)
        {
            // Builds a plan-expired start from the server's own data; withPhone false leaves Phone
            // null for the mandatory-field test.
            var a = Server.Accounts.Find(email);
            // Serializing and deserializing turns the server's plan objects into the app's
            // SubscriptionPlans list that this App constructor takes.
            var plans = JsonConvert.DeserializeObject<List<SubscriptionPlans>>(JsonConvert.SerializeObject(ApiServer.Accounts.Plans));
            var user = new clsUserDetails { Name = a.Name, Email = a.Email, Phone = withPhone ? a.Phone : null, Userid = a.Userid };
            On(() =>
            {
                // Popups and dialogs left on screen are dropped first, so the new App's page is
                // the one that gets shown and tapped.
                if (Rg.Plugins.Popup.Services.PopupNavigation.Instance.PopupStack.Count > 0)
                    Rg.Plugins.Popup.Services.PopupNavigation.Instance.PopAllAsync(false);
                Screen.DropDialogs();
                // This App constructor takes the plans and the user, which the tests use to open
                // the plan request page directly.
                new App(plans, user).SendStart();
                Screen.Settle();
            });
        }

        [Fact]
        public void Plan_expired_sends_a_plan_request_that_the_service_keeps()
        {
            var email = NewAccount("plan1");
            OpenPlanExpired(email);
            // The returned screen holds the answer dialog, and the order must already be stored on
            // the server.
            var screen = Tap("Send Request");
            try
            {
                Assert.Contains("Request Submitted", screen);
                var order = Server.Accounts.Find(email).Orders.Single();
                Assert.Equal("P12", order.Plan_id);       // the last plan is preselected
                Assert.False(order.Payment_Status);       // billing answers unpaid
            }
            finally { On(() => Screen.DropDialogs()); }  // both answers end the app (Environment.Exit)
        }

        [Fact]
        public void Plan_expired_asks_for_the_mandatory_fields()
        {
            var email = NewAccount("plan2");
            OpenPlanExpired(email, withPhone: false);
            // With no phone the app refuses with a toast, and no order may reach the server.
            int n = EventCount();
            Tap("Send Request");
            Assert.Contains("Toast: Enter Mandatory Data", EventsSince(n));
            Assert.Empty(Server.Accounts.Find(email).Orders);
        }

        // ---- premium plans and my orders

        [Fact]
        public void Premium_plans_show_orders_and_plans_and_a_plan_opens_payment()
        {
            var email = NewAccount("prem1", paid: true);
            LogInPaid(email, Pass);
            var screen = Tap("Premium Plans");
            // When Premium Plans opens viewSBC first, back leads to the plans page.
            if (screen.Contains("== viewSBC")) screen = Act("back");
            Assert.Contains("== SubscribePremiumPage", screen);
            Assert.Contains("Active", screen);                     // the paid yearly order
            Assert.Contains("Quarterly", screen);
            // Taps the Monthly plan row, which must open payment for one month.
            screen = Tap("Monthly", "row");
            Assert.Contains("== PaymentPage", screen);
            Assert.Contains("1 months", screen);
            var printed = Console(() => Tap("Pay 199"));
            Assert.Contains("Launcher: open https://www.subscriptions.example/Home/", printed);
            Assert.Single(Server.Accounts.Find(email).Orders, o => o.Payment_Status);   // nothing paid by the app
        }

        // ---- my subscription and link account

        [Fact]
        public void Account_settings_show_the_subscription_and_link_an_account()
        {
            // a friend's account with one record, and the token of its last login
            var friend = NewAccount("acct1friend", paid: true);
            // Logging the friend in gives its account a token on the server, which is read before
            // the test account logs in.
            LogInPaid(friend, Pass);
            var friendAccount = Server.Accounts.Find(friend);
            var token = friendAccount.Token;
            // Adds one record to the friend's data under its first group, holding the lock the
            // server's birth store uses.
            lock (Server.Birth.Lock)
                Server.Birth.Put(friendAccount.Userid, JObject.FromObject(new { Name = "Friend Kid", Date = "5", Month = "6", Year = "1990", Hour = "10", Minutes = "30", Seconds = "0",
                    catid = Server.Birth.Of(friendAccount.Userid).Groups[0].catid, status = 1 }));
            var email = NewAccount("acct1", paid: true);
            LogInPaid(email, Pass);
            var screen = Tap("Account Settings");
            // WaitFor is used because the yearly plan line may not be on the first screen that Tap
            // returns.
            screen = WaitFor("Yearly (1499)");
            Assert.Contains(email, screen);
            Tap("Link Acount");
            Tap("Link Account", "row");
            int n = EventCount();
            // Link with both entries empty gives the required-field toast.
            Tap("Link", "button");
            Assert.Contains("Toast: Required Field Empty", EventsSince(n));
            Act("type 2 " + friend);                             // Email Id* (the entries have no placeholder)
            Act("type 3 tok-1");                                 // Token*
            // The right e-mail with a wrong token must be refused.
            n = EventCount();
            Tap("Link", "button");
            Assert.Contains("Toast: No account with this Email Id and Token", EventsSince(n));
            Tap("Link Account", "row");
            Act("type 2 " + friend);
            Act("type 3 " + token);
            Tap("Link", "button");
            // The linked account is read back from the app's preferences through clsGen and must
            // carry the friend's e-mail, user id and app name.
            var linked = On(() => torsaTro.Gen_Classes.clsGen.getUserLinkAccByPref());
            Assert.Contains(linked, l => l.email == friend && l.userid == friendAccount.Userid && l.AppName == "Kundli Chakra 2023");

            // the friend's groups and records open from this account, picked by the friend's e-mail
            Act("back");
            Act("back");
            WaitFor("== HomePage");
            Tap("Dasha Phal");
            Tap("Open", "button");
            WaitFor("== openTorsatro");
            // Finds the number of the picker that lists the friend's e-mail and sends it a pick
            // command with 2; the friend's saved record must then be listed.
            Act("pick " + On(() => Screen.Find(friend, "picker")) + " 2");
            Assert.Contains("Friend Kid", WaitFor("Record Found: 1"));
        }

        [Fact]
        public void An_ended_plan_is_told_so_at_login()
        {
            var email = NewAccount("ended1");
            Server.Accounts.MarkPaid(email, DateTime.Today.AddYears(-2));   // a yearly plan that ended a year ago
            // Login with an ended plan must show the expired message with a Renew choice.
            var screen = LogIn(email, Pass, "Your Current Subscription is expired");
            Assert.Contains("Renew", screen);
        }

        // ---- updates

        [Fact]
        public void Updates_show_a_newer_store_version()
        {
            var email = NewAccount("upd1", paid: true);
            LogInPaid(email, Pass);
            Tap("Updates");
            Tap("Update", "button");                               // war time tables
            // The store version is raised only once the Updates page is open, and the finally
            // restores it.
            Server.StoreVersion = "99.0";
            try
            {
                var screen = Tap("Check");
                Assert.Contains("New Update Found", screen);
                var printed = Console(() => Tap("Update Now"));
                Assert.Contains("Launcher: open https://play.google.com/store/apps/details?id=com.example.chartapp", printed);
            }
            finally { Server.StoreVersion = "1.0"; }
        }

        // ---- error messages

        [Fact]
        public void A_blocked_device_is_told_so_at_login()
        {
            var email = NewAccount("block1", paid: true);
            var device = On(() => Phone.HeadlessPlatform.Device.getImei());
            Server.Accounts.BlockDevice(device);
            try
            {
                var screen = LogIn(email, Pass, "Device Blocked");
                Assert.Contains("Device Blocked from Accessing this App", screen);
                Assert.Contains("Exit", screen);
            }
            finally { Server.Accounts.UnblockDevice(device); }
        }

        /// <summary>The phone stand-in run as its own process (the app's Exit ends that process).</summary>
        sealed class ChildPhone : IDisposable
        {
            readonly Process process;
            /// <summary>
            /// All stdout and stderr lines in arrival order; every read and append locks it,
            /// because the async read handlers add to it while tests read it.
            /// </summary>
            readonly StringBuilder output = new StringBuilder();

            public ChildPhone()
            {
                // Runs Phone.dll from the test output folder with dotnet; redirected streams let
                // commands go in on stdin and screens come out on stdout.
                var psi = new ProcessStartInfo("dotnet", "\"" + Path.Combine(AppContext.BaseDirectory, "Phone.dll") + "\"")
                {
                    RedirectStandardInput = true, RedirectStandardOutput = true, RedirectStandardError = true, UseShellExecute = false,
                };
                psi.Environment["TORSATRO_DATA"] = Path.Combine(Path.GetTempPath(), "torsaTro-child-" + Guid.NewGuid().ToString("N"));
                psi.Environment.Remove("TORSATRO_API");
                process = Process.Start(psi);
                // Lines arrive on thread-pool threads, and a null Data marks the end of a stream,
                // so it is skipped.
                process.OutputDataReceived += (s, e) => { if (e.Data != null) lock (output) output.AppendLine(e.Data); };
                process.ErrorDataReceived += (s, e) => { if (e.Data != null) lock (output) output.AppendLine(e.Data); };
                // Reading starts only after both handlers are attached, so no early line is lost.
                process.BeginOutputReadLine();
                process.BeginErrorReadLine();
            }

            /// <summary>
            /// Returns a copy taken under the lock, so callers can search it while more output
            /// arrives.
            /// </summary>
            public string Output { get { lock (output) return output.ToString(); } }

            int mark; // where the output of the last command begins

            /// <summary>Waits until the output since the last command shows text; returns all output.</summary>
            public string WaitFor(string text, int seconds = 40)
            {
                // Searches only the output after mark, so a screen from an earlier command cannot
                // satisfy it; it polls every 50 ms and after the timeout throws with all the
                // output.
                var end = DateTime.UtcNow.AddSeconds(seconds);
                while (!Output.Substring(mark).Contains(text))
                {
                    if (DateTime.UtcNow > end) throw new Exception("no \"" + text + "\" in:\n" + Output);
                    Thread.Sleep(50);
                }
                return Output;
            }

            /// <summary>The number of the control whose caption has text, on the last screen shown.</summary>
            int Control(string text, string kind = null)
            {
                var end = DateTime.UtcNow.AddSeconds(10);
                while (true)
                {
                    var o = Output;
                    var last = o.Substring(Math.Max(0, o.LastIndexOf("== ", StringComparison.Ordinal)));
                    foreach (Match m in Regex.Matches(last, @"^\[(\d+)\] (\w+): (.*)$", RegexOptions.Multiline))
                        if ((kind == null || m.Groups[2].Value == kind) && m.Groups[3].Value.Contains(text))
                            return int.Parse(m.Groups[1].Value);
                    if (DateTime.UtcNow > end) throw new Exception("no control \"" + text + "\" on:\n" + last);
                    Thread.Sleep(100);
                }
            }

            /// <summary>
            /// mark is set before writing, so this loop and WaitFor see only the answer to this
            /// command; it waits up to 30 seconds for a "== " screen header or for the process to
            /// exit, then 200 ms more for the rest of the screen.
            /// </summary>
            void Send(string command)
            {
                mark = Output.Length;
                process.StandardInput.WriteLine(command);
                process.StandardInput.Flush();
                var end = DateTime.UtcNow.AddSeconds(30);
                while (!Output.Substring(mark).Contains("== ") && !process.HasExited && DateTime.UtcNow < end)
                    Thread.Sleep(50);
                Thread.Sleep(200);
            }

            /// <summary>
            /// Each command looks up the control's number on the current screen, then sends "tap N"
            /// or "type N text"; Type only matches entries.
            /// </summary>
            public void Tap(string caption, string kind = null) => Send("tap " + Control(caption, kind));
            public void Type(string caption, string text) => Send("type " + Control(caption, "entry") + " " + text);

            /// <summary>
            /// Log In is tapped without typing anything, relying on the login page the registration
            /// left filled; the new account is unpaid, so login stops at "Subscription not found",
            /// and the short pause comes before the caller's next lookup.
            /// </summary>
            public void RegisterAndLogIn(string email)
            {
                WaitFor("== loginuser");
                Tap("Register For Free");
                WaitFor("== registeruser");
                Type("Name", "Child Tester");
                Type("Email", email);
                Type("Phone", "5550002222");
                Type("Password", "child123");
                Tap("Register", "button");
                WaitFor("Registered Successfully");
                Tap("OK");
                WaitFor("== loginuser");
                Tap("Log In", "button");
                WaitFor("Subscription not found");
                Thread.Sleep(300);
            }

            public void Dispose()
            {
                // Asks the child to quit and waits up to 5 seconds, then kills it if it still
                // runs; each step swallows errors, because the process may already have ended and
                // its stdin closed.
                try { if (!process.HasExited) { process.StandardInput.WriteLine("quit"); process.WaitForExit(5000); } } catch { }
                try { if (!process.HasExited) process.Kill(); } catch { }
                process.Dispose();
            }
        }
    }
}
