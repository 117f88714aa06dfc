namespace torsaTro.Models
{
    /// <summary>
    /// Status of a birth record as the sync code reads it: 0 a record of the user's own,
    /// 1 updated, 2 deleted, 3 access withdrawn, 5 access granted by a linked user.
    /// </summary>
    public enum bdstatus
    {
        active = 0,
        updated = 1,
        deleted = 2,
        accessRemoved = 3,
        accessGranted = 5
    }
}
