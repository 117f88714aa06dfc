using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;
using torsaTro.Models;
using Xamarin.Essentials;

namespace torsaTro.Gen_Classes
{
    /// <summary>
    /// Where a user's birth records are kept on the device (one folder per group under
    /// torsatrofile, the group list in torsatrofoldersfile), and the first load of them from the
    /// server.
    /// </summary>
    public static class clsAPItorsatromethods
    {
        static readonly string basefolder = FileSystem.AppDataDirectory;

        public static string userdataFolder = basefolder;
        public static string offlineDataFolder = Path.Combine(basefolder, "offline");
        public static string torsatrofile = Path.Combine(basefolder, "torsatro");
        public static string torsatrofoldersfile = Path.Combine(basefolder, "torsatrofolders.txt");

        /// <summary>
        /// Points the folders at the user's own and makes them.
        /// </summary>
        public static void createUserTorsaTroFolder(string userid)
        {
            userdataFolder = Path.Combine(basefolder, userid);
            offlineDataFolder = Path.Combine(userdataFolder, "offline");
            torsatrofile = Path.Combine(userdataFolder, "torsatro");
            torsatrofoldersfile = Path.Combine(userdataFolder, "torsatrofolders.txt");
            Directory.CreateDirectory(userdataFolder);
            Directory.CreateDirectory(offlineDataFolder);
            Directory.CreateDirectory(torsatrofile);
        }

        /// <summary>
        /// Writes the group list to its file and makes a folder for each group.
        /// </summary>
        public static void createGroupfile(List<clsGroup> groups)
        {
            Directory.CreateDirectory(torsatrofile);
            File.WriteAllText(torsatrofoldersfile, JsonConvert.SerializeObject(groups));
            foreach (var grp in groups)
            {
                if (!string.IsNullOrEmpty(grp.catid))
                    Directory.CreateDirectory(Path.Combine(torsatrofile, grp.catid));
            }
        }

        /// <summary>
        /// First run: sends no local records to the sync route, and keeps the groups, linked
        /// accounts and birth records the server answers with in Preferences.
        /// </summary>
        public static void loadDataInFirstRun(clsUserDetails userpref)
        {
            var data = new string[] { JsonConvert.SerializeObject(new List<torsatro>()), JsonConvert.SerializeObject(userpref) };
            string responseSync = clsApi.webResponsePost(JsonConvert.SerializeObject(data), "https://api.birthsync.example/bd/synclocalData");
            if (clsApi.chkErrstatus(responseSync)[0] == "1")
            {
                var alldt = JsonConvert.DeserializeObject<Dictionary<string, string>>(JsonConvert.DeserializeObject<string[]>(responseSync)[1]);
                Preferences.Set("BDCategory", alldt["Groups"]);
                Preferences.Set("userAccountLinked", alldt["linkedAccount"]);
                Preferences.Set("BDLIST", alldt["AllTorsatro"]);
                userpref.lastSyncedDate = DateTime.Now;
                Preferences.Set("LoginCredential", JsonConvert.SerializeObject(userpref));
            }
        }
    }
}
