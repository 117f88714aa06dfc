/*
 * Shows the signed-in user's received messages in a list and lets the user open, mark as read and
 * delete them. Each time the page appears, loadInBoxes posts the user id to the inbox service,
 * deserializes the reply into the shared static InboxLst and binds it to lvInbox. The tap and
 * selection handlers each post the chosen message to the read-time endpoint when it is unread, and
 * the selected-item handler then opens it in a popup. Deleting posts the message with its
 * receiver-delete flag set; on a reply containing "success" the message is removed from InboxLst,
 * and the bound list reflects that.
 */
using JALLELIN.Models;

using Rg.Plugins.Popup.Services;

using System;
using System.Collections.ObjectModel;
using System.Net.Http;
using System.Threading.Tasks;

using torsaTro;
using torsaTro.Gen_Classes;

using Newtonsoft.Json;

using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Task = System.Threading.Tasks.Task;

namespace JALLELIN.Pages.MessagingPages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class pgInbox : ContentPage
    {
        /// <summary>
        /// Static, so every pgInbox instance shares it. loadInBoxes replaces the whole collection
        /// rather than filling it, so the handlers always look messages up in whichever instance is
        /// current.
        /// </summary>
        static ObservableCollection<clsMessageData> InboxLst = new ObservableCollection<clsMessageData>();

        /// <summary>
        /// Sample inbox in the service's response format; it is not shown to users. Each entry's Content field
        /// holds another serialized message as an escaped JSON string, so it needs a second
        /// deserialization to read.
        /// </summary>
        string jsonTemp = @"[
    {
        ""Sender"": ""U330650"",
        ""Receiver"": ""U479473"",
        ""MsgID"": ""Msg333724"",
        ""Content"": ""{\""Sender\"":\""U353323\"",\""Receiver\"":\""sample.user@mail.example\"",\""MsgID\"":null,\""Content\"":\""{\\n  \\\""Subject\\\"": \\\""dfgj dgwqhd. vqqcv\\\"",\\n  \\\""Text\\\"": \\\""sfdfbsggnm\\\\n\\\"",\\n  \\\""BirthDetails\\\"": [\\n    \\\""Ch202496946638612119665189570\\\"",\\n    \\\""An20246191613638544128531370880\\\""\\n  ]\\n}\"",\""dtsent\"":\""0001-01-01T00:00:00\"",\""dtread\"":\""0001-01-01T00:00:00\"",\""dtRecieved\"":\""0001-01-01T00:00:00\"",\""blnRead\"":false,\""blnDelSender\"":false,\""blnDelReciver\"":false,\""ReceiverName\"":null,\""SenderName\"":null,\""blnDeleteforReciver\"":false}"",
        ""dtsent"": ""2024-09-02T14:24:38"",
        ""dtread"": ""2024-09-02T14:29:23"",
        ""dtRecieved"": ""2024-09-04T17:10:20"",
        ""blnRead"": true,
        ""blnDelSender"": false,
        ""blnDelReciver"": false,
        ""ReceiverName"": ""Sample Receiver"",
        ""SenderName"": ""RegSender"",
        ""blnDeleteforReciver"": false
    },
    {
        ""Sender"": ""U330650"",
        ""Receiver"": ""U479473"",
        ""MsgID"": ""Msg7845656"",
        ""Content"": ""{\""Sender\"":\""U353323\"",\""Receiver\"":\""sample.user@mail.example\"",\""MsgID\"":null,\""Content\"":\""{\\n  \\\""Subject\\\"": \\\""dfgj dgwqhd. vqqcv\\\"",\\n  \\\""Text\\\"": \\\""sfdfbsggnm\\\\n\\\"",\\n  \\\""BirthDetails\\\"": [\\n    \\\""Ch202496946638612119665189570\\\"",\\n    \\\""An20246191613638544128531370880\\\""\\n  ]\\n}\"",\""dtsent\"":\""0001-01-01T00:00:00\"",\""dtread\"":\""0001-01-01T00:00:00\"",\""dtRecieved\"":\""0001-01-01T00:00:00\"",\""blnRead\"":false,\""blnDelSender\"":false,\""blnDelReciver\"":false,\""ReceiverName\"":null,\""SenderName\"":null,\""blnDeleteforReciver\"":false}"",
        ""dtsent"": ""2024-09-02T14:56:57"",
        ""dtread"": ""0001-01-01T00:00:00"",
        ""dtRecieved"": ""2024-09-04T11:52:40"",
        ""blnRead"": false,
        ""blnDelSender"": false,
        ""blnDelReciver"": false,
        ""ReceiverName"": ""Sample Receiver"",
        ""SenderName"": ""RegSender"",
        ""blnDeleteforReciver"": false
    }
]";
        public pgInbox()
        {
            InitializeComponent();
            
        }

        /// <summary>
        /// Reloads on every appearance, so returning to the page fetches the inbox again and
        /// discards any local changes held in InboxLst.
        /// </summary>
        protected override async void OnAppearing()
        {
            base.OnAppearing();

            await loadInBoxes();
        }

        async Task loadInBoxes()
        {
            // The indicator is started before the try and stopped after the catch, so it is
            // stopped whether the request succeeds or throws.
            await clsGen.startindicator();
            try
            {
                // Only Receiver is set, so the request asks for messages addressed to the current
                // user.
                var reqobj =new clsMessageData() { Receiver= torsaTro.App.userdet.Userid};
                string reqjson= JsonConvert.SerializeObject(reqobj);

                // PostApijson is not awaited and returns the reply body as a string.
                var responsejson = torsaTro.clsApi.PostApijson("contacts/Inbox", reqjson, "https://api.kc-service.example/" , true );

                // A response without any "MsgID" text, such as an empty array or an error string,
                // gives an empty list. An empty inbox therefore shows no messages.
                if (!string.IsNullOrEmpty(responsejson) && responsejson.Contains("MsgID"))
                {
                    InboxLst = JsonConvert.DeserializeObject<ObservableCollection<clsMessageData>>(responsejson);
                }
                else
                {
                    InboxLst = new ObservableCollection<clsMessageData>();
                }

                // Resetting to null first makes the list drop its old rows. The reassignment then
                // binds the new collection instance, which has replaced the one the list held.
                lvInbox.ItemsSource = null; 
                lvInbox.ItemsSource = InboxLst; 

            }
            catch (Exception)
            {
            }
            clsGen.stopindicator();

        }

        async void tabRead_Tapped(object sender, EventArgs e)
        {
            // Acts on the current selection, so nothing happens when no row is selected. The
            // indicator is started only in that case, which keeps start and stop paired.
            var parentItem = lvInbox.SelectedItem as clsMessageData;

            if (parentItem != null)
            {
                await clsGen.startindicator();
                if (!parentItem.blnRead)
                {
                    // The flag is set before serializing, so the posted message already carries
                    // blnRead as true.
                    parentItem.blnRead = true;
                    var respons = torsaTro.clsApi.PostApijson("contacts/setReadTime",
                        JsonConvert.SerializeObject(parentItem), "https://api.kc-service.example/", true);

                    // Success is judged by a case-insensitive substring match, so replies of
                    // "Success" and "Update successful" both count.
                    if (respons.ToLower().Contains("success"))
                    {
                        // IndexOf uses the equality of clsMessageData. parentItem comes from the
                        // bound list, so it is the same object as the entry.
                        var msgindex = InboxLst.IndexOf(parentItem);
                        if (msgindex > -1 && msgindex <=(InboxLst.Count-1) )
                        {
                            InboxLst[msgindex].blnRead  = true;
                        }
                    }


                }
                clsGen.stopindicator();
            }


        }

        void lvInbox_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            // Serializing and then deserializing makes msgitem a separate copy of the selected
            // message. With no selection the JSON is "null", which deserializes to null and is
            // stopped by the check below.
            var responsejson = JsonConvert.SerializeObject(((ListView)sender).SelectedItem);
            if (!string.IsNullOrEmpty(responsejson))
            {
                var msgitem = JsonConvert.DeserializeObject<clsMessageData>(responsejson);
                if (msgitem != null)
                {
                    if (!msgitem.blnRead)
                    {
                        msgitem.blnRead = true;
                        // Unlike the other read handlers, this one passes false as the last
                        // argument and starts no indicator.
                        var resp =torsaTro.clsApi.PostApijson("contacts/setReadTime", 
                            JsonConvert.SerializeObject(msgitem), "https://api.kc-service.example/", false);

                        if (resp.ToLower().Contains("success"))
                        {
                            // Because msgitem is a copy, this finds the list entry only if
                            // clsMessageData equality matches it. Otherwise IndexOf returns -1 and
                            // the list entry is left unchanged.
                            var msgindex = InboxLst.IndexOf(msgitem);
                            if (msgindex > -1 && msgindex <=(InboxLst.Count-1) )
                            {
                                InboxLst[msgindex].blnRead  = true;
                            }
                        }

                    }
                }
            }
        }
        void lvInbox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Follows the same copy-and-post steps as lvInbox_ItemTapped, but for a CollectionView
            // sender and with true as the last argument.
            var responsejson = JsonConvert.SerializeObject(((CollectionView)sender).SelectedItem);
            if (!string.IsNullOrEmpty(responsejson))
            {
                var msgitem = JsonConvert.DeserializeObject<clsMessageData>(responsejson);
                if (msgitem != null)
                {
                    if (!msgitem.blnRead)
                    {
                        msgitem.blnRead = true;
                        var resp = torsaTro.clsApi.PostApijson("contacts/setReadTime", JsonConvert.SerializeObject(msgitem), "https://api.kc-service.example/", true);

                        if (resp.ToLower().Contains("success"))
                        {
                            var msgindex = InboxLst.IndexOf(msgitem);
                            if (msgindex > -1 && msgindex <=(InboxLst.Count-1) )
                            {
                                InboxLst[msgindex].blnRead  = true;
                            }
                        }

                    }
                }
            }
        }

        async void lvInbox_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            // Clearing SelectedItem below raises this handler again with no selection, and this
            // check makes that second call do nothing.
            if (lvInbox.SelectedItem != null)
            {
                // Taken directly from the list, so setting blnRead here changes the bound entry
                // itself.
                var FrameSender = lvInbox.SelectedItem as clsMessageData;

                if (FrameSender != null)
                {
                    await clsGen.startindicator();
                    if (!FrameSender.blnRead)
                    {
                        FrameSender.blnRead = true;
                        var respons = torsaTro.clsApi.PostApijson("contacts/setReadTime",
                            JsonConvert.SerializeObject(FrameSender), "https://api.kc-service.example/", true);

                        if (respons.ToLower().Contains("success"))
                        {
                            var msgindex = InboxLst.IndexOf(FrameSender);
                            if (msgindex > -1 && msgindex <=(InboxLst.Count-1) )
                            {
                                InboxLst[msgindex].blnRead  = true;
                            }
                        }


                    }


                    // Because the push is awaited, the selection is cleared and the indicator
                    // stopped only after the popup push completes.
                    await PopupNavigation.Instance.PushAsync(new JALLELIN.Popups.Message.popupViewMessage(FrameSender, false),true);
                    // Cleared so the same message can be opened again.
                    lvInbox.SelectedItem = null;


                    clsGen.stopindicator();
                }

            }
        }

        async void btnDel_Clicked(object sender, System.EventArgs e)
        {

            // Nothing is sent unless the user picks Delete.
            if (await DisplayAlert("Kundli Chakra 2023", "Are You Sure? You want to Delete this Message.", "Delete", "Cancel"))
            {
                // The button's CommandParameter carries the message shown in its own row.
                var msgitem = (clsMessageData) ((ImageButton) sender).CommandParameter;
                if (msgitem != null)
                {
                    // Marks the message deleted on the receiver side only, and the posted object
                    // carries this flag to the server.
                    msgitem.blnDelReciver = true;
                    var resp = torsaTro.clsApi.PostApijson("contacts/DelMessge", 
                        JsonConvert.SerializeObject(msgitem), "https://api.kc-service.example/", true);
                    if (resp.ToLower().Contains("success"))
                    {
                        var msgindex = InboxLst.IndexOf(msgitem);
                        if (msgindex > -1 && msgindex <=(InboxLst.Count-1) )
                        {
                            // Removing the entry from the ObservableCollection bound to lvInbox
                            // takes its row off the screen without a reload.
                            InboxLst.RemoveAt(msgindex);
                        }
                        // The confirmation appears only on success, and a reply without "success"
                        // shows nothing.
                        await DisplayAlert("Kundli Chakra 2023", "Message Deleted Successfully", "OK");
                    }
                }
            }
        }
    }
}
