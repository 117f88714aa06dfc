/*
 * Holds a subject, a body text and a list of birth detail strings, with no behavior.
 */
using System.Collections.Generic;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace JALLELIN.Models
{
    public class XmlContent
    {
        public string Subject { get; set; }
        public string Text { get; set; }
        public List<string> BirthDetails  { get; set; }

    }
}
