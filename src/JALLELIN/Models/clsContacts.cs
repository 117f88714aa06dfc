using System.Collections.Generic;

namespace JALLELIN.Models
{
    /// <summary>
    /// One device contact as the contacts popup lists it.
    /// </summary>
    public class clsContacts
    {
        public string Name { get; set; }
        public List<string> Emails { get; set; }
        public List<string> PhoneNumbers { get; set; }
        public bool blnKundli { get; set; }
    }
}
