// Stand-in for Xamarin.Essentials.Launcher: prints what the phone would open.
using System;
using System.Threading.Tasks;

namespace Xamarin.Essentials
{
    public static class Launcher
    {
        public static Task<bool> OpenAsync(string uri)
        {
            Console.WriteLine("Launcher: open " + uri);
            return Task.FromResult(true);
        }

        public static Task<bool> OpenAsync(Uri uri) => OpenAsync(uri.ToString());
    }
}
