// Stand-in for the app's remote services (the hosts in the app are placeholders): an ASP.NET Core
// app on a loopback URL that answers each route by its path, in the shape the app's code parses.
using System.Net;
using System.Net.Sockets;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.Extensions.Logging;

namespace ApiServer
{
    public sealed partial class ApiServerHost
    {
        public WebApplication App { get; private set; }
        public string Url { get; private set; }
        public Accounts Accounts { get; } = new Accounts();

        /// <summary>Starts the server on url; a port of 0 takes a free loopback port.</summary>
        public static ApiServerHost Start(string url = "http://127.0.0.1:0")
        {
            var uri = new Uri(url);
            int port = uri.Port == 0 ? FreePort() : uri.Port;
            var host = new ApiServerHost { Url = $"{uri.Scheme}://{uri.Host}:{port}" };
            var builder = WebApplication.CreateSlimBuilder();
            builder.Logging.ClearProviders();
            builder.WebHost.UseUrls(host.Url);
            host.App = builder.Build();
            Routes.Map(host.App, host);
            host.App.StartAsync().GetAwaiter().GetResult();
            return host;
        }

        public void Stop() => App.StopAsync().GetAwaiter().GetResult();

        static int FreePort()
        {
            var l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            int port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            return port;
        }
    }
}
