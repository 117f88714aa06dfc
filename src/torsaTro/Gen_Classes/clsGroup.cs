namespace torsaTro.Gen_Classes
{
    /// <summary>
    /// A folder (category) of birth records.
    /// </summary>
    public class clsGroup
    {
        public string catid { get; set; }
        public string catname { get; set; }
        public string userid { get; set; }
        public Xamarin.Forms.Color color { get; set; }
    }
}
