/*
 * Screen for composing a message with optional attached torsatro records. Attachments live in the
 * static bdAddedLst, which AddBD and AddListOfBirthDetails fill and btnDelete_Clicked shrinks. The
 * list view is rebound after each change. On send, blnChecks validates the fields, then the text,
 * subject and attachment ids are serialized as JSON and nested inside a clsMessageData. That
 * object is posted, and the reply decides which alert is shown.
 */
using torsaTro.Models;
using torsaTro.Pages;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using JALLELIN.Models;
using torsaTro.Gen_Classes;
using Newtonsoft.Json;
using JALLELIN.Popups;
using torsaTro;
using JALLELIN.Popups.Message;

namespace JALLELIN.Pages.MessagingPages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class pgNewMessage : ContentPage
    {
        TaskCompletionSource<string> taskCompletionSource;
        public torsatro bd;
        /// <summary>
        /// Static, so attached records outlive this page instance until the message is sent (or they
        /// are removed); AddListOfBirthDetails can replace it with the caller's list.
        /// </summary>
        public static List<torsatro> bdAddedLst = new List<torsatro>();
        public pgNewMessage()
        {
            InitializeComponent();
        }
        protected override async void OnAppearing()
        {
            base.OnAppearing();
            // A new source is made on every appearance, so PopupClosedTask hands out the task from
            // the most recent appearance.
            taskCompletionSource = new TaskCompletionSource<string>();
            await clsGen.startindicator();

            clsGen.stopindicator();
        }
        /// <summary>
        /// Valid only after OnAppearing has run, because the field is null until then.
        /// </summary>
        public Task<string> PopupClosedTask => taskCompletionSource.Task;
        public void AddBD(torsatro bd)
        {
            if (bd != null)
            {
                bdAddedLst.Add(bd);
                // Clearing ItemsSource first forces a rebind, since assigning the same list
                // reference again would not refresh the view.
                lvTorsatro.ItemsSource = null;
                lvTorsatro.ItemsSource = bdAddedLst;
            }
        }

        private async void btnSend_Clicked(object sender, EventArgs e)
        {
            if (await blnChecks())
            {
                var m = new clsMessageData
                {
                    Sender = App.userdet.Userid,
                    Receiver = entTo.Text,
                    
                };
                var content = new XmlContent
                {
                    Text = ediText.Text,
                    Subject = Subject.Text,
                    BirthDetails=bdAddedLst.Select(x=>x.torsatroId).ToList()
                };
                var js = JsonConvert.SerializeObject(content, Formatting.Indented);

                // Content is a JSON string inside the outer JSON, so it arrives escaped, including
                // the newlines added by indented formatting.
                m.Content = js;
                var jscontent=JsonConvert.SerializeObject(m);

                var result = clsApi.PostApijson("contacts/sendMessage",jscontent, "https://api.service.example/", true);
                if (!string.IsNullOrEmpty(result))
                {
                    // Success is recognized only by a case-insensitive substring match; any other
                    // non-empty reply is shown verbatim.
                    if (result.ToLower().Contains("message sent successfully")) {
                        // the next message starts with nothing attached
                        bdAddedLst = new List<torsatro>();
                        lvTorsatro.ItemsSource = bdAddedLst;
                        await this.DisplayAlert("Kundli Chakra 2023", "Message Sent Successfully", "OK");
                    }
                    else
                    {
                        await this.DisplayAlert("Kundli Chakra 2023", result, "Return");
                    }
                }
                else
                {
                    await this.DisplayAlert("Kundli Chakra 2023", "Something Went Wrong", "Return");
                }
                
            }
        }

        private void btnCancel_Clicked(object sender, EventArgs e)
        {

        }

        private async void btnAdd_Clicked(object sender, EventArgs e)
        {
            // Attaching requires the "LoginCredential" preference key; without it the login page
            // is pushed and the topmost popup, if any, is closed.
            if (Preferences.ContainsKey("LoginCredential"))
            {
                await clsGen.startindicator();
                // The popup receives this page through msgPage.
                await PopupNavigation.Instance.PushAsync(new popupOpenBD("") { msgPage = this }, true);

                clsGen.stopindicator();
            }
            else
            {
                await Navigation.PushAsync(new loginuser(true));
                if (PopupNavigation.Instance.PopupStack.Count > 0)
                    await PopupNavigation.Instance.PopAsync(true);
            }
        }

        private void btnDelete_Clicked(object sender, EventArgs e)
        {
            try
            {
                // The tapped button's CommandParameter is expected to hold the row's torsatro; a
                // failed cast is swallowed and nothing is removed.
                var bt = (ImageButton)sender;
                var bd = (torsatro)bt.CommandParameter;
                if (bd != null)
                {
                    // Removes the first element equal to bd; if none matches, the list is
                    // unchanged.
                    bdAddedLst.Remove(bd);
                    lvTorsatro.ItemsSource = null;
                    lvTorsatro.ItemsSource = bdAddedLst;
                }
            }
            catch (Exception)
            { }

        }

        /// <summary>
        /// Fields are checked in order (recipient, subject, text), and only the first empty one is
        /// reported; whitespace-only text passes.
        /// </summary>
        private async Task<bool> blnChecks()
        {
            bool blnreturn = true;

            if (string.IsNullOrEmpty(entTo.Text))
            {
                await this.DisplayAlert("Kundli Chakra 2023", "Email or Phone is Empty", "OK");
                blnreturn = false;
            }
            else if (string.IsNullOrEmpty(Subject.Text))
            {
                await this.DisplayAlert("Kundli Chakra 2023", "Subject is Empty", "OK");
                blnreturn = false;
            }
            else if (string.IsNullOrEmpty(ediText.Text))
            {
                await this.DisplayAlert("Kundli Chakra 2023", "Content is Empty", "OK");
                blnreturn = false;
            }

            return blnreturn;
        }

        public void AddListOfBirthDetails(List<torsatro> bdLst)
        {
            // An empty list is ignored, keeping current attachments. A null list throws.
            if (bdLst.Count() > 0)
            {
                // The caller's list becomes the shared static list by reference, so later adds and
                // deletes modify that same list.
                bdAddedLst = bdLst;
                lvTorsatro.ItemsSource = bdLst;
            }
        }
    }
}
