/*
 * Drives the app's messaging, chart sharing, support, question, header/footer, review and contact
 * screens through the shared phone session. It checks both the rendered screen and what the
 * in-process server or the device event log recorded. A static constructor seeds two accounts, and
 * Start closes leftover dialogs and clears the in-memory chart and attachments before logging in.
 * SendToRavi builds on Start and SaveRecord to send one message with a single attached record, and
 * the inbox and sent tests reuse it. Shared compares the count of share events before and after a
 * tap, so it returns only what that tap shared.
 */
using System.IO;
using System.Linq;
using Xunit;
using static torsaTro.Tests.PhoneSession;

namespace torsaTro.Tests
{
    /// <summary>Messages, sharing a chart, support, asking a question, sharing texts, header/footer, review, about/contact.</summary>
    public class MessagingTests
    {
        /// <summary>
        /// The sending account and the receiving account used by every test here.
        /// </summary>
        const string Asha = "msg-asha@mail.example", Ravi = "msg-ravi@mail.example";

        /// <summary>
        /// Runs once before the class's first test; an account is registered only when Find returns
        /// null, so an already seeded server gets no second registration.
        /// </summary>
        static MessagingTests()
        {
            if (Server.Accounts.Find(Asha) == null) Server.Accounts.Register("Asha", Asha, "5550007101", "pass123");
            if (Server.Accounts.Find(Ravi) == null) Server.Accounts.Register("Ravi", Ravi, "5550007102", "pass123");
        }

        /// <summary>
        /// Logs in as a fresh app start would find things: no dialog left open by an earlier test,
        /// no chart and no attachments in memory (a new app process has none), so a chart tile asks for
        /// birth details.
        /// </summary>
        static string Start(string email)
        {
            // Back is sent repeatedly while the screen starts with a Dialog or Prompt heading,
            // which closes stacked dialogs one at a time.
            On(() => { while (Screen.Render().StartsWith("== Dialog") || Screen.Render().StartsWith("== Prompt")) Screen.Act("back"); });
            // bdAddedLst is the type-level list of records attached to a new message; it is
            // cleared so no earlier test's attachment rides along.
            On(() => { torsaTro.AstroClasses.clsAstroCalc.pp = null; JALLELIN.Pages.MessagingPages.pgNewMessage.bdAddedLst.Clear(); });
            return LogInPaid(email);
        }

        /// <summary>
        /// Joins the last device events, five by default, with the newest last; Events(1) is the
        /// latest one alone and is used to read alerts, toasts and opened links.
        /// </summary>
        static string Events(int last = 5) => string.Join("\n", Phone.HeadlessPlatform.Device.Events.TakeLast(last));

        /// <summary>Taps the control whose caption is exactly caption.</summary>
        static string TapExact(string caption) => On(() =>
        {
            Screen.Render();
            // Unlike the partial captions passed to Tap, this caption must equal the control's
            // whole caption; First throws if no control has it.
            Screen.Act("tap " + Screen.Controls.First(c => c.Caption == caption).Number);
            return Screen.Render();
        });

        /// <summary>Saves a birth record through PopupBD (from a chart tile) and opens its chart; back on the home page.</summary>
        static void SaveRecord(string name)
        {
            // With the chart cleared by Start, this tile asks for birth details, which opens the
            // popup that FillBirth fills.
            Tap("Dasha Phal");
            FillBirth(name, 5, 6, 1990, 10, 30);
            Tap("Save", "button");
            Tap("General", "item");
            Tap("Save", "button");
            Tap("Ok", "button");     // "Torsatro Saved"
            Tap("Ok", "button");     // open the chart
            Act("back");
            WaitFor("== HomePage");
            // pp is cleared again, so the next chart tile asks for birth details instead of
            // reusing this chart.
            On(() => torsaTro.AstroClasses.clsAstroCalc.pp = null);
        }

