namespace torsaTro.Models
{
    /// <summary>
    /// Three chart layouts; Northern is 0, so it is the default value.
    /// </summary>
    public enum chartstyle { Northern = 0, South = 1, Bangla = 2 }
}
