/*
 * Shows a popup where the user picks an app, enters a token and user id, and links that account.
 * The caller awaits PopupClosedTask, which resolves to "Ok" or "Cancel", and reads selectedApp
 * after "Ok"; either button then pops the popup.
 */
using torsaTro.Interfaces;
using torsaTro.Pages;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using RestSharp;
using Rg.Plugins.Popup.Services;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace torsaTro.Popups {
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class popupAppAccount {
		/// <summary>
		/// Set only by link_Clicked, just before the task resolves to "Ok"; stays null after
		/// "Cancel".
		/// </summary>
		public Pages.linkedAccounts selectedApp;
		TaskCompletionSource<string> taskCompletionSource;
		List<clsApps> lstAllApps;
		public Task<string> PopupClosedTask {
			get {
				return taskCompletionSource.Task;
			}
		}
		public popupAppAccount() {
			InitializeComponent();

			taskCompletionSource = new TaskCompletionSource<string>();

		}

		public popupAppAccount(List<clsApps> lst) {
			InitializeComponent();

			taskCompletionSource = new TaskCompletionSource<string>();

			lstAllApps = lst;

			// The same list is kept in lstAllApps, and index 0 preselects the first app.
			pkrApps.ItemsSource = lst;
			pkrApps.SelectedIndex = 0;
		}

		private void cancel_Clicked(object sender, EventArgs e) {
			// TrySetResult returns false once a result exists, so a repeated tap neither resolves
			// again nor pops twice.
			if (!taskCompletionSource.TrySetResult("Cancel")) return;
			PopupNavigation.Instance.PopAsync(true);
		}

		private void link_Clicked(object sender, EventArgs e) {
			// With either field empty, only a toast is shown; the popup stays open and the task
			// stays pending.
			if (string.IsNullOrEmpty(enttoken.Text) || string.IsNullOrEmpty(entuserid.Text)) {
				DependencyService.Get<IToastMessage>().Show("Required Field Empty");
				return;
			}

			clsApps app = (clsApps)pkrApps.SelectedItem;

			selectedApp = new linkedAccounts() {
				AppName = app.AppName,
				publickey = app.publickey,
				linkDate = DateTime.Now,
				Token = enttoken.Text,
				email = entuserid.Text
			};

			if (!taskCompletionSource.TrySetResult("Ok")) return;
			PopupNavigation.Instance.PopAsync(true);

		}
	}

	public class clsApps {
		public string AppName { get; set; }
		public string publickey { get; set; }
	}
}
