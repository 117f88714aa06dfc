namespace torsaTro.Pages.Numerology
{
    /// <summary>
    /// Vehicle-number compatibility: pgHouse's check (number total against the life path and
    /// birth numbers) with vehicle labels.
    /// </summary>
    public class pgMatchVehicle : pgHouse
    {
        public pgMatchVehicle()
        {
            setNumberKind("Vehicle");
        }
    }
}
