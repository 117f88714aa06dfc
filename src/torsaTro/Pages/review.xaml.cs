/*
 * Builds the review page from its compiled XAML, then records "review" as the current page.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace torsaTro.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class review : ContentPage
    {
        public review()
        {
            InitializeComponent();
            // Runs only after InitializeComponent returns without throwing.
            torsaTro.Gen_Classes.clsGen.CurrentPage = "review";
        }
    }
}
