/*
 * Constructs a XAML-compiled content page whose constructor does nothing but load its layout
 * through InitializeComponent.
 */
using torsaTro.Gen_Classes;
using torsaTro.Models;
using Rg.Plugins.Popup.Extensions;
using Rg.Plugins.Popup.Services;
using System.Net.Http;
using System.Net.Http.Headers;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace torsaTro.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AskQuestions : ContentPage
    {
        public AskQuestions()
        {
            InitializeComponent();
        }
    }
}
