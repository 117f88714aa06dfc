/*
 * A topic inside a category, with t-prefixed and r-prefixed strings for each language suffix, so
 * every language appears twice.
 */
namespace torsaTro.Models
{
    public class clsTopicRem
    {
        public string catid { get; set; }
        /// <summary>
        /// tid names the topic, and catid ties it to a category such as one described by CatRem.
        /// </summary>
        public string tid { get; set; }
        public string thindi { get; set; }
        public string tmarathi { get; set; }
        public string tenglish { get; set; }
        public string tpunjabi { get; set; }
        public string tkannada { get; set; }
        public string ttamil { get; set; }
        public string rHindi { get; set; }
        public string rMarathi { get; set; }
        public string rEnglish { get; set; }
        public string rPunjabi { get; set; }
        public string rKannada { get; set; }
        public string rTamil { get; set; }
    }
}
