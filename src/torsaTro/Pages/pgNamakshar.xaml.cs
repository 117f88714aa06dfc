using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace torsaTro.Pages
{    
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class pgNamakshar : ContentPage
    {
        /// <summary>
        /// Only the XAML layout loads; this page takes no data.
        /// </summary>
        public pgNamakshar()
        {
            InitializeComponent();
        }
    }
}