        /// <summary>Logged in as Asha: composes a message to Ravi with one saved record attached.</summary>
        static string SendToRavi(string subject, string record)
        {
            Start(Asha);
            SaveRecord(record);
            Tap("Share Chart (Messages)");
            Tap("+", "button");
            // the picker syncs off the UI thread, then lists the records anew (checks cleared) and
            // fills its accounts picker (ALL first): choose after that
            On(() => Screen.Settle(() => Rg.Plugins.Popup.Services.PopupNavigation.Instance.PopupStack.OfType<JALLELIN.Popups.Message.popupOpenBD>()
                .LastOrDefault()?.linkedAccounts?.Any(a => a.AppName == "ALL") == true));
            WaitFor(record);
            // the records synced from the account's earlier saves are listed too: check this one's row
            int row = On(() => { Screen.Render(); return Screen.Controls.Where(c => c.Kind == "row").ToList().FindIndex(c => c.Caption.Contains(record)) + 1; });
            Tap("in row " + row + ":", "check");
            Tap("Add", "button");
            Type("Email/phone", Ravi);
            Type("Enter Subjects", subject);
            Type("Enter Text Here", "A chart for you");
            // Returns the screen after Send, which holds the success or refusal alert.
            return Tap("Send", "button");
        }

        [Fact]
        public void Compose_attaches_a_record_and_the_message_reaches_the_other_account()
        {
            Start(Asha);
            Tap("Share Chart (Messages)");
            // With no receiver typed, Send is refused before the unknown-receiver check that
            // follows.
            Assert.Contains("Email or Phone is Empty", Tap("Send", "button"));
            Tap("OK", "button");
            Type("Email/phone", "nobody@mail.example");
            Type("Enter Subjects", "Hi");
            Type("Enter Text Here", "Text");
            Assert.Contains("No user found with Email/Phone nobody@mail.example", Tap("Send", "button"));

            var s = SendToRavi("Compose test", "Kid Compose");
            Assert.Contains("Message Sent Successfully", s);
            // The server appends messages in order, so the last one is this send; its Content is
            // JSON whose BirthDetails array holds exactly one record.
            var kept = Server.Messaging.Messages.Last();
            Assert.Equal("Ravi", kept.ReceiverName);
            Assert.Contains("Compose test", kept.Content);
            Assert.Single(Newtonsoft.Json.Linq.JObject.Parse(kept.Content)["BirthDetails"]);

            // the next message carries nothing of the last one's
            Tap("OK", "button");
            // Only the subject and text are typed again; the BirthDetails of this second message
            // must be empty.
            Type("Enter Subjects", "Plain note");
            Type("Enter Text Here", "nothing attached");
            Assert.Contains("Message Sent Successfully", Tap("Send", "button"));
            Assert.Empty(Newtonsoft.Json.Linq.JObject.Parse(Server.Messaging.Messages.Last().Content)["BirthDetails"]);
        }

        [Fact]
        public void Inbox_reads_a_message_opens_its_record_and_deletes_it()
        {
            // The message is sent from one account and read after logging in as the other; opening
            // it sets blnRead on the server.
            SendToRavi("Inbox test", "Kid Inbox");
            Start(Ravi);
            Tap("Share Chart (Messages)");
            Tap("Inbox", "tab");
            WaitFor("Asha has Share you Something");
            var s = Tap("Asha has Share", "row");
            Assert.Contains("== popupViewMessage", s);
            Assert.Contains("Inbox test", s);
            Assert.Contains("Kid Inbox", s);
            Assert.True(Server.Messaging.Messages.Single(m => m.Content.Contains("Inbox test")).blnRead);

            // View on the attached record opens that record's chart page.
            s = Tap("in item 1: View", "button");
            Assert.Contains("== kund", s);
            Assert.Contains("Kid Inbox  05-06-1990", s);

            Act("back");
            Tap("Share Chart (Messages)");
            Tap("Inbox", "tab");
            WaitFor("Asha has Share");
            // The row's delete icon asks for confirmation first. After Delete, the server flags
            // the message as deleted for the receiver and keeps it, so Single still finds it.
            Assert.Contains("Are You Sure", Tap("in row 1: image delicon", "button"));
            s = Tap("Delete", "button");
            Assert.Contains("Message Deleted Successfully", s);
            Tap("OK", "button");
            Assert.True(Server.Messaging.Messages.Single(m => m.Content.Contains("Inbox test")).blnDelReciver);
        }

        [Fact]
        public void Sent_lists_the_messages_the_account_sent()
        {
            // SendToRavi leaves the success alert open, so OK is tapped before the tab is changed.
            SendToRavi("Sent test", "Kid Sent");
            Tap("OK", "button");
            Tap("Sent", "tab");
            var s = WaitFor("Sent To : Ravi");
            Assert.Contains("Sent To : Ravi", s);
            s = Tap("Sent To : Ravi", "row");
            Assert.Contains("Sent test", s);
        }

