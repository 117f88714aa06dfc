/*
 * Code-behind for a tabbed page; its constructor only builds the page declared in XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace torsaTro.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class planetposition : TabbedPage
    {
        public planetposition()
        {
            
            InitializeComponent();
        }
    }
}
