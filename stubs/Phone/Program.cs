// Stand-in for the phone: starts the server stand-in, sets up the headless platform and starts the
// app as a phone's app host does (`new App()`), then shows the text screen on standard input/output.
using ApiServer;
using Xamarin.Forms;

namespace Phone
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            var server = ApiServerHost.Start(Environment.GetEnvironmentVariable("TORSATRO_API") ?? "http://127.0.0.1:0");
            HeadlessPlatform.Setup(server.Url);
            Console.WriteLine("(server stand-in on " + server.Url + ")");
            var mail = MailServer.MailServerHost.Start(torsaTro.clsSetting.SmtpPort);
            Console.WriteLine("(mail stand-in on 127.0.0.1:" + mail.Port + ")");
            // Environment.Exit (the app's Exit) ends the process: the screen tells that the app ended.
            AppDomain.CurrentDomain.ProcessExit += (s, e) => Console.WriteLine("(the app has ended)");
            HeadlessPlatform.Loop.BeginInvoke(() =>
            {
                var app = new torsaTro.App();
                app.SendStart();
            });
            HeadlessPlatform.Screen.Run(Console.In, Console.Out);
            // the app's process ends with its screen, as a phone app's does
            Environment.Exit(0);
        }
    }
}
