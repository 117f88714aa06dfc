// Stand-in for the app's remote services: the routes of messages, questions, support, sharing.
// Messages between accounts, support messages and asked questions are kept in memory for the server's lifetime.
using System.Collections.Concurrent;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace ApiServer
{
    /// <summary>One message between two accounts, in the fields of the app's clsMessageData.</summary>
    public sealed class Message
    {
        public string Sender, Receiver, MsgID, Content, ReceiverName, SenderName;
        public DateTime dtsent, dtread, dtRecieved;
        public bool blnRead, blnDelSender, blnDelReciver, blnDeleteforReciver;
    }

    /// <summary>The message, support and question service's kept data.</summary>
    public sealed class Messaging
    {
        public readonly List<Message> Messages = new List<Message>();
        public readonly ConcurrentQueue<JObject> SupportMessages = new ConcurrentQueue<JObject>();
        public readonly ConcurrentQueue<JObject> Questions = new ConcurrentQueue<JObject>();
        int next;
        public string NextId(string prefix) => prefix + Interlocked.Increment(ref next);

        /// <summary>The price of one question and the offer price (the service's tariff).</summary>
        public double QuestionPrice = 500, QuestionOffer = 20;

        /// <summary>The question categories and their questions, each with the houses it is read from.</summary>
        public static readonly (string subject, string house, string[] questions)[] Categories =
        {
            ("Career", "10", new[] { "When will I get a job?", "Is a change of job good for me?", "Will I go abroad for work?" }),
            ("Marriage", "7", new[] { "When will I marry?", "Is love marriage indicated?", "How will married life be?" }),
            ("Finance", "2", new[] { "Will my income rise this year?", "Is it a good time to invest?" }),
            ("Health", "6", new[] { "What should I watch for my health?", "When will this illness end?" }),
            ("Education", "5", new[] { "Which subject suits me?", "Will I pass the exam?" }),
        };
    }

    public sealed partial class ApiServerHost
    {
        public Messaging Messaging { get; } = new Messaging();
    }

    static class RoutesMessaging
    {
        static string Json(object o) => JsonConvert.SerializeObject(o);

        public static void Map(WebApplication app, ApiServerHost host)
        {
            var m = host.Messaging;
            var accounts = host.Accounts;

            // pgNewMessage: body clsMessageData {Sender (user id), Receiver (e-mail or phone typed
            // in To), Content}; reply a text the app shows.
            app.MapPost("/contacts/sendMessage", async (HttpRequest req) =>
            {
                var b = JObject.Parse(await Routes.Body(req));
                var from = accounts.ById((string)b["Sender"]);
                string to = ((string)b["Receiver"] ?? "").Trim();
                var receiver = accounts.Find(to);
                if (receiver == null)
                {
                    var byPhone = accounts.All.Where(a => a.Phone == to).ToList();
                    if (byPhone.Count == 1) receiver = byPhone[0];
                }
                if (from == null) return "Sender not found";
                if (receiver == null) return "No user found with Email/Phone " + to;
                lock (m.Messages)
                    m.Messages.Add(new Message
                    {
                        Sender = from.Userid, SenderName = from.Name, Receiver = receiver.Userid, ReceiverName = receiver.Name,
                        MsgID = m.NextId("Msg"), Content = (string)b["Content"], dtsent = DateTime.Now,
                    });
                return "Message Sent Successfully";
            });

            // pgInbox: body {Receiver}; reply the JSON list of the messages to that user it has not
            // deleted. Fetching marks them received.
            app.MapPost("/contacts/Inbox", async (HttpRequest req) =>
            {
                string id = (string)JObject.Parse(await Routes.Body(req))["Receiver"];
                lock (m.Messages)
                {
                    var list = m.Messages.Where(x => x.Receiver == id && !x.blnDelReciver).OrderByDescending(x => x.dtsent).ToList();
                    list.Where(x => x.dtRecieved == default).ToList().ForEach(x => x.dtRecieved = DateTime.Now);
                    return Json(list);
                }
            });

            // pgSent: body {Sender}; reply the JSON list of the messages that user sent.
            app.MapPost("/contacts/Sent", async (HttpRequest req) =>
            {
                string id = (string)JObject.Parse(await Routes.Body(req))["Sender"];
                lock (m.Messages)
                    return Json(m.Messages.Where(x => x.Sender == id && !x.blnDelSender).OrderByDescending(x => x.dtsent).ToList());
            });

            // body: the whole message, blnRead set; reply "Success" or "Not Found".
            app.MapPost("/contacts/setReadTime", async (HttpRequest req) =>
            {
                var b = JObject.Parse(await Routes.Body(req));
                lock (m.Messages)
                {
                    var msg = m.Messages.FirstOrDefault(x => x.MsgID == (string)b["MsgID"]);
                    if (msg == null) return "Not Found";
                    if (!msg.blnRead) { msg.blnRead = true; msg.dtread = DateTime.Now; }
                    return "Success";
                }
            });

            // body: the whole message with blnDelReciver (or blnDelSender) set; reply "Success" or "Not Found".
            app.MapPost("/contacts/DelMessge", async (HttpRequest req) =>
            {
                var b = JObject.Parse(await Routes.Body(req));
                lock (m.Messages)
                {
                    var msg = m.Messages.FirstOrDefault(x => x.MsgID == (string)b["MsgID"]);
                    if (msg == null) return "Not Found";
                    msg.blnDelReciver |= (bool?)b["blnDelReciver"] ?? false;
                    msg.blnDelSender |= (bool?)b["blnDelSender"] ?? false;
                    return "Success";
                }
            });

            // SendMessage (message the astrologer/support): body clssendMessage; reply "true" when
            // kept, "false" when it has no text or no sender.
            app.MapPost("/message/send", async (HttpRequest req) =>
            {
                var b = JObject.Parse(await Routes.Body(req));
                if (string.IsNullOrWhiteSpace((string)b["msg"]) || string.IsNullOrWhiteSpace((string)b["email"])) return "false";
                b["id"] = m.NextId("Sup");
                m.SupportMessages.Enqueue(b);
                return "true";
            });

            // AskQuestions: body {token, uid}; reply {AskAmnt, DiscountAmnt} (strings) from the tariff.
            app.MapPost("/askQuestion/AskAmt", () => Json(new Dictionary<string, string>
            {
                ["AskAmnt"] = m.QuestionPrice.ToString(System.Globalization.CultureInfo.InvariantCulture),
                ["DiscountAmnt"] = (m.QuestionPrice * (100 - m.QuestionOffer) / 100).ToString(System.Globalization.CultureInfo.InvariantCulture),
            }));

            // askQuestionVM.getCategory: body {token, uid}; reply {Subjects:[{sid, subjecteng}],
            // Questions:[{sid, subjecteng, ID, topiceng, positivehouse}]}.
            app.MapPost("/askQuestion/getCategory", () =>
            {
                var subjects = Messaging.Categories.Select((c, i) => new { sid = "S" + (i + 1), subjecteng = c.subject }).ToList();
                var questions = Messaging.Categories.SelectMany((c, i) => c.questions.Select((q, k) => new
                    { sid = "S" + (i + 1), subjecteng = c.subject, ID = "S" + (i + 1) + "Q" + (k + 1), topiceng = q, positivehouse = c.house })).ToList();
                return Json(new { Subjects = subjects, Questions = questions });
            });

            // askQuestionVM "Pay & Ask": body clsAskQuestion; the question is kept with its payment
            // status from the billing service, which finds no payment (unpaid). Reply the kept
            // question {id, orderid, PaymentStatus, status}.
            app.MapPost("/askQuestion/saveQuestion", async (HttpRequest req) =>
            {
                var b = JObject.Parse(await Routes.Body(req));
                if (string.IsNullOrWhiteSpace((string)b["msg"]) || string.IsNullOrWhiteSpace((string)b["qid"]))
                    return Json(new { Message = "Question and query are required" });
                b["id"] = m.NextId("Q");
                b["orderid"] = m.NextId("Ord");
                b["PaymentStatus"] = false;
                b["status"] = 0;
                m.Questions.Enqueue(b);
                return Json(new { id = (string)b["id"], orderid = (string)b["orderid"], PaymentStatus = false, status = 0 });
            });
        }
    }
}
