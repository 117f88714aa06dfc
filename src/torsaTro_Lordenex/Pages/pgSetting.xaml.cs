using Plugin.StoreReview;
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Rg.Plugins.Popup.Services;
using torsaTro.Gen_Classes;
using Xamarin.Essentials;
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
		/// <summary>Links another account of this app (popupAppAccount); kept in Preferences "userAccountLinked".</summary>
		private async void linkAccount_Tapped(object sender, EventArgs e)
		{
			var pop = new torsaTro.Popups.popupAppAccount(new List<torsaTro.Popups.clsApps> { new torsaTro.Popups.clsApps { AppName = clsGen.appname, publickey = clsGen.publickey } });
			await PopupNavigation.Instance.PushAsync(pop);
			if (await pop.PopupClosedTask == "Ok")
			{
				var linked = clsGen.getUserLinkAccByPref();
				linked.Add(pop.selectedApp);
				Preferences.Set("userAccountLinked", JsonConvert.SerializeObject(linked));
			}
		}
	}
}
