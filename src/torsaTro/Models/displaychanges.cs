using System;

namespace torsaTro.Models
{
    /// <summary>
    /// One changed birth record, as listed to the user after a sync.
    /// </summary>
    public class displaychanges
    {
        public string Name { get; set; }
        public string Id { get; set; }
        public string Token { get; set; }
        public string Userid { get; set; }
        public int status { get; set; }
        public string filePath { get; set; }
        public DateTime lastUpdatedt { get; set; }
    }
}
