using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using torsaTro.Interfaces;
using torsaTro.Pages;
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace torsaTro.Popups
{
	/// <summary>
	/// Asks for a group name for PopupSaveFolder: a new group (with the account it goes under, in
	/// pkrapps) or a new name for the selected group (edit, no account list).
	/// </summary>
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class PopupAddFolder : PopupPage
	{
		TaskCompletionSource<string> taskCompletionSource = new TaskCompletionSource<string>();
		/// <summary>
		/// Completes with the group name; save says whether it was saved or cancelled.
		/// </summary>
		public Task<string> PopupClosedTask => taskCompletionSource.Task;
		public bool save = false;

		public PopupAddFolder(bool edit, List<linkedAccounts> accounts, string name)
		{
			InitializeComponent();
			lblTitle.Text = edit ? "Rename Group" : "Add Group";
			entGroupName.Text = name;
			if (accounts != null)
			{
				pkrapps.ItemsSource = accounts;
				pkrapps.SelectedIndex = 0;
			}
			else
			{
				pkrapps.IsVisible = false;
			}
		}

		void btnSave_Clicked(object sender, EventArgs e)
		{
			if (String.IsNullOrWhiteSpace(entGroupName.Text))
			{
				DependencyService.Get<IToastMessage>().Show("Enter Group Name", true);
				return;
			}
			save = true;
			taskCompletionSource.TrySetResult(entGroupName.Text);
			Rg.Plugins.Popup.Services.PopupNavigation.Instance.PopAsync(true);
		}

		void btnCancel_Clicked(object sender, EventArgs e)
		{
			taskCompletionSource.TrySetResult("");
			Rg.Plugins.Popup.Services.PopupNavigation.Instance.PopAsync(true);
		}
	}
}
