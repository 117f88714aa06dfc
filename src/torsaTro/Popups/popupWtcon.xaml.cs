using System;
using System.Threading.Tasks;
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms.Xaml;

namespace torsaTro.Popups
{
	/// <summary>
	/// Asks whether the war/summer time correction found for a place is applied (searchplace).
	/// </summary>
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class popupWtcon : PopupPage
	{
		TaskCompletionSource<string> taskCompletionSource = new TaskCompletionSource<string>();
		/// <summary>
		/// Completes with "Apply" or "No".
		/// </summary>
		public Task<string> PopupClosedTask => taskCompletionSource.Task;

		public popupWtcon()
		{
			InitializeComponent();
		}

		void btnApply_Clicked(object sender, EventArgs e)
		{
			taskCompletionSource.TrySetResult("Apply");
			Rg.Plugins.Popup.Services.PopupNavigation.Instance.PopAsync(true);
		}

		void btnNo_Clicked(object sender, EventArgs e)
		{
			taskCompletionSource.TrySetResult("No");
			Rg.Plugins.Popup.Services.PopupNavigation.Instance.PopAsync(true);
		}
	}
}
