using System.IO;
using Xamarin.Essentials;

namespace torsaTro.Gen_Classes
{
    /// <summary>
    /// Where the first-run data (language list and war-time tables) is kept on the device.
    /// </summary>
    public class clsURLs
    {
        public static string directorypath = Path.Combine(FileSystem.AppDataDirectory, "kc");
        public static string langfilepath = Path.Combine(directorypath, "language.txt");
        public static string Wartimefile = Path.Combine(directorypath, "wartime.txt");
    }
}
