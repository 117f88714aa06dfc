namespace torsaTro.Models
{
    /// <summary>
    /// Three plan categories with explicit values 0, 1 and 2.
    /// </summary>
    public enum PlanCat { ADDONPDF = 0, ADDONPRINT = 1, VALIDITY = 2 }
}
