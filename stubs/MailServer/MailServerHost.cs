// Stand-in for the mail server the app's OTP mail goes to (clsSMTP, System.Net.Mail with STARTTLS
// and a login): an SMTP server (the served package SmtpServer) on loopback that offers STARTTLS
// with a certificate it makes for itself, accepts the sender's login and keeps every mail it receives
// (read with the served package MimeKit); the phone shows each one.
using System.Buffers;
using System.Net;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using SmtpServer;
using SmtpServer.Authentication;
using SmtpServer.Protocol;
using SmtpServer.Storage;

namespace MailServer
{
    /// <summary>One received mail: the envelope, the message text as sent, its subject and body text.</summary>
    public sealed class Mail
    {
        public string User, From;
        public List<string> To = new List<string>();
        public string Text, Subject, Body;
    }

    public sealed class MailServerHost
    {
        /// <summary>The certificate the stand-in made for itself (one a process); the phone trusts it.</summary>
        public static readonly X509Certificate2 Certificate = MakeCertificate();

        /// <summary>The mails received, oldest first.</summary>
        public readonly List<Mail> Mails = new List<Mail>();
        /// <summary>Raised for each mail any mail stand-in of the process receives (the phone shows it).</summary>
        public static event Action<Mail> Received;
        public int Port { get; private set; }
        readonly CancellationTokenSource stop = new CancellationTokenSource();

        /// <summary>Starts the mail server on 127.0.0.1:port (a port of 0 takes a free one).</summary>
        public static MailServerHost Start(int port)
        {
            var host = new MailServerHost { Port = port == 0 ? FreePort() : port };
            var options = new SmtpServerOptionsBuilder()
                .ServerName("localhost")
                .Endpoint(b => b
                    .Endpoint(new IPEndPoint(IPAddress.Loopback, host.Port))
                    .Certificate(Certificate)
                    .AllowUnsecureAuthentication(false)
                    .AuthenticationRequired(true))
                .Build();
            var services = new SmtpServer.ComponentModel.ServiceProvider();
            services.Add(new Store(host));
            services.Add(new Login());
            var server = new SmtpServer.SmtpServer(options, services);
            _ = server.StartAsync(host.stop.Token);
            return host;
        }

        public void Stop() => stop.Cancel();

        /// <summary>The newest mail to an address, or null.</summary>
        public Mail LastTo(string address)
        {
            lock (Mails) return Mails.LastOrDefault(m => m.To.Any(t => string.Equals(t, address, StringComparison.OrdinalIgnoreCase)));
        }

        static int FreePort()
        {
            var l = new System.Net.Sockets.TcpListener(IPAddress.Loopback, 0);
            l.Start();
            int port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            return port;
        }

        static X509Certificate2 MakeCertificate()
        {
            using var key = RSA.Create(2048);
            var req = new CertificateRequest("CN=localhost", key, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);
            var san = new SubjectAlternativeNameBuilder();
            san.AddIpAddress(IPAddress.Loopback);
            san.AddDnsName("localhost");
            req.CertificateExtensions.Add(san.Build());
            req.CertificateExtensions.Add(new X509EnhancedKeyUsageExtension(new OidCollection { new Oid("1.3.6.1.5.5.7.3.1") }, false));
            using var cert = req.CreateSelfSigned(DateTimeOffset.Now.AddDays(-1), DateTimeOffset.Now.AddYears(1));
            return X509CertificateLoader.LoadPkcs12(cert.Export(X509ContentType.Pfx), null);
        }

        /// <summary>Keeps each mail as it arrives.</summary>
        sealed class Store : MessageStore
        {
            readonly MailServerHost host;
            public Store(MailServerHost host) { this.host = host; }

            public override Task<SmtpResponse> SaveAsync(ISessionContext context, IMessageTransaction transaction, ReadOnlySequence<byte> buffer, CancellationToken cancellationToken)
            {
                var bytes = buffer.ToArray();
                var mail = new Mail
                {
                    User = context.Authentication.User,
                    From = transaction.From == null ? null : transaction.From.User + "@" + transaction.From.Host,
                    To = transaction.To.Select(t => t.User + "@" + t.Host).ToList(),
                    Text = Encoding.UTF8.GetString(bytes),
                };
                var message = MimeKit.MimeMessage.Load(new MemoryStream(bytes));
                mail.Subject = message.Subject;
                mail.Body = message.TextBody;
                lock (host.Mails) host.Mails.Add(mail);
                Received?.Invoke(mail);
                return Task.FromResult(SmtpResponse.Ok);
            }
        }

        /// <summary>Accepts the sender's login (any user with a password), as the app's mail account.</summary>
        sealed class Login : UserAuthenticator
        {
            public override Task<bool> AuthenticateAsync(ISessionContext context, string user, string password, CancellationToken cancellationToken) =>
                Task.FromResult(!string.IsNullOrEmpty(user) && !string.IsNullOrEmpty(password));
        }
    }
}
