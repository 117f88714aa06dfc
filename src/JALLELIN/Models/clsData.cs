/*
 * Pairs a user id with a list of strings, which starts empty rather than null.
 */
using System.Collections.Generic;

namespace JALLELIN.Models
{
    public class clsData
    {
        public string userid { get; set; }
        public List<string> bidLst { get; set; } = new List<string>();
    }
}
