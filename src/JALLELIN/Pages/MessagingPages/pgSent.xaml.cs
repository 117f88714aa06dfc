/*
 * Shows the current user's sent messages in a list and lets the user open one. Each time the page
 * appears, a busy indicator is shown while loadInBoxes posts the user's id to the service and
 * binds the returned messages to lvSent. Selecting a message marks it read if needed, reports that
 * to the service, and opens it in a popup. Tapping a message also sends the read update, but it
 * works on a serialized copy of the item. SentLst is the state shared by these handlers:
 * loadInBoxes replaces it, and the handlers look up items in it.
 */
using Newtonsoft.Json;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace JALLELIN.Pages.MessagingPages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class pgSent : ContentPage
    {
        /// <summary>
        /// Holds the messages bound to lvSent. loadInBoxes swaps in a new instance on every load
        /// instead of changing this one.
        /// </summary>
        ObservableCollection<Models.clsMessageData> SentLst = new ObservableCollection<Models.clsMessageData>();
        public pgSent()
        {
            InitializeComponent();
            // XAML bindings on this page resolve against the page itself.
            this.BindingContext = this;
        }

        protected async override void OnAppearing()
        {
            base.OnAppearing();
            await torsaTro.Gen_Classes.clsGen.startindicator();
            DependencyService.Get<torsaTro.Interfaces.IActivityIndicator>()
             .ShowLoadingPage("Getting Contacts from Device");
            // Awaited, so the indicator is stopped only after the list has been rebound.
            await loadInBoxes();

            torsaTro.Gen_Classes.clsGen.stopindicator();
        }
        /// <summary>
        /// These are sample messages in the service's response format; they are not shown to users.
        /// The second one is unread and has default dates for read and received.
        /// </summary>
        string jsonTemp = @"[
    {
        ""Sender"": ""U330650"",
        ""Receiver"": ""U479473"",
        ""MsgID"": ""Msg333724"",
        ""Content"": ""Content is Here"",
        ""dtsent"": ""2024-09-02T14:24:38"",
        ""dtread"": ""2024-09-02T14:29:23"",
        ""dtRecieved"": ""2024-09-02T14:28:41"",
        ""blnRead"": true,
        ""blnDelSender"": false,
        ""blnDelReciver"": false,
        ""ReceiverName"": ""Demo Receiver"",
        ""SenderName"": ""DemoSender"",
        ""blnDeleteforReciver"": false
    },
    {
        ""Sender"": ""U330650"",
        ""Receiver"": ""U479473"",
        ""MsgID"": ""Msg7845656"",
        ""Content"": ""Content is Here"",
        ""dtsent"": ""2024-09-02T14:56:57"",
        ""dtread"": ""0001-01-01T00:00:00"",
        ""dtRecieved"": ""0001-01-01T00:00:00"",
        ""blnRead"": false,
        ""blnDelSender"": false,
        ""blnDelReciver"": false,
        ""ReceiverName"": ""Demo Receiver"",
        ""SenderName"": ""DemoSender"",
        ""blnDeleteforReciver"": false
    }
]";
        async Task loadInBoxes()
        {
            try
            {
                // The request body is a message with only Sender set to the current user's id, and
                // every other field keeps its default.
                string js = JsonConvert.SerializeObject(new Models.clsMessageData()
                {
                    Sender = torsaTro.App.userdet.Userid
                });
                var res = torsaTro.clsApi.PostApijson("contacts/Sent", js, "https://api.messaging-service.example/");
                // A response is used only if it is non-empty and contains the text "MsgID".
                // Anything else, including an empty list from the server, gives an empty list.
                if (!String.IsNullOrEmpty(res) && res.Contains("MsgID"))
                {
                    SentLst = JsonConvert.DeserializeObject<System.Collections.ObjectModel.ObservableCollection<Models.clsMessageData>>(res);
                }
                else
                {
                    SentLst = new System.Collections.ObjectModel.ObservableCollection<Models.clsMessageData>();
                }
                // Setting ItemsSource to null first makes the ListView drop the old collection and
                // rebind to the new SentLst instance.
                lvSent.ItemsSource = null;
                lvSent.ItemsSource = SentLst;
            }
            catch (Exception e)
            {

            }
        }

        private void tapDel_Tapped(object sender, EventArgs e)
        {
        }

        private void tabRead_Tapped(object sender, EventArgs e)
        {
        }

        private void lvSent_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            string json = JsonConvert.SerializeObject((sender as ListView).SelectedItem);
            if (!String.IsNullOrEmpty(json))
            {
                var msg = JsonConvert.DeserializeObject<Models.clsMessageData>(json);
                if (msg!= null &&  !msg.blnRead)
                {
                    msg.blnRead = true;
                    // The flag is set to true before posting, so the service receives the message
                    // already marked as read.
                    var resu = torsaTro.clsApi.PostApijson("contacts/setReadTime",JsonConvert.SerializeObject(msg));
                    if(resu.ToLower().Contains("success"))
                    {
                        // The copy is not in SentLst, so the lookup uses the original SelectedItem
                        // reference instead. IndexOf gives -1 when the item is not found.
                        int index = SentLst.IndexOf((sender as ListView).SelectedItem as Models.clsMessageData);
                        if(index > -1 && index <= SentLst.Count - 1)
                        {
                            SentLst[index].blnRead = true;
                        }
                    }
                }
            }
        }

        private async void lvSent_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            // Handle selection changed               
            if (lvSent.SelectedItem != null)
            {
                var msgdata = lvSent.SelectedItem as Models.clsMessageData;
                if (msgdata != null)
                {
                    await torsaTro.Gen_Classes.clsGen.startindicator();
                    if (!msgdata.blnRead)
                    {
                        // Here msgdata is the bound list item itself, so the flag changes on the
                        // displayed item before the service replies and stays set whatever the
                        // reply is.
                        msgdata.blnRead = true;
                        var resu = torsaTro.clsApi.PostApijson("contacts/setReadTime", JsonConvert.SerializeObject(msgdata));
                        if (resu.ToLower().Contains("success"))
                        {
                            // This index is the position of msgdata in SentLst, or -1 if the
                            // collection was replaced after the item was selected.
                            int index = SentLst.IndexOf(msgdata);
                            if (index > -1 && index <= SentLst.Count - 1)
                            {
                                SentLst[index].blnRead = true;
                            }
                        }
                    }
                    // The popup is pushed and awaited before the selection is cleared.
                    await Rg.Plugins.Popup.Services.PopupNavigation.Instance
               .PushAsync(new Popups.Message.popupViewMessage(msgdata, false));
                    // Cleared so the same message can be opened again.
                    lvSent.SelectedItem = null;
                    // The indicator is stopped only on this path, after the popup push has
                    // returned.
                    torsaTro.Gen_Classes.clsGen.stopindicator();
                }
            }
        }
    }
}
