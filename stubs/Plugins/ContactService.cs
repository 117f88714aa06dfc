// Stand-in for Plugin.ContactService: the phone's contacts are read from contacts.json in the app data folder.
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Plugin.ContactService.Shared;
using Xamarin.Essentials;

namespace Plugin.ContactService.Shared
{
    public class Contact
    {
        public string Name { get; set; }
        public List<string> Emails { get; set; } = new List<string>();
        public List<string> Numbers { get; set; } = new List<string>();
    }
}

namespace Plugin.ContactService
{
    public class ContactServiceImplementation
    {
        // A JSON list of {Name, Emails, Numbers}; with no file the phone has no contacts.
        public Task<IList<Contact>> GetContactListAsync()
        {
            string path = Path.Combine(FileSystem.AppDataDirectory, "contacts.json");
            IList<Contact> contacts = File.Exists(path)
                ? JsonConvert.DeserializeObject<List<Contact>>(File.ReadAllText(path)) ?? new List<Contact>()
                : new List<Contact>();
            return Task.FromResult(contacts);
        }
    }

    public static class CrossContactService
    {
        public static ContactServiceImplementation Current { get; } = new ContactServiceImplementation();
    }
}
