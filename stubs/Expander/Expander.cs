// Stand-in for the Expander that Xamarin.Forms 4.8 held (5.0 and the served packages have none).
using Xamarin.Forms;

[assembly: XmlnsDefinition("http://xamarin.com/schemas/2014/forms", "Xamarin.Forms")]

namespace Xamarin.Forms
{
    public class Expander : StackLayout
    {
    }
}
