/*
 * A carousel page that opens on its pghome child and jumps back to it whenever swipev raises
 * backpress.
 */
using torsaTro.Pages;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace torsaTro.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class HomeCarouselPage : CarouselPage
    {
        public HomeCarouselPage()
        {
            InitializeComponent();
            // This must follow InitializeComponent, which creates pghome from the XAML.
            this.SelectedItem = pghome;
            swipev.backpress += Swipev_backpress;
        }

        private void Swipev_backpress(object sender, EventArgs e)
        {
            this.CurrentPage = pghome;
        }
    }
}
