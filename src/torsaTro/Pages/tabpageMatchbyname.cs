using System.Collections.Generic;
using Xamarin.Forms;

namespace torsaTro.Pages
{
    /// <summary>
    /// Match by name result: one tab per entry of the service's reply, titled with its key and
    /// showing its text.
    /// </summary>
    public class tabpageMatchbyname : TabbedPage
    {
        public tabpageMatchbyname(Dictionary<string, string> dictres)
        {
            foreach (var item in dictres)
            {
                pgMatchbynameCompatibility pg = new pgMatchbynameCompatibility() { Title = item.Key };
                pg.appear(item.Value);
                Children.Add(pg);
            }
        }
    }
}
