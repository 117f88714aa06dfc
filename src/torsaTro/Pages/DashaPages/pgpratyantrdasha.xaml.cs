using torsaTro.ContentViews;
using torsaTro.Gen_Classes;
using torsaTro.Models;
using Newtonsoft.Json;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace torsaTro.Pages.DashaPages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class pgpratyantrdasha : ContentPage
    {
        public pgpratyantrdasha()
        {
            InitializeComponent();
            // Records this page's type name as the current page when it is constructed, not when
            // it appears.
            clsGen.CurrentPage = GetType().Name;
        }

        protected override void OnAppearing()
        {
        }

    }
}
