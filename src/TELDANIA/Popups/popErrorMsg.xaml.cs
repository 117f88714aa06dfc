/*
 * Shows a message popup whose text decides the visible button; each button closes the popup, then
 * exits the process or replaces the main page with a registration or login page. Awaiting
 * PopupClosedTask yields true once a button closes it.
 */
using Rg.Plugins.Popup.Pages;
using System;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
namespace TELDANIA.Popups {
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class popErrorMsg : PopupPage {
		/// <summary>
		/// Completed by ClosePopup and exposed through PopupClosedTask.
		/// </summary>
		TaskCompletionSource<bool> taskCompletionSource;
		string message;
		public Task<bool> PopupClosedTask
		{
			get { return taskCompletionSource.Task; }
		}
		public popErrorMsg(string Message)
		{
			InitializeComponent();
			taskCompletionSource = new TaskCompletionSource<bool>();
			message = Message;
			lbltitle.Text = "Kundli Chakra 2023";
			lblContent.Text = Message;
			SetVisibilityOfButton();
		}
		private void SetVisibilityOfButton() {
			// With a null message, button visibility stays as the XAML declares it.
			if (message != null) {
				// Case-insensitive match, so "Account Blocked" shows only Exit; any other text
				// shows only Cancel.
				if (message.ToLower().Contains("block")) {
					btnExit.IsVisible = true;
					btnCancel.IsVisible = false;
					btnVisitWeb.IsVisible = false;
				} else {
					btnExit.IsVisible = false;
					btnCancel.IsVisible = true;
					btnVisitWeb.IsVisible = false;
				}
			}
		}
		private void btnCancel_Clicked(object sender, EventArgs e)
		{
			ClosePopup();
			loadloginpage();
		}
		private void btnVisitWeb_Clicked(object sender, EventArgs e)
		{
			Device.OpenUri(new Uri("https://www.example-vendor.example/Home/"));
			ClosePopup();
			loadloginpage();
		}
		private void btnExit_Clicked(object sender, EventArgs e)
		{
			ClosePopup();
			Environment.Exit(0);
		}
		private void loadloginpage() {
			// Any message containing "register" in any case leads to registration; otherwise
			// login.
			if ((message.ToLower()).Contains("register")) {
				Application.Current.MainPage = new NavigationPage(new torsaTro.Pages.registeruser());
			} else {
				Application.Current.MainPage = new NavigationPage(new torsaTro.Pages.loginuser(false));
			}
		}
		private void ClosePopup()
		{
			try
			{
				// A second SetResult throws InvalidOperationException; the catch still pops the
				// popup.
				taskCompletionSource.SetResult(true);
				Rg.Plugins.Popup.Services.PopupNavigation.Instance.PopAsync();
			}
			catch (InvalidOperationException)
			{
				Rg.Plugins.Popup.Services.PopupNavigation.Instance.PopAsync();
			}
		}
	}
}
