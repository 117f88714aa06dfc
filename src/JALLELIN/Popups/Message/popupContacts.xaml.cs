/*
 * Shows the device's contacts in a popup and hands a chosen one to the messaging page. On
 * appearing, it checks contact permission and shows a loading indicator. Only when permission is
 * granted does loadContacts read the device list, copy each contact's name, e-mails and numbers
 * into clsContacts models and bind them to lvContacts. Checking a contact's box shares to that
 * contact through msgTabs, which the caller must set beforehand.
 */
using Plugin.ContactService;
using Plugin.ContactService.Shared;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace JALLELIN.Popups.Message
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class popupContacts : PopupPage
    {
        public popupContacts()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Replaced wholesale by the contact service's result in loadContacts.
        /// </summary>
        IList<Contact> contactsCollect = new ObservableCollection<
            Plugin.ContactService.Shared.Contact>();
        IList<Contact> contactsFilter = new ObservableCollection<
            Plugin.ContactService.Shared.Contact>();
        private async void Closepopup_Click(object sender, EventArgs e)
        {
            // PopAllAsync closes every popup on the stack, not only this one.
            await PopupNavigation.Instance.PopAllAsync();
        }

        protected override async void OnAppearing()
        {
            base.OnAppearing();
            var  blnContacts = await torsaTro.Gen_Classes.clsGen.checkContactPermission();
            await torsaTro.Gen_Classes.clsGen.startindicator();
            DependencyService.Get<torsaTro.Interfaces.IActivityIndicator>().ShowLoadingPage("Getting Contacts from Device");
            if(blnContacts)
            {
                await loadContacts();
            }
            
            // Runs whether or not permission was granted, so a denial leaves an empty list instead
            // of a lingering loading page.
            torsaTro.Gen_Classes.clsGen.stopindicator();
        }


        protected override void OnDisappearing()
        {
            base.OnDisappearing();
        }


        async System.Threading.Tasks.Task loadContacts()
        {
            try
            {
                contactsCollect = await CrossContactService.Current.GetContactListAsync();
                // A null or empty result leaves lvContacts' ItemsSource untouched.
                if(contactsCollect != null && contactsCollect.Count > 0)
                {
                    DependencyService.Get<torsaTro.Interfaces.IActivityIndicator>().ShowLoadingPage("Loading Contacts to View");
                    var lstContacts = new List<Models.clsContacts>();
                    Random rdm = new Random();
                    foreach(var c in contactsCollect)
                    {
                        Models.clsContacts mdl = new Models.clsContacts();
                        mdl.Name = c.Name;
                        mdl.Emails = c.Emails;
                        mdl.PhoneNumbers = c.Numbers;
                        // Next() returns a value in [0, int.MaxValue), so about half the contacts
                        // get true; for example, 1,500,000,000 exceeds 1,073,741,823 and gives
                        // true.
                        mdl.blnKundli = rdm.Next() > int.MaxValue/2 ? true : false;
                        lstContacts.Add(mdl);
                    }
                    // The list is bound once, after all models are built.
                    lvContacts.ItemsSource = lstContacts;
                }

            }
            catch(Exception e)
            {

            }
        }

       
        
      
        /// <summary>The messaging page the chart is shared from.</summary>
        public JALLELIN.Pages.MessagingPages.TabMessaging msgTabs { get; set; }

        private async void chkSelect_CheckedChanged(object sender, CheckedChangedEventArgs e)
        {
            // A checked contact gets the chart: its e-mail, else its number, goes to the new
            // message with the chart attached.
            if (e.Value && ((CheckBox)sender).BindingContext is Models.clsContacts c && msgTabs != null)
            {
                // A contact with neither e-mails nor numbers passes null to ShareTo.
                msgTabs.ShareTo(c.Emails?.FirstOrDefault() ?? c.PhoneNumbers?.FirstOrDefault());
                await PopupNavigation.Instance.PopAllAsync();
            }
        }
    }
}