        [Fact]
        public void Share_chart_puts_a_contact_and_the_open_chart_into_a_new_message()
        {
            Start(Asha);
            // The contacts file written to the app data directory supplies the contact that the
            // Share Chart list shows.
            File.WriteAllText(Path.Combine(Xamarin.Essentials.FileSystem.AppDataDirectory, "contacts.json"),
                "[{\"Name\":\"Ravi Kumar\",\"Emails\":[\"" + Ravi + "\"],\"Numbers\":[\"5550007102\"]}]");
            OpenChart("Dasha Phal", "Kid Contact", 5, 6, 1990, 10, 30);
            Act("back");
            Tap("Share Chart (Messages)");
            var s = Tap("Share Chart", "button");
            Assert.Contains("Ravi Kumar", s);
            s = Tap("in row 1", "check");
            Assert.Contains("Email/phone: " + Ravi, s);
            Assert.Contains("item: Kid Contact", s);
            // Deleting the attached item removes the chart, and picking the contact again attaches
            // it once more.
            Assert.DoesNotContain("item: Kid Contact", Tap("in item 1: image delicon", "button"));
            Tap("Share Chart", "button");
            Assert.Contains("item: Kid Contact", Tap("in row 1", "check"));
            Type("Enter Subjects", "Shared chart");
            Type("Enter Text Here", "Have a look");
            Assert.Contains("Message Sent Successfully", Tap("Send", "button"));
        }

        [Fact]
        public void Support_message_needs_the_terms_and_is_kept()
        {
            Start(Asha);
            Tap("Send Message");
            Type("Write a Message", "Please call me back");
            Tap("Send", "button");
            // The terms box is still off, so Send only raises this alert, read from the latest
            // device event.
            Assert.Contains("Please Check Terms and Condition", Events(1));
            Assert.Contains("== DisplayWebView", Tap("terms and conditions"));
            Act("back");
            // Tapping the unchecked box turns it on; fields 1 and 3 are then typed by their
            // control numbers.
            Tap("off", "check");
            Act("type 1 Asha Rao");
            Act("type 3 5550007101");
            var s = Tap("Send", "button");
            Assert.Contains("Message Send Successfully", Events(1));
            Assert.Contains("== HomePage", s);
            Assert.Contains(Server.Messaging.SupportMessages, m => (string)m["msg"] == "Please call me back" && (string)m["name"] == "Asha Rao");
        }

        [Fact]
        public void Ask_question_shows_the_price_keeps_the_draft_and_reports_it_unpaid()
        {
            Start(Asha);
            OpenChart("Dasha Phal", "Kid Ask", 5, 6, 1990, 10, 30);
            Act("back");
            Tap("Horoscope Predictions");
            Tap("Gems", "tab");
            var s = Tap("ask now", "button");
            Assert.Contains("Special Offer 20% off on", s);
            Assert.Contains(": 400", s);
            Assert.Contains("Select a Category and a Question", Tap("Pay & Ask", "button"));
            Tap("OK", "button");
            Act("pick 9 1");          // Marriage
            Act("pick 10 0");         // When will I marry?
            Act("type 1 Asha Rao");
            Act("type 14 Which year suits a wedding?");
            s = Tap("Pay & Ask", "button");
            // The payment is not completed, so the question is stored with PaymentStatus false and
            // the draft is kept in Preferences under savedAskQuestion.
            Assert.Contains("Payment Not Completed", s);
            var q = Server.Messaging.Questions.Last();
            Assert.Equal("S2Q1", (string)q["qid"]);
            Assert.False((bool)q["PaymentStatus"]);
            Assert.Contains("Which year suits a wedding?", On(() => Xamarin.Essentials.Preferences.Get("savedAskQuestion", "")));
        }

        [Fact]
        public void Header_footer_settings_are_saved_and_head_the_shared_panchang()
        {
            Start(Asha);
            var s = Tap("Header / Footer Settings");
            Assert.Contains("== pgHeaderFooterStng", s);
            Act("tap 1");                       // Header check box
            Act("tap 2");                       // Footer check box
            Act("type 4 Pandit Asha");          // header line 2
            Act("type 8 Call 5550007101");      // footer line 3
            s = Tap("Save", "button");
            Assert.Contains("== HomePage", s);
            s = Tap("Header / Footer Settings");
            Assert.Contains("[1] check: on", s);
            Assert.Contains("entry: : Pandit Asha", s);
            Act("back");

            var shared = Shared(() => TapExact("Share Panchang"));
            // The shared panchang starts with the saved header line and ends with the saved footer
            // line, each directly after the fixed "Kundli Chakra" text.
            Assert.StartsWith("Share: Kundli ChakraPandit Asha\n", shared);
            Assert.EndsWith("Kundli ChakraCall 5550007101", shared);
        }

