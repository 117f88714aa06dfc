/*
 * Shows a compatibility result: the constructor marks this page as current in shared state, then
 * appear sets a localized heading and shows the given text unchanged.
 */
using torsaTro.Gen_Classes;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace torsaTro.Pages
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class pgMatchbynameCompatibility : ContentPage
	{
		public pgMatchbynameCompatibility()
		{
			InitializeComponent();
			clsGen.CurrentPage = "pgMatchbynameCompatibility";
		}
		public void appear(string res)
		{
			lblh.Text = clsLanguage.getLanguageString("Compatibility");
			lbltext.Text = res;
		}
	}
}
