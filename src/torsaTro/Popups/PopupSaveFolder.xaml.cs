/*
 * A popup where the user picks a group for a file they are saving, types the file name, and can
 * add, rename or delete groups. Groups come from the shared cache clsGen.FolderCategory, and the
 * picker pkrapps filters which of them are shown in lstfoldernames. Changes to groups are posted
 * to the server with the credential of the account that owns the group. The list is then rebuilt
 * from the cache through reassignListItemSource. Callers await PopupClosedTask, then read save and
 * Filename.
 */
using torsaTro.Gen_Classes;
using torsaTro.Interfaces;
using Newtonsoft.Json;
using Rg.Plugins.Popup.Pages;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace torsaTro.Popups
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class PopupSaveFolder : PopupPage, INotifyPropertyChanged
	{
		TaskCompletionSource<string> taskCompletionSource;
		/// <summary>
		/// Completes with "Cancel" from the cancel button, or with the chosen group's catid from
		/// btnSave_Click.
		/// </summary>
		public Task<string> PopupClosedTask => taskCompletionSource.Task;
		/// <summary>
		/// Set by lstFolders_SelectionChanged. Save, rename and delete all act on this group and
		/// refuse to run while it is null.
		/// </summary>
		public clsGroup selecteditem;
		string jsonlogincredential;
		/// <summary>
		/// Set to true only after both checks in btnSave_Click pass, so the caller can tell a save
		/// from a cancel.
		/// </summary>
		public bool save = false;
		public string Filename = "";
		string folderpath = "";
		private ObservableCollection<clsGroup> _lstfoldernames;
		/// <summary>
		/// Raises PropertyChanged on every assignment so the bound list refreshes whenever
		/// reassignListItemSource builds a new collection.
		/// </summary>
		public ObservableCollection<clsGroup> lstfoldernames
		{
			get { return _lstfoldernames; }
			set {
				_lstfoldernames = value;
				OnPropertyChanged("lstfoldernames");
			}
		}
		private List<Pages.linkedAccounts> _linkedAccounts;
		public List<Pages.linkedAccounts> linkedAccounts
		{
			get { return _linkedAccounts; }
			set
			{
				_linkedAccounts = value;
			}
		}
		public PopupSaveFolder(string filename)
		{
			InitializeComponent();
			this.BindingContext = this;
			linkedAccounts = clsGen.getUserLinkAccByPref();
			folderpath = clsAPItorsatromethods.torsatrofile;
			taskCompletionSource = new TaskCompletionSource<string>();
            jsonlogincredential = JsonConvert.SerializeObject(App.userdet);
			// Reloads groups from preferences only when the shared cache is null or empty, so a
			// filled cache from earlier use is kept.
			if (clsGen.FolderCategory == null || clsGen.FolderCategory.Count <= 0)
			{
				clsGen.FolderCategory = clsGen.getGroupByPref();
			}
			loadAppsPicker();
			entFileName.Text = filename;
			DependencyService.Get<IActivityIndicator>().HideLoadingPage();
		}
		private async void startIndicator()
		{
			await Task.Delay(50);
			DependencyService.Get<IActivityIndicator>().ShowLoadingPage("Loading...");
		}
		private void loadAppsPicker()
		{
			// After these inserts, index 0 is "ALL" (every cached group) and index 1 is the
			// signed-in user. Index 2 and later are the linked accounts from preferences.
			linkedAccounts.Insert(0, new Pages.linkedAccounts() { AppName = "ALL" });
			linkedAccounts.Insert(1, new Pages.linkedAccounts() { AppName = "Kundli Chakra 2023", userid = clsGen.userid, Token = clsGen.Token,email=clsGen.email,publickey=clsGen.publickey });
			pkrapps.ItemsSource = linkedAccounts;
			pkrapps.SelectedIndex = 0;
		}
		void Button_Clicked(System.Object sender, System.EventArgs e)
		{
			taskCompletionSource.TrySetResult("Cancel");
			Rg.Plugins.Popup.Services.PopupNavigation.Instance.PopAsync(true);
		}

		void btnSave_Click(System.Object sender, System.EventArgs e)
		{
			if (selecteditem == null)
			{
				DependencyService.Get<IToastMessage>().Show("Select Group", true);
				return;
			}
			if (String.IsNullOrEmpty(entFileName.Text))
			{
				DependencyService.Get<IToastMessage>().Show("Enter File Name", true);
				return;
			}
			save = true;
			Filename = entFileName.Text;
			// The task is completed before the popup is popped, so an awaiting caller already sees
			// save and Filename set. TrySetResult ignores any later completion.
			taskCompletionSource.TrySetResult(selecteditem.catid);
			try
			{
				Rg.Plugins.Popup.Services.PopupNavigation.Instance.PopAsync(true);
			}
			catch (Exception)
			{

			}
		}

		private void Button_Clicked_1(object sender, EventArgs e)
		{

		}

		private void lstFolders_ItemTapped(object sender, ItemTappedEventArgs e)
		{

		}
		public event PropertyChangedEventHandler PropertyChanged;
		public virtual void OnPropertyChanged([CallerMemberName] string propertyname = null)
		{
			PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyname));
		}

		private void lstFolders_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			selecteditem = (torsaTro.Gen_Classes.clsGroup)((CollectionView)sender).SelectedItem;
		}

		private async void addFolder_tapped(object sender, EventArgs e)
		{
			if (!clsGen.NetConnected)
			{
				await DisplayAlert("Kundli Chakra 2023", "Internet Connection Required to create category", "OK");
				return;
			}
			// The add popup gets a copy of linkedAccounts, so changes it makes to its own list
			// leave this page's list unchanged.
			PopupAddFolder popup = new PopupAddFolder(false, new List<Pages.linkedAccounts>(linkedAccounts), "");
			await Rg.Plugins.Popup.Services.PopupNavigation.Instance.PushAsync(popup);
			try
			{
				var result = await popup.PopupClosedTask;
				if (popup.save)
				{
					string credential = "";
					Pages.linkedAccounts link = null;
					// At the add popup's picker index 0, the group is created under the signed-in
					// user. Otherwise the matching linked account's userid and Token are sent.
					if (popup.pkrapps.SelectedIndex == 0)
					{
						link = new Pages.linkedAccounts();
						link.userid = clsGen.userid;
						credential = JsonConvert.SerializeObject(App.userdet);
					}
					else
					{
						link = linkedAccounts.FirstOrDefault(x => x.userid == ((Pages.linkedAccounts)popup.pkrapps.SelectedItem).userid);
						credential = JsonConvert.SerializeObject(new Models.clsUserDetails() { Userid = link.userid, Token = link.Token });
						
					}
					var resultadd = clsApi.PostApijson("bd/addcat?newcat=" + result, credential, "https://api.birthchart.example/", false);
					try
					{
						// The server reply replaces the whole cache. If it cannot be deserialized,
						// a toast is shown and the list is still rebuilt from the existing cache.
						torsaTro.Gen_Classes.clsGen.FolderCategory = JsonConvert.DeserializeObject<List<torsaTro.Gen_Classes.clsGroup>>(resultadd);
					}
					catch (Exception)
					{
						DependencyService.Get<IToastMessage>().Show("Error While Adding Group", true);
					}
					reassignListItemSource();
				}
			}
			catch (Exception ex) { DisplayAlert("Error", ex.Message, "Ok"); }
		}
		private async void editGroupName_tapped(object sender, EventArgs e)
		{
			if (!clsGen.NetConnected)
			{
				await DisplayAlert("Kundli Chakra 2023", "Internet Connection Required to create category", "OK");
				return;
			}
			if (selecteditem!=null)
			{
				PopupAddFolder popup = new PopupAddFolder(true, null, "");
				await Rg.Plugins.Popup.Services.PopupNavigation.Instance.PushAsync(popup);
				try
				{
					var result = await popup.PopupClosedTask;
					if (popup.save)
					{
						string credential = "";
						Pages.linkedAccounts link = null;
						// Index 1 is the signed-in user's entry, so App.userdet is sent. Otherwise
						// the owner of the selected group is looked up in linkedAccounts to supply
						// its token.
						if (pkrapps.SelectedIndex == 1)
						{
							link = new Pages.linkedAccounts();
							link.userid = clsGen.userid;
							credential = JsonConvert.SerializeObject(App.userdet);
						}
						else
						{
							link = linkedAccounts.FirstOrDefault(x => x.userid == selecteditem.userid);
							credential = JsonConvert.SerializeObject(new Models.clsUserDetails() { Userid = link.userid, Token = link.Token });
						}
						var resultedit = clsApi.PostApijson("bd/editcat?newcatname=" + result + "&oldcat=" + selecteditem.catname, credential, "https://api.birthchart.example/", false);
						if (resultedit.Contains("Successfull"))
						{
							// On a reply containing "Successfull", only the cached group with the
							// same catid and userid is renamed locally, without reloading from the
							// server.
							clsGen.FolderCategory.FirstOrDefault(x => x.catid == selecteditem.catid && x.userid == selecteditem.userid).catname = result;
							reassignListItemSource();
						}
					}
				}
				catch (Exception)
				{
					
				}
			}
			else
			{
				DependencyService.Get<IToastMessage>().Show("Select Group to Edit", true);
			}
		}
		/// <summary>
		/// Does nothing while the picker has no selection.
		/// </summary>
		void reassignListItemSource()
		{
			if (pkrapps.SelectedItem != null)
			{
				if (pkrapps.SelectedIndex == 0)
				{
					lstfoldernames = new ObservableCollection<clsGroup>(torsaTro.Gen_Classes.clsGen.FolderCategory);
				}
				else
				{
					var link = (torsaTro.Pages.linkedAccounts)pkrapps.SelectedItem;
					// Groups are sorted by catname descending and then reversed, so the chosen
					// account's groups appear in ascending name order.
					lstfoldernames = new ObservableCollection<clsGroup>(torsaTro.Gen_Classes.clsGen.FolderCategory.Where(x => x.userid == link.userid).OrderByDescending(x=>x.catname).Reverse().ToList());
				}
			}
		}
		private async void DeleteGroup_Tapped(object sender, EventArgs e)
		{
			if (!clsGen.NetConnected)
			{
				await DisplayAlert("Kundli Chakra 2023", "Internet Connection Required to create category", "OK");
				return;
			}
			// Deletion is refused when the shown list holds one group or fewer. For example, an
			// account with a single group cannot delete it.
			if (lstfoldernames.Count <= 1)
			{
				DependencyService.Get<IToastMessage>().Show("Atleast one Group should be available.", true);
				return;
			}
			if (selecteditem == null)
			{
				DependencyService.Get<IToastMessage>().Show("Select Group to Delete", true);
				return;
			}
			if (await DisplayAlert("Kundli Chakra 2023", "Are You Sure? You want to delete All Torsatro Saved in " + selecteditem.catname+ " Group", "Delete", "No"))
			{
				string credential = "";
				if(pkrapps.SelectedIndex==1)
                {
					credential = JsonConvert.SerializeObject(App.userdet);
                }
				else
                {
					Pages.linkedAccounts link = null;
					link = linkedAccounts.FirstOrDefault(x => x.userid == selecteditem.userid);
					credential = JsonConvert.SerializeObject(new Models.clsUserDetails() { Userid = link.userid, Token = link.Token });
				}
				// The group is removed from the cache only when the reply contains "Successful".
				if (clsApi.PostApijson("bd/delgroup?catname=" + selecteditem.catname, credential, "https://api.birthchart.example/", false).Contains("Successful"))
				{
					clsGen.FolderCategory.Remove(selecteditem);
					reassignListItemSource();
					DependencyService.Get<IToastMessage>().Show("Delete Successfully");
				}
				// The group file is rewritten from the cache whether or not the server reported
				// success.
				clsAPItorsatromethods.createGroupfile(clsGen.FolderCategory);
			}
		}

        /// <summary>
        /// Each picker change rebuilds the shown list for the newly chosen account or for "ALL".
        /// </summary>
        private void pkrapps_SelectedIndexChanged(object sender, EventArgs e)
        {
			reassignListItemSource();
        }
    }
}
