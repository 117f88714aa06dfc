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
		/// <summary>
		/// Links another account of this app (popupAppAccount): the service checks its e-mail and
		/// token, keeps the link and answers the account's user id; each sync then answers the link
		/// with that account's groups and records. Kept in Preferences "userAccountLinked".
		/// </summary>
		private async void linkAccount_Tapped(object sender, EventArgs e)
		{
			var pop = new torsaTro.Popups.popupAppAccount(new List<torsaTro.Popups.clsApps> { new torsaTro.Popups.clsApps { AppName = clsGen.appname, publickey = clsGen.publickey } });
			await PopupNavigation.Instance.PushAsync(pop);
			if (await pop.PopupClosedTask == "Ok")
			{
				var data = new string[] { JsonConvert.SerializeObject(pop.selectedApp), JsonConvert.SerializeObject(torsaTro.App.userdet) };
				var status = torsaTro.clsApi.chkErrstatus(torsaTro.clsApi.webResponsePost(JsonConvert.SerializeObject(data), "https://api.birthsync.example/bd/linkAccount"));
				if (status[0] != "1")
				{
					DependencyService.Get<torsaTro.Interfaces.IToastMessage>().Show(status[1]);
					return;
				}
				pop.selectedApp.userid = status[1];
				var linked = clsGen.getUserLinkAccByPref();
				linked.Add(pop.selectedApp);
				Preferences.Set("userAccountLinked", JsonConvert.SerializeObject(linked));
			}
		}
	}
}
