/*
 * Shows the default detail page and, on construction, writes its own name to the static
 * clsGen.CurrentPage.
 */
using torsaTro.Gen_Classes;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace torsaTro.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PageNavigationDetail : ContentPage
    {
        public PageNavigationDetail()
        {
            InitializeComponent();
            clsGen.CurrentPage = nameof(PageNavigationDetail);


        }
    }
}
