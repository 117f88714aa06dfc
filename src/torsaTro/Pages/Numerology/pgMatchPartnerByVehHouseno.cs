/*
 * Hosts two tabs, house number first and vehicle number second. The vehicle tab is a pgHouse set
 * to vehicle labels, so both tabs run the same check.
 */
using torsaTro.Gen_Classes;
using Xamarin.Forms;

namespace torsaTro.Pages.Numerology
{
    /// <summary>
    /// House-number and vehicle-number compatibility, one tab each.
    /// </summary>
    public class pgMatchPartnerByVehHouseno : TabbedPage
    {
        public pgMatchPartnerByVehHouseno()
        {
            Title = clsLanguage.getLanguageString("House & Vehicle Compatibility");
            Children.Add(new pgHouse { Title = clsLanguage.getLanguageString("House No") });
            Children.Add(new pgMatchVehicle { Title = clsLanguage.getLanguageString("Vehicle No") });
        }
    }
}
