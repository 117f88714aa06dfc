/*
 * Content view with no logic beyond loading its compiled XAML layout.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GARVOZA.ContentViews
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class vMMBasicDetails : ContentView
	{
		public vMMBasicDetails ()
		{
			InitializeComponent ();
		}
	}
}
