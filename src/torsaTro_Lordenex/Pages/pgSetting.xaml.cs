using Plugin.StoreReview;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace torsaTro_Lordenex.Pages
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class pgSetting : ContentPage
	{
		public pgSetting()
		{
			this.InitializeComponent();
			// Set on construction, so it names this page even before it appears.
			torsaTro.Gen_Classes.clsGen.CurrentPage = "pgSetting";
		}
		private void TextCell_Tapped(object sender, EventArgs e)
		{
			Navigation.PushAsync(new pgHeaderFooterStng());
		}
	}
}
