// Stand-in for the app's remote services: `dotnet run --project stubs/ApiServer [url]`.
namespace ApiServer
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            var url = args.Length > 0 ? args[0] : "http://127.0.0.1:5080";
            var host = ApiServerHost.Start(url);
            Console.WriteLine("ApiServer listening on " + host.Url);
            host.App.WaitForShutdown();
        }
    }
}
