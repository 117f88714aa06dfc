/*
 * Holds two house numbers, rahuhosue and ketuhouse, with kaalsarpname and three further text
 * strings.
 */
namespace torsaTro.AstroClasses
{
    public class kaalsarpprediction
    {
        public int rahuhosue { get; set; }
        public int ketuhouse { get; set; }
        public string kaalsarpname { get; set; }
        public string descriptioengn { get; set; }
        public string descriptiohin { get; set; }
        public string descriptioemar { get; set; }
    }
}
