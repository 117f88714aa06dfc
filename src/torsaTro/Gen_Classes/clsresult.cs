namespace torsaTro.Gen_Classes
{
    /// <summary>
    /// One row of a numerology match list: what was entered, its number and the marks.
    /// </summary>
    public class clsresult
    {
        public string Name { get; set; }
        public string No { get; set; }
        public string Result { get; set; }
        public string Result1 { get; set; }
    }
}
