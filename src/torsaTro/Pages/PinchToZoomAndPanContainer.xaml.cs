/*
 * Code-behind for a content page whose constructor only loads its XAML-defined layout.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace torsaTro.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PinchToZoomAndPanContainer : ContentPage
	{
		public PinchToZoomAndPanContainer ()
		{
			InitializeComponent ();
		}
	}
}
