/*
 * Xamarin.Forms content view whose layout comes entirely from its XAML, compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace torsaTro.ContentViews
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SubscriptionPlansPage : ContentView
    {
        public SubscriptionPlansPage()
        {
            // Builds the element tree declared in XAML; named elements stay null until this runs.
            InitializeComponent();
        }
    }
}
