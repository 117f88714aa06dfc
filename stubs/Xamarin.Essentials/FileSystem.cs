// Stand-in for Xamarin.Essentials.FileSystem: the app's data folder on this machine.
using System;
using System.IO;

namespace Xamarin.Essentials
{
    public static class FileSystem
    {
        // TORSATRO_DATA when set, else a torsaTro folder under the user's local application data.
        public static string AppDataDirectory
        {
            get
            {
                string dir = Environment.GetEnvironmentVariable("TORSATRO_DATA");
                if (string.IsNullOrEmpty(dir))
                    dir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), "torsaTro");
                Directory.CreateDirectory(dir);
                return dir;
            }
        }
    }
}
