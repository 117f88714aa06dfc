namespace torsaTro.Models
{
    /// <summary>
    /// Two abbreviation levels: Short is 0, which is also the default value, and VeryShort is 1.
    /// </summary>
    public enum ShortName { Short = 0, VeryShort = 1 }
}
