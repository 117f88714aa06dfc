using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using torsaTro.Models;
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms.Xaml;

namespace torsaTro_Lordenex.Popups
{
	/// <summary>
	/// Lists the records the server marked deleted during a sync and asks whether they are
	/// removed from this device too (openTorsatro, popupOpenBD).
	/// </summary>
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class deleteConfirmation : PopupPage
	{
		TaskCompletionSource<bool> taskCompletionSource = new TaskCompletionSource<bool>();
		/// <summary>
		/// Completes with true for Delete, false for No or for closing it by background tap or back.
		/// </summary>
		public Task<bool> PopupClosedTask => taskCompletionSource.Task;

		public deleteConfirmation(List<torsatro> lstbd)
		{
			InitializeComponent();
			lstTorsatro.ItemsSource = lstbd;
		}

		void btnDelete_Clicked(object sender, EventArgs e)
		{
			taskCompletionSource.TrySetResult(true);
			Rg.Plugins.Popup.Services.PopupNavigation.Instance.PopAsync(true);
		}

		void btnNo_Clicked(object sender, EventArgs e)
		{
			taskCompletionSource.TrySetResult(false);
			Rg.Plugins.Popup.Services.PopupNavigation.Instance.PopAsync(true);
		}
		protected override bool OnBackButtonPressed()
		{
			taskCompletionSource.TrySetResult(false);
			return base.OnBackButtonPressed();
		}
		protected override bool OnBackgroundClicked()
		{
			if (CloseWhenBackgroundIsClicked)
				taskCompletionSource.TrySetResult(false);
			return base.OnBackgroundClicked();
		}
	}
}
