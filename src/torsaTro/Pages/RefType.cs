namespace torsaTro.Pages
{
    /// <summary>
    /// Thirteen implicitly numbered categories from self (0) to marriagedispute (12); inserting a
    /// member renumbers every member after it.
    /// </summary>
    public enum RefType
    {
        self,
        father,
        mother,
        brother,
        sister,
        child,
        Qualification,
        Service,
        Incident,
        legaldispute,
        foreigntour,
        marititalstatus,
        marriagedispute
    }
}
