/*
 * Xamarin.Forms content view whose constructor builds its layout from compiled XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace torsaTro.ContentViews
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class bdInput : ContentView
	{
		public bdInput()
		{
			InitializeComponent();
		}
	}
}