        /// <summary>Runs tap and returns what the share sheet then got (an empty text when nothing was shared).</summary>
        static string Shared(System.Action tap)
        {
            // Counts only device events that start with "Share: ", so other events logged during
            // the tap do not count.
            int Count() => Phone.HeadlessPlatform.Device.Events.Count(e => e.StartsWith("Share: "));
            int before = Count();
            tap();
            // Settle waits for a new share event. If none arrives, the count is unchanged and an
            // empty text is returned rather than an earlier share.
            On(() => Screen.Settle(() => Count() > before));
            return Count() > before ? Phone.HeadlessPlatform.Device.Events.Last(e => e.StartsWith("Share: ")) : "";
        }

        [Fact]
        public void Share_popup_shares_the_kundli_the_panchang_and_the_app_link()
        {
            Start(Asha);
            OpenChart("Dasha Phal", "Kid Share", 5, 6, 1990, 10, 30);
            Act("back");
            TapExact("Share");
            var kundli = Shared(() => Tap("Share Kundli", "button"));
            Assert.Contains("Kid Share", kundli);
            Assert.Contains("Planet Positions", kundli);
            // After a share, the screen no longer shows PopupShare.
            Assert.DoesNotContain("== PopupShare", Act("show"));

            TapExact("Share");
            Assert.Contains("Panchang", Shared(() => Tap("Share Daily Panchang", "button")));

            TapExact("Share");
            Assert.Contains("play.google.com", Shared(() => Tap("Share Kundli Chakra", "button")));
        }

        [Fact]
        public void Home_share_handlers_share_kundli_and_panchang_more_than_once()
        {
            Start(Asha);
            // Loop errors are counted first, so only errors raised by the taps below can fail the
            // test.
            int errors = Phone.HeadlessPlatform.Loop.Errors.Count;
            Assert.Contains("Planet Positions", Shared(() => Tap("Share Kundli Text", "button")));
            Assert.Contains("Planet Positions", Shared(() => Tap("Share Kundli Text", "button")));
            Assert.Contains("Day Hora", Shared(() => Tap("Share Panchang Text", "button")));
            Assert.Contains("Night Hora", Shared(() => TapExact("Share Panchang")));
            Assert.Contains("Night Hora", Shared(() => TapExact("Share Panchang")));
            Assert.Contains("play.google.com", Shared(() => Tap("Share App Link", "button")));
            Assert.Empty(Phone.HeadlessPlatform.Loop.Errors.Skip(errors));
            On(() => torsaTro.Gen_Classes.clsGen.NetConnected = false);
            try
            {
                TapExact("Share Panchang");                     // offline: the alert, and no loading indicator left
                WaitFor("Internet Required");
                Tap("OK", "button");
                Assert.Null(On(() => Phone.HeadlessPlatform.Device.LoadingText));
            }
            finally { On(() => torsaTro.Gen_Classes.clsGen.NetConnected = true); }
        }

        [Fact]
        public void Rate_us_opens_the_review_prompt_and_records_it()
        {
            Start(Asha);
            var s = Tap("Rate Us", "button");
            Assert.Contains("You find our App Useful?", s);
            Tap("Review Now", "button");
            // Review Now is expected to leave checkAppReview returning true, read inside On.
            Assert.True(On(() => torsaTro.Gen_Classes.clsGen.checkAppReview()));
            Assert.Contains("== HomePage", Tap("Later", "button"));
        }

        [Fact]
        public void About_and_contact_pages_open_their_links()
        {
            Start(Asha);
            Assert.Contains("About US", Tap("About Us"));
            Act("back");
            Tap("Contact Us");
            Tap("+1 555 010 0199");
            // The phone number tap ends in a toast saying WhatsApp was not found, read as the
            // latest device event.
            Assert.Contains("Toast: Whatsapp Not Found", Events(1));
            Tap("mail@support.example");
            Assert.Contains("Open: mailto:mail@support.example", Events(1));
            Tap("https://support.example");
            Assert.Contains("Open: https://support.example", Events(1));
        }
    }
}
