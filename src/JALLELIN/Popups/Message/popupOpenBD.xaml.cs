/*
 * Lets the user pick stored birth records (torsatro items) from a popup, either tapping one to
 * open it and attach it to a new message, or checking several and adding them all. On appearing it
 * reads groups, linked accounts and records through clsGen and shows every record as a checkbox
 * copy in lstFiles. A background task then runs either the first-run loader or syncNow, which
 * posts locally changed records, merges the server's records by status code and writes the results
 * back to Preferences. lstbd is the shared working list that syncNow, the delete button and
 * ReadFile all read and change. ReadFile depends on selecteditem, so a group must be chosen before
 * it can filter anything.
 */
using torsaTro;
using torsaTro.Gen_Classes;
using torsaTro.Interfaces;
using torsaTro.Models;
using torsaTro.Pages;
using torsaTro.Service;
using Newtonsoft.Json;
using Rg.Plugins.Popup.Services;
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


namespace JALLELIN.Popups.Message
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class popupOpenBD: Rg.Plugins.Popup.Pages.PopupPage
    {
        /// <summary>
        /// Records of the chosen group, filled by ReadFile with the same objects held in lstbd, so
        /// removing one from lstbd by reference also finds it here.
        /// </summary>
        public ObservableCollection<torsatro> catbd
        {
            get { return _lstbd; }
            set
            {
                _lstbd = value;
                OnPropertyChanged("catbd");
            }
        }
        public List<torsatro> mainbdlst { get; set; }
        /// <summary>The new message the checked records are attached to (set by pgNewMessage).</summary>
        public JALLELIN.Pages.MessagingPages.pgNewMessage msgPage { get; set; }

        /// <summary>
        /// Read from preferences on appearing, replaced by the server reply in syncNow, and given
        /// two extra leading entries by loadAppsPicker.
        /// </summary>
        public List<linkedAccounts> linkedAccounts
        {
            get { return _linkedAccounts; }
            set
            {
                _linkedAccounts = value;
            }
        }

        private string torsatrofolder = torsaTro.Gen_Classes.clsAPItorsatromethods.torsatrofile;
        /// <summary>
        /// Group last tapped in the folder list; ReadFile filters on its catid and userid.
        /// </summary>
        private clsGroup selecteditem;
        /// <summary>
        /// Working copy of all records: loaded on appearing, replaced and merged by syncNow, shrunk
        /// by a delete, and saved back under "BDLIST".
        /// </summary>
        List<torsatro> lstbd = new List<torsatro>();
        private ObservableCollection<torsatro> _lstbd = new ObservableCollection<torsatro>();
        /// <summary>
        /// Static, so one flag is shared by every instance of this popup; it stays false until the
        /// first OnAppearing finishes, and Closepopup_Click does nothing before then.
        /// </summary>
        private static bool blnAppear;
        /// <summary>
        /// Set from the constructor argument; it decides which Application property a tapped record
        /// is stored under.
        /// </summary>
        private string savingtype = "";
        /// <summary>
        /// Groups used for the folder list; after loading they are ordered by catname ascending.
        /// </summary>
        public List<clsGroup> lstfoldernames
        {
            get { return _lstfoldernames; }
            set
            {
                _lstfoldernames = value;
                OnPropertyChanged("lstfoldernames");
            }
        }
        private List<clsGroup> _lstfoldernames = new List<clsGroup>();
        /// <summary>
        /// Checkbox list built from JSON copies of lstbd, so the checked flag lives on the copies
        /// and never on the lstbd records.
        /// </summary>
        public List<clstorsatroSelected> lstbdSelected
        {
            get { return _lstbdSelected; }
            set
            {
                _lstbdSelected = value;
                OnPropertyChanged("lstbdSelected");
            }
        }

        private List<clstorsatroSelected> _lstbdSelected = new List<clstorsatroSelected>();
        List<clsGroup> allgroups;
        List<linkedAccounts> _linkedAccounts;

        Random rnd = new Random();
        Dictionary<string, Color> dictColor;
        /// <summary>
        /// An empty gender writes to "SelectedTorsaTro", "Male" and "Female" to their own keys, and
        /// "AstroBioData" takes a separate path; any other value stores no selection key but still
        /// updates the recent list and the message.
        /// </summary>
        public popupOpenBD(string gender = "")
        {
            InitializeComponent();
            savingtype = gender;
        }

        /// <summary>
        /// Gives each user id one random color and paints every group owned by that user with it;
        /// the ids must be distinct, since Dictionary.Add throws on a repeated key.
        /// </summary>
        private void GeneratedictColor(List<string> lstusrs)
        {
            dictColor = new Dictionary<string, Color>();
            foreach (string usr in lstusrs)
            {
                // Random.Next(0, 256) excludes its upper bound, so each channel falls between 0
                // and 255.
                Color randomcolor = Color.FromRgb(rnd.Next(0, 256), rnd.Next(0, 256), rnd.Next(0, 256));
                // A clash with an earlier color causes one redraw, and that redraw is added as it
                // is.
                if (dictColor.ContainsValue(randomcolor))
                {
                    randomcolor = Color.FromRgb(rnd.Next(0, 256), rnd.Next(0, 256), rnd.Next(0, 256));
                }
                dictColor.Add(usr, randomcolor);
            }
            foreach (KeyValuePair<string, Color> dt in dictColor)
            {
                // For example, if user "u1" drew red, every group with userid "u1" gets color red.
                lstfoldernames.Where(x => x.userid == dt.Key).ToList().ForEach(y => y.color = dt.Value);
            }

        }

        /// <summary>
        /// Each load sits in its own try so one failing source leaves the others loaded; if the
        /// group load fails, allgroups stays null, the Count check in the task throws, await
        /// rethrows it into the outer catch, and no sync runs.
        /// </summary>
        protected async override void OnAppearing()
        {
            try
            {
                clsUserDetails userpref = App.userdet;
                // The indicator is stopped in the finally block only when at least one group is
                // present.
                DependencyService.Get<IActivityIndicator>().ShowLoadingPage("Loading...");
                try
                {
                    allgroups = clsGen.getGroupByPref();
                }
                catch (Exception ex)
                { }
                    try
                    {
                        linkedAccounts = clsGen.getUserLinkAccByPref();
                    }
                    catch (Exception ex)
                {
                }
                    try
                    {
                        lstbd = clsGen.getTorsaTroByPref();
                        // Each torsatro is copied into a clstorsatroSelected (through its JSON), so
                        // the checkbox list is a new list of converted items.
                        lstbdSelected = lstbd.Select(x => JsonConvert.DeserializeObject<clstorsatroSelected>(JsonConvert.SerializeObject(x))).ToList();
                        // The full checkbox list is shown at once, before any sync result arrives.
                        lstFiles.ItemsSource = lstbdSelected;
                    }
                    catch (Exception ex)
                {
                }
                    // No stored groups is taken as a first run; otherwise syncNow runs. Because
                    // syncNow is async void, this task can finish once syncNow first awaits a
                    // popup or alert, so loadAppsPicker and the finally block need not wait for
                    // the merge.
                    await System.Threading.Tasks.Task.Run(async () =>
                {
                    if (allgroups.Count <= 0)
                    {
                        clsAPItorsatromethods.loadDataInFirstRun(userpref);
                    }
                    else
                    {
                        syncNow(userpref);
                    }
                    loadAppsPicker();
                });
            }
            catch (Exception ex) { }
            finally
            {
                // Descending then Reverse gives ascending order: names C, A, B become C, B, A and
                // then A, B, C.
                lstfoldernames = lstfoldernames.OrderByDescending(x => x.catname).Reverse().ToList();
                if (lstfoldernames.Count > 0)
                {
                    clsGen.stopindicator();
                }
            }
            // Set even when loading failed, which is what lets the close button work afterwards.
            blnAppear = true;

        }

        /// <summary>
        /// Puts an "ALL" entry at index 0 and an entry carrying the current user's id, token, email
        /// and public key from clsGen at index 1; a null list here throws NullReferenceException.
        /// </summary>
        private void loadAppsPicker()
        {
            linkedAccounts.Insert(0, new linkedAccounts { AppName = "ALL" });
            linkedAccounts.Insert(1, new linkedAccounts { AppName = "Kundli Chakra 2023" , 
                userid=clsGen.userid,Token=clsGen.Token,email=clsGen.email,publickey=clsGen.publickey });
            this.Dispatcher.BeginInvokeOnMainThread(() =>
            {
            });
        }

        /// <summary>
        /// Needs a network connection; an empty "BDLIST" falls back to the first-run loader, and
        /// bad JSON there ends in the outer alert with nothing saved.
        /// </summary>
        async void syncNow(clsUserDetails userpref)
        {
            if (!clsGen.NetConnected)
            {
                return;
            }
            string getlist = Preferences.Get("BDLIST", string.Empty);
            if (!string.IsNullOrEmpty(getlist))
            {
                try
                {
                    DateTime lastsyncedDate = userpref.lastSyncedDate;
                    lstbd = JsonConvert.DeserializeObject<List<torsatro>>(getlist);
                    // Sends only records changed at or after the last sync: with lastSyncedDate
                    // 10:00, a record stamped 10:00 or 11:30 is sent, one stamped 09:59 is not.
                    List<torsatro> sendbdlstUpdated = lstbd.Where(x => x.lastUpdatedt >= lastsyncedDate).ToList();
                    sendbdlstUpdated.ForEach(x =>
                    {
                        x.Token = userpref.Token;
                        x.Userid = userpref.Userid;
                    });
                    // The sync time is kept as it was; it is advanced only after a successful
                    // reply that carries records.
                    userpref.lastSyncedDate = lastsyncedDate;
                    // The payload is a two-element array of JSON strings, the changed records and
                    // the user details, and the whole array is serialized once more for the post.
                    string[] lststringdata = new string[] { JsonConvert.SerializeObject(sendbdlstUpdated),
                        JsonConvert.SerializeObject(userpref)};

                    try
                    {
                        string dataupdate = clsApi.webResponsePost(JsonConvert.SerializeObject(lststringdata),
                                    @"https://api.birthrecords.example/bd/synclocalData");
                        // The reply is parsed only when the first element of the status check is
                        // "1"; otherwise nothing is merged and the local data is saved as it
                        // stands.
                        if (clsApi.chkErrstatus(dataupdate)[0] == "1")
                        {
                            string[] resultdata = JsonConvert.DeserializeObject<string[]>(dataupdate);
                            // The reply's second element is itself JSON: a dictionary whose
                            // "Groups", "linkedAccount" and "AllTorsatro" values are further JSON
                            // strings.
                            Dictionary<string, string> alldt = JsonConvert.DeserializeObject<Dictionary<string, string>>(resultdata[1]);
                            lstfoldernames = JsonConvert.DeserializeObject<List<clsGroup>>(alldt["Groups"]);
                            linkedAccounts = JsonConvert.DeserializeObject<List<linkedAccounts>>(alldt["linkedAccount"]);

                            List<torsatro> updatedbd = JsonConvert.DeserializeObject<List<torsatro>>(alldt["AllTorsatro"]);
                            // An empty record list from the server skips the merge and leaves the
                            // sync time unchanged.
                            if (updatedbd.Count > 0)
                            {
                                // checking if deleted torsatro exists
                                List<torsatro> deletetorsatrolst = updatedbd.Where(x => x.status == 2 &&
                                lstbd.Any(y => y.torsatroId == x.torsatroId)).ToList();
                                // Deleted records are stamped with the previous sync time, which
                                // is still unchanged at this point.
                                deletetorsatrolst.ForEach(x => x.lastUpdatedt = userpref.lastSyncedDate);
                                bool confirmationResult = false;
                                if (deletetorsatrolst.Count > 0)
                                {
                                    // One popup covers all deletions together, and its single yes
                                    // or no answer applies to every status 2 record in the merge
                                    // below.
                                    var confirmation = new torsaTro_Lordenex.Popups.deleteConfirmation(deletetorsatrolst);
                                    await PopupNavigation.Instance.PushAsync(confirmation);
                                    confirmationResult = await confirmation.PopupClosedTask;

                                }

                                // With an empty local list every server record is taken as it is,
                                // whatever its status, including 2 and 3.
                                if (lstbd.Count==0 && updatedbd.Count>0)
                                {
                                    lstbd.AddRange(updatedbd);
                                }
                                else
                                {
                                    // Codes 1, 0, 3, 5 and 2 are handled; any other status leaves
                                    // the local list untouched. A record the local list lacks
                                    // gives a null localdbdt, and Remove(null) then does nothing.
                                    updatedbd.ToList().ForEach(x =>
                                    {
                                        var localdbdt = lstbd.FirstOrDefault(y => y.torsatroId == x.torsatroId);
                                        if (x.status == 1)
                                        {
                                            // Replacement keeps the position: local A, B, C with
                                            // an updated B' becomes A, B', C.
                                            int i = lstbd.IndexOf(localdbdt);
                                            if (i >= 0)
                                            {
                                                lstbd.RemoveAt(i);
                                                lstbd.Insert(i, x);
                                            }
                                            else
                                            {
                                                lstbd.Add(x);
                                            }
                                        }
                                        // new additions current user
                                        else if (x.status == 0)
                                        {
                                            if (!lstbd.Any(y => y.torsatroId == x.torsatroId))
                                            {
                                                lstbd.Add(x);
                                            }
                                        }
                                        // check linked users updations
                                        else if (x.status == 3)
                                        {
                                            //delete access granted
                                            if (lstbd.Any(y => y.torsatroId == x.torsatroId))
                                            {
                                                lstbd.Remove(localdbdt);
                                            }
                                        }
                                        // check linked users grant access
                                        else if (x.status == 5)
                                        {
                                            if (!lstbd.Any(y => y.torsatroId == x.torsatroId))
                                            {
                                                lstbd.Add(x);
                                            }
                                        }
                                        // this is for delete from linked users
                                        else if (x.status == 2)
                                        {

                                            //delete access granted
                                            if (confirmationResult) 
                                            { 
                                                lstbd.Remove(localdbdt); 
                                            }
                                        }

                                    });

                                }


                                // Local time is stored, and it becomes the threshold for choosing
                                // which records the next sync sends.
                                userpref.lastSyncedDate = DateTime.Now;
                            }
                        }

                    }
                    catch (Exception ex)
                    {
                        // The error is shown and execution continues to the save below.
                        await Application.Current.MainPage.DisplayAlert("Kundli Chakra 2023", ex.Message, "OK");
                    }


                    // Everything is saved even when the post failed (the user was told above). The
                    // local list, groups and accounts are written back as they stand; the sync
                    // time is not advanced, so the same changes are sent again next time.
                    getlist = JsonConvert.SerializeObject(lstbd);
                    Preferences.Set("BDLIST", getlist);
                    Preferences.Set("BDCategory", JsonConvert.SerializeObject(lstfoldernames));
                    Preferences.Set("userAccountLinked", JsonConvert.SerializeObject(linkedAccounts));

                    // The user details are saved with their sync time, whether advanced or not.
                    Preferences.Set("LoginCredential", JsonConvert.SerializeObject(userpref));
                    // The checkbox list is rebuilt from the merged records and replaces whatever
                    // lstFiles was showing, including a group view.
                    lstbdSelected = lstbd.Select(x => JsonConvert.DeserializeObject<clstorsatroSelected>(JsonConvert.SerializeObject(x))).ToList();
                    lstFiles.ItemsSource = lstbdSelected;
                }
                catch (Exception ex)
                {
                    await Application.Current.MainPage.DisplayAlert("Kundli Chakra 2023", ex.Message, "OK");
                }
            }
            else
            {
                clsAPItorsatromethods.loadDataInFirstRun(userpref);
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Forwards to the page's base implementation, so bindings are notified through the base
        /// class's change event.
        /// </summary>
        public virtual void OnPropertyChanged([CallerMemberName] string propertyname = null)
        {
            base.OnPropertyChanged(propertyname);
        }

        /// <summary>
        /// Deselecting leaves SelectedItem null; the cast then yields null, selecteditem.catid
        /// throws, and the catch swallows it.
        /// </summary>
        private void stkfolder_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            try
            {
                var stklist = (ListView)sender;
                selecteditem = (clsGroup)stklist.SelectedItem;
                ReadFile(selecteditem.catid, selecteditem.userid);
            }
            catch (Exception ex)
            {
            }
        }

        private void lstFiles_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            var lstFiles = (ListView)sender;
            // The selected item may be a checkbox copy or a torsatro depending on the current
            // ItemsSource; it is reduced to JSON and read back as a torsatro below, so either kind
            // works.
            string _bd = JsonConvert.SerializeObject(lstFiles.SelectedItem);
            try
            {
                if (string.IsNullOrEmpty(savingtype))
                {
                    Application.Current.Properties["SelectedTorsaTro"] = _bd;
                }
                else if (savingtype == "Male")
                {
                    Application.Current.Properties["SelectedTorsaTroMale"] = _bd;
                }
                else if (savingtype == "Female")
                {
                    Application.Current.Properties["SelectedTorsaTroFemale"] = _bd;
                }
                else if (savingtype == "AstroBioData")
                {
                    // This path leaves through Navigation.PopAsync and returns early, so it
                    // neither updates the recent list nor attaches anything to the message.
                    Application.Current.Properties["selectedAstroBioData"] = _bd;
                    Navigation.PopAsync();
                    return;
                }

                // Keeps at most six recent records, newest first: with a..f stored, opening g
                // drops f and stores g, a, b, c, d, e; reopening c moves it to the front.
                List<torsatro> _lstRecent = new List<torsatro>();
                if (Preferences.ContainsKey("Recentopen"))
                {
                    _lstRecent = JsonConvert.DeserializeObject<List<torsatro>>(Preferences.Get("Recentopen", ""));
                }

                torsatro openBd = JsonConvert.DeserializeObject<torsatro>(_bd);
                // The record is stored under "bd" as it was read back through the torsatro type.
                Application.Current.Properties["bd"] = JsonConvert.SerializeObject(openBd);
                if (_lstRecent.Any(x => x.torsatroId == openBd.torsatroId))
                {
                    _lstRecent.Remove(_lstRecent.FirstOrDefault(x => x.torsatroId == openBd.torsatroId));
                }
                if (_lstRecent.Count > 5)
                {
                    _lstRecent.RemoveAt(5);
                }
                _lstRecent.Insert(0, openBd);
                Preferences.Set("Recentopen", JsonConvert.SerializeObject(_lstRecent));
                // A tapped record is attached to the new message on its own.
                msgPage?.AddBD(openBd);
            }
            catch (Exception ex)
            {
            }
            // The popup closes after a tap even when the steps above threw.
            PopupNavigation.Instance.PopAsync();
        }

        private async void syncNow_Tapped(object sender, EventArgs e)
        {
            // Asks for confirmation first; declining skips the sync and the indicator entirely.
            if (await DisplayAlert("Sync Now", "This will Replace Cloud Torsatro with Your Mobile Torsatro.", "Sync Now", "No"))
            {
                try
                {
                    clsUserDetails userpref = App.userdet;
                    await clsGen.startindicator();
                    // Runs the same merge as on appearing, and the list is re-sorted in the
                    // finally block.
                    await System.Threading.Tasks.Task.Run(() =>
                    {
                        syncNow(userpref);
                    });
                }
                catch
                { }
                finally
                {
                    lstfoldernames = lstfoldernames.OrderByDescending(x => x.catname).Reverse().ToList();
                    clsGen.stopindicator();
                }
            }
        }
        /// <summary>
        /// Marks the record deleted (status 2) and posts it when online; success removes it from
        /// lstbd by reference, and failure restores its earlier status. Offline, it stays in lstbd
        /// with status 2 and a fresh timestamp, so ReadFile hides it and the next syncNow sends it.
        /// </summary>
        private async void btnDeleteTorsatro_Clicked(object sender, EventArgs e)
        {
            if (await DisplayAlert("Kundli Chakra 2023", "Are You Sure? You want to Delete this Torsatro.", "Delete", "Cancel"))
            {
                DateTime cdt = DateTime.Now;
                torsatro b = (torsatro)((ImageButton)sender).CommandParameter;
                clsUserDetails u = App.userdet;
                int istatus = b.status;
                b.status = 2;
                // The timestamp is cut to whole seconds: 10:15:30.789 becomes 10:15:30.
                b.lastUpdatedt = new DateTime(cdt.Year, cdt.Month, cdt.Day, cdt.Hour, cdt.Minute, cdt.Second);
                if (u != null)
                {
                    b.Token = u.Token;
                    b.Userid = u.Userid;
                    if (clsGen.NetConnected)
                    {
                        string actionToMake = clsApi.webResponsePost(JsonConvert.SerializeObject(b),
                                @"https://api.birthrecords.example/bd/editStatus");
                        if (ApiService.chkErrstatus(actionToMake)[0] == "1")
                        {
                            lstbd.Remove(b);
                        }
                        else
                        {
                            b.status = istatus;
                        }
                    }

                    // The list is saved whatever the outcome, so an offline delete is kept until
                    // the next sync.
                    Preferences.Set ("BDLIST",JsonConvert.SerializeObject(lstbd));
                    ReadFile((b as torsatro).catid, (b as torsatro).Userid);
                }

                clsGen.stopindicator();
            }
        }
        /// <summary>
        /// Clears catbd and refills it with records matching selecteditem's catid and userid,
        /// skipping status 2; the key and userid arguments play no part in the filter, and a null
        /// selecteditem throws into the catch after catbd has been cleared.
        /// </summary>
        private void ReadFile(string key, string userid)
        {
            try
            {
                catbd.Clear();
                foreach (torsatro birthdt in lstbd.ToList().Where(x => x.catid == selecteditem.catid && x.Userid==selecteditem.userid 
                && x.status!=2).ToList())
                {
                    catbd.Add(birthdt);
                };
                lstFiles.ItemsSource = catbd;
            }
            catch (Exception ex)
            {
            }
        }

        private void pkrapps_SelectedIndexChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Does nothing until some instance has finished appearing, because blnAppear is static.
        /// </summary>
        async void Closepopup_Click(Object sender, EventArgs e)
        {
            if (blnAppear)
            {
                await PopupNavigation.Instance.PopAsync(true);
            }
        }

        /// <summary>
        /// Only items of the checkbox list are updated, and they are matched by lookup in
        /// lstbdSelected; a checkbox bound to anything else is ignored.
        /// </summary>
        private void chkSelect_CheckedChanged(object sender, CheckedChangedEventArgs e)
        {
            var blnSelect = ((CheckBox)sender).IsChecked;
            if (((CheckBox)sender).BindingContext is clstorsatroSelected b)
            {
                int i = lstbdSelected.IndexOf(b);
                if (i > -1)
                {
                    lstbdSelected[i].blnSelect = ((CheckBox)sender).IsChecked;
                }
            }
        }

        /// <summary>
        /// Only checked copies are passed on, so with nothing checked the message receives an empty
        /// list before the popup closes.
        /// </summary>
        private async void btnAddBDtoLst_Clicked(object sender, EventArgs e)
        {
            // The checked records become the new message's attachments.
            msgPage?.AddListOfBirthDetails(lstbdSelected.Where(x => x.blnSelect).Cast<torsatro>().ToList());
            await PopupNavigation.Instance.PopAsync(true);
        }

        /// <summary>
        /// Closes without attaching anything or storing a selection.
        /// </summary>
        private async void btnCancel_Clicked(object sender, EventArgs e)
        {
            await PopupNavigation.Instance.PopAsync(true);
        }
    }
}
