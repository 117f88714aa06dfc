/*
 * Lists saved torsatro records grouped into folders and lets the user pick one for another page.
 * On appearing it reads groups, linked accounts and records from stored preferences. It then
 * either runs the first-run load or merges a server sync into the local list, and fills the
 * account picker. Choosing an account filters the folder list, choosing a folder refreshes the
 * visible records through ReadFile, and tapping a record stores it in application properties and
 * pops the page. Deleting and syncing both write the local list back to the "BDLIST" preference.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using torsaTro.Gen_Classes;
using torsaTro.Models;
using torsaTro.Service;
using FFImageLoading.Forms;
using Newtonsoft.Json;
using Rg.Plugins.Popup.Services;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace torsaTro.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class openTorsatro : ContentPage, INotifyPropertyChanged
    {
        /// <summary>
        /// Bound collection shown by lstFiles; ReadFile clears and refills this same instance
        /// rather than assigning a new one, so the binding keeps its reference.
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
        string torsatrofolder = clsAPItorsatromethods.torsatrofile;
       public List<torsatro> mainbdlst { get; set; }
        /// <summary>
        /// Every record across all folders and accounts; catbd is only the filtered view of it.
        /// Records with status 2 can stay in here locally and are hidden by ReadFile.
        /// </summary>
        List<torsatro> lstbd = new List<torsatro>();
        private ObservableCollection<torsatro> _lstbd { get; set; } = new ObservableCollection<torsatro>();
        /// <summary>
        /// Set from the constructor argument; picks which application property key receives the
        /// tapped record, and "AstroBioData" skips the recent-list update.
        /// </summary>
        string savingtype = "";
        /// <summary>
        /// Last folder picked in stkfolder; ReadFile filters by this item's catid and userid, so it
        /// must be set before ReadFile can show anything.
        /// </summary>
        clsGroup selecteditem;

        /// <summary>
        /// Full folder list; the account picker copies it, or a per-user subset of it, into
        /// lstfoldernames.
        /// </summary>
        List<clsGroup> allgroups;
        public List<linkedAccounts> linkedAccounts
        {
            get { return _linkedAccounts; }
            set { _linkedAccounts = value; }
        }  List<linkedAccounts> _linkedAccounts;

        public List<clsGroup> lstfoldernames
        {
            get { return _lstfoldernames; }
            set
            {
                _lstfoldernames = value;
                OnPropertyChanged("lstfoldernames");
            }
        }
        /// <summary>
        /// Assigning the public property raises the change notification that refreshes the folder
        /// list binding.
        /// </summary>
        List<clsGroup> _lstfoldernames { get; set; } = new List<clsGroup>();


        Random rnd = new Random();
        Dictionary<string, Color> dictColor;


        /// <summary>
        /// The default empty string makes a tapped record go to "SelectedTorsaTro".
        /// </summary>
        public openTorsatro(string gender = "")
        {
            InitializeComponent();
            try
            {
                savingtype = gender;
                this.BindingContext = this;
            }
            catch (Exception) { }

            clsGen.CurrentPage = "openTorsatro";
        }
        /// <summary>
        /// Gives each user id a random color and paints every folder of that user with it. A color
        /// already in the dictionary causes one more draw, and that draw is added without being
        /// checked. A repeated id in lstusrs makes Dictionary.Add throw ArgumentException.
        /// </summary>
        void GeneratedictColor(List<string> lstusrs)
        {
            dictColor = new Dictionary<string, Color>();
            foreach (var item in lstusrs)
            {
                var value = Color.FromRgb(rnd.Next(256), rnd.Next(256), rnd.Next(256));
                if (dictColor.ContainsValue(value))
                {
                    value = Color.FromRgb(rnd.Next(256), rnd.Next(256), rnd.Next(256));
                }
                dictColor.Add(item, value);
            }

            // Only folders whose userid is a key in dictColor are recolored; all others keep their
            // color.
            foreach (var item in dictColor)
            {
                lstfoldernames.Where(x => x.userid == item.Key).ToList().ForEach(y =>
                {
                    y.color = item.Value;
                });
            }   
            
        }
        /// <summary>
        /// Each preference read has its own try, so one failing read leaves the other fields
        /// loaded. The sync or first-run load then runs off the UI thread. The finally block sorts
        /// and selects folders whether or not that work threw.
        /// </summary>
        async protected override void OnAppearing()
        {
            try
            {
                clsUserDetails userpref = App.userdet;

                DependencyService.Get<Interfaces.IActivityIndicator>().ShowLoadingPage("Loading...");
                try
                {
                    allgroups = clsGen.getGroupByPref();
                }catch(Exception) { }
                try
                {
                    this.linkedAccounts = clsGen.getUserLinkAccByPref();
                }catch(Exception) { }
                try
                {
                    lstbd = clsGen.getTorsaTroByPref();
                }catch(Exception) { }
                await Task.Run(async () =>
                {
                  

                    // No stored groups counts as a first run; otherwise local data is synced. If
                    // getGroupByPref threw, allgroups is null and Count throws, so the outer catch
                    // skips loading and only the finally block runs.
                    if (allgroups.Count <= 0)
                    {
                        clsAPItorsatromethods.loadDataInFirstRun(userpref);
                        // the page lists what the first run loaded
                        allgroups = clsGen.getGroupByPref();
                        lstbd = clsGen.getTorsaTroByPref();
                    }
                    else
                    {
                        syncNow(userpref);
                    }

                    // Runs on the background thread; only the picker assignment inside is moved to
                    // the main thread.
                    loadAppsPicker();
                });
            }
            catch (Exception) { }
            finally{
                // Descending order and then Reverse gives ascending order by catname, e.g.
                // "B","A","C" becomes C,B,A and then A,B,C.
                lstfoldernames = lstfoldernames.OrderByDescending(x => x.catname).Reverse().ToList();
                if (lstfoldernames.Count > 0)
                {
                    // Setting SelectedItem raises stkfolder_ItemSelected, which sets selecteditem
                    // and calls ReadFile.
                    stkfolder.SelectedItem = lstfoldernames.FirstOrDefault();
                }
                clsGen.stopindicator();
            }
            
        }
        /// <summary>
        /// Puts "ALL" at index 0 and the current user's own account at index 1, ahead of the linked
        /// accounts. pkrapps_SelectedIndexChanged treats index 0 as all groups. A null
        /// linkedAccounts list makes Insert throw.
        /// </summary>
        void loadAppsPicker()
        {
            this.linkedAccounts.Insert(0, new linkedAccounts() { AppName= "ALL" });
            this.linkedAccounts.Insert(1, new linkedAccounts()
            {
                AppName = "Kundli Chakra 2023",
                userid = clsGen.userid,
                Token = clsGen.Token,
                email = clsGen.email,
                publickey = clsGen.publickey 
            });
            // Wait blocks the background thread until the picker is filled; selecting index 0
            // raises pkrapps_SelectedIndexChanged, which sets lstfoldernames to allgroups.
            Device.InvokeOnMainThreadAsync(() =>
            {
                pkrapps.ItemsSource = this.linkedAccounts;
                pkrapps.SelectedIndex = 0;
            }).Wait();
        }

        /// <summary>
        /// This is async void, so callers cannot await it. Work started through Task.Run counts as
        /// finished at the first await in here, such as the hand-off to the main thread.
        /// </summary>
        async void syncNow(clsUserDetails userpref)
        {
            // Offline, nothing is sent and no stored data changes.
            if (!clsGen.NetConnected)
            {
                return;
            }
            // An empty or missing "BDLIST" value means no local records, which sends control to
            // the first-run load at the end.
            string stringBd = Xamarin.Essentials.Preferences.Get("BDLIST", string.Empty);
            if (!string.IsNullOrEmpty(stringBd))
            {
                try
                {
                    var lastsyncedDate = userpref.lastSyncedDate;
                    lstbd = JsonConvert.DeserializeObject<List<torsatro>>(stringBd);
                    // Sends records changed at or after the last sync, e.g. with lastSyncedDate
                    // 10:00 a record updated at 10:00 is sent and one from 09:59 is not.
                    var DataTosync = lstbd.Where(x => x.lastUpdatedt >= lastsyncedDate).ToList();
                    DataTosync.ForEach(x => { x.Token = userpref.Token;  x.Userid = userpref.Userid; });
                    userpref.lastSyncedDate = lastsyncedDate;
                    // The request body is a JSON array holding two JSON strings: the changed
                    // records and the user details.
                    var data = new string[] { JsonConvert.SerializeObject(DataTosync),JsonConvert.SerializeObject(userpref)};
                    try
                    {
                        string responseSync = clsApi.webResponsePost(JsonConvert.SerializeObject(data), "https://api.birthsync.example/bd/synclocalData");

                        await Device.InvokeOnMainThreadAsync(async () =>
                        {
                        // A first status element of "1" counts as success. The response's second
                        // element is itself JSON for a dictionary whose "Groups", "linkedAccount"
                        // and "AllTorsatro" values are JSON strings again.
                        if (clsApi.chkErrstatus(responseSync)[0] == "1")
                        {
                            var myDeserializedClass = JsonConvert.DeserializeObject<Dictionary<string, string>>(JsonConvert.DeserializeObject<string[]>(responseSync)[1]);
                            lstfoldernames = JsonConvert.DeserializeObject<List<clsGroup>>(myDeserializedClass["Groups"]);
                            // "ALL" in the account picker shows allgroups, so it takes the synced groups too
                            allgroups = lstfoldernames;
                            linkedAccounts = JsonConvert.DeserializeObject<List<linkedAccounts>>(myDeserializedClass["linkedAccount"]);
                            List<torsatro> updatedbd = JsonConvert.DeserializeObject<List<torsatro>>(myDeserializedClass["AllTorsatro"]);
                            if (updatedbd.Count > 0)
                            {
                                // Server records with status 2 that also exist locally are
                                // gathered for the confirmation popup; their lastUpdatedt gets the
                                // sync time from before this run.
                                var MatchedBd = updatedbd.Where(x=>x.status == 2 && lstbd.Any(y=>y.torsatroId == x.torsatroId)).ToList();
                                MatchedBd.ForEach(x=>x.lastUpdatedt = userpref.lastSyncedDate);
                                var confirmationResult = false;
                                if (MatchedBd.Count > 0)
                                {
                                    var confirmation = new torsaTro_Lordenex.Popups.deleteConfirmation(MatchedBd);
                                    await PopupNavigation.Instance.PushAsync(confirmation);
                                    // The popup's bool decides whether status 2 records are
                                    // removed in the merge below; with no matches it stays false.
                                    var result = await confirmation.PopupClosedTask;
                                    confirmationResult = result;

                                }

                                // An empty local list takes every server record as is, whatever
                                // its status.
                                if (lstbd.Count == 0 && updatedbd.Count > 0)
                                {
                                    lstbd.AddRange(updatedbd);
                                }
                                else
                                {
                                    // Merge by torsatroId: status 1 replaces the local record in
                                    // place or appends it, 2 removes only when confirmed, 3
                                    // removes, 5 and 0 add only when absent, and any other status
                                    // is ignored.
                                    updatedbd.ToList().ForEach((x =>
                                    {
                                        var matchedTorsatro = lstbd.FirstOrDefault(y => y.torsatroId == x.torsatroId);
                                        if (x.status == 1)
                                        {
                                            var index = lstbd.IndexOf(matchedTorsatro);
                                            if (index >= 0)
                                            {
                                                lstbd.RemoveAt(index);
                                                lstbd.Insert(index, x);
                                            }
                                            else
                                            {
                                                lstbd.Add(x);
                                            }
                                        }
                                        else if (x.status == 2)
                                        {
                                            if (confirmationResult)
                                            {
                                                lstbd.Remove(matchedTorsatro);
                                            }
                                        }
                                        else if (x.status == 3)
                                        {
                                            if (lstbd.Any(y => y.torsatroId == x.torsatroId))
                                            {
                                                lstbd.Remove(matchedTorsatro);
                                            }
                                        }
                                        else if (x.status == 5)
                                        {
                                            if (!lstbd.Any(y => y.torsatroId == x.torsatroId))
                                            {
                                                lstbd.Add(x);
                                            }
                                        }
                                        else if (x.status == 0)
                                        {
                                            if (!lstbd.Any(y => y.torsatroId == x.torsatroId))
                                            {
                                                lstbd.Add(x);
                                            }
                                        }
                                        
                                    }));

                                   


                                }
                                // The sync time only advances when the server returned at least
                                // one record.
                                userpref.lastSyncedDate = DateTime.Now;
                                if(selecteditem != null)
                                {
                                    // Refreshes the open folder so it shows the merged list.
                                    ReadFile(selecteditem.catid, selecteditem.userid);
                                }
                            }
                        }
                        });
                    }
                    catch (Exception) { }


                    // Runs after the main-thread block whether or not the request worked, because
                    // the inner catch swallows its errors. It then saves records, folders, linked
                    // accounts and user details.
                    stringBd = JsonConvert.SerializeObject(lstbd);
                    Xamarin.Essentials.Preferences.Set("BDLIST", stringBd);
                    Xamarin.Essentials.Preferences.Set("BDCategory", JsonConvert.SerializeObject(lstfoldernames));
                    Preferences.Set("userAccountLinked", JsonConvert.SerializeObject(this.linkedAccounts));
                    Preferences.Set("LoginCredential", JsonConvert.SerializeObject(userpref));
                }
                catch(Exception ex) {
                      // Any other failure is shown in an alert on the main thread.
                      await Device.InvokeOnMainThreadAsync(() => Application.Current.MainPage.DisplayAlert("Kundli Chakra 2023",ex.Message, "OK"));
                }
            }
            else
            {
                // With no stored records, the first-run load fills local data instead of syncing.
                clsAPItorsatromethods.loadDataInFirstRun(userpref);
            }
        }
        public event PropertyChangedEventHandler PropertyChanged;
        public virtual void OnPropertyChanged([CallerMemberName] string propertyname = null)
        {
            this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyname));
        }
        /// <summary>
        /// A null selection or a failed cast throws inside the try, and the catch swallows it.
        /// </summary>
        void stkfolder_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            try
            {
                ListView l = (ListView)sender;
                selecteditem = (clsGroup)l.SelectedItem;
                ReadFile(selecteditem.catid, selecteditem.userid);
            }
            catch (Exception) { }
        }
        /// <summary>
        /// Serializes the selected record and stores it under the key chosen by savingtype. A
        /// savingtype outside the four cases stores it under none of those keys but still updates
        /// the recent list.
        /// </summary>
        void lstFiles_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            string json = JsonConvert.SerializeObject(((ListView)sender).SelectedItem);
            try
            {

                if (String.IsNullOrEmpty(savingtype))
                {
                    Application.Current.Properties["SelectedTorsaTro"] = json;
                }
                else if (savingtype == "Male")
                {
                    Application.Current.Properties["SelectedTorsaTroMale"] = json;
                }

                else if (savingtype == "Female")
                {
                    Application.Current.Properties["SelectedTorsaTroFemale"] = json;
                }
                else if (savingtype == "AstroBioData")
                {
                    Application.Current.Properties["selectedAstroBioData"] = json;
                }
                // Moves the tapped record to the front of the recent list with no duplicates by
                // torsatroId. The trim runs before the insert, so the list holds at most six: five
                // entries become six, and six become five and then six.
                if (savingtype != "AstroBioData")
                {
                    List<torsatro> recentlist = new List<torsatro>();
                    if (Preferences.ContainsKey("Recentopen"))
                    {
                        recentlist = JsonConvert.DeserializeObject<List<torsatro>>(Preferences.Get("Recentopen", ""));
                    }
                    var bd = JsonConvert.DeserializeObject<torsatro>(json);
                    // The round-tripped record is also stored under "bd" for other pages.
                    Application.Current.Properties["bd"] = JsonConvert.SerializeObject(bd);

                    if (recentlist.Any(x => x.torsatroId == bd.torsatroId))
                    {

                        recentlist.Remove(recentlist.FirstOrDefault(x => x.torsatroId == bd.torsatroId));
                    }
                    if (recentlist.Count > 5)
                    {
                        recentlist.RemoveAt(5);
                    }
                    recentlist.Insert(0, bd);
                    Preferences.Set("Recentopen", JsonConvert.SerializeObject(recentlist));
                }


            }
            catch (Exception) { }

            // Pops the page even when storing the record threw.
            Navigation.PopAsync();
        }
        /// <summary>
        /// Asks first, then runs syncNow on a worker thread. The finally block sorts the folders
        /// again and selects the one matching the previous selection by catid and userid.
        /// </summary>
        async void syncNow_Tapped(object sender, EventArgs e)
        {
            var result = await DisplayAlert("Sync Now", "This will Replace Cloud Torsatro with Your Mobile Torsatro.", "Sync Now", "No");
            if (result)
            {
                try
                {
                    clsUserDetails userpref = App.userdet;
                    await clsGen.startindicator();

                    await Task.Run(() =>
                    {
                        syncNow(userpref);
                    });
                }
                catch
                { }
                finally
                {


                    lstfoldernames = lstfoldernames.OrderByDescending(x => x.catname).Reverse().ToList();
                    if (lstfoldernames.Count > 0 && selecteditem != null)
                    {
                        stkfolder.SelectedItem = lstfoldernames.FirstOrDefault(x => x.catid == selecteditem.catid && x.userid == selecteditem.userid);
                    }
                    clsGen.stopindicator();
                }
            }
        }

        /// <summary>
        /// Marks the record with status 2 and a new time, then posts it when online. On success it
        /// is removed from lstbd; on failure the old status returns. Offline it keeps status 2
        /// locally, so ReadFile hides it and syncNow's date filter sends it later.
        /// </summary>
        async void btnDeleteTorsatro_Clicked(object sender, EventArgs e)
        {
            var result = await DisplayAlert("Kundli Chakra 2023", "Are You Sure? You want to Delete this Torsatro.", "Delete", "Cancel");
            if (result)
            {
                DateTime currentdatetime = DateTime.Now;
                var bd = (torsatro)((ImageButton)sender).CommandParameter;
                clsUserDetails userpref = App.userdet;


                var oldstatus = bd.status;
                bd.status = 2;
                // Drops fractions of a second, e.g. 10:15:42.731 becomes 10:15:42.
                bd.lastUpdatedt = new DateTime(currentdatetime.Year, currentdatetime.Month, currentdatetime.Day, currentdatetime.Hour, currentdatetime.Minute, currentdatetime.Second);
                if (userpref != null)
                {

                    bd.Token = userpref.Token;
                    bd.Userid = userpref.Userid;
                    if (clsGen.NetConnected)
                    {
                        var response = clsApi.webResponsePost(JsonConvert.SerializeObject(bd), "https://api.birthsync.example/bd/editStatus");
                        if (ApiService.chkErrstatus(response)[0] == "1")
                        {
                            lstbd.Remove(bd);
                        }
                        else
                        {
                            bd.status = oldstatus;
                        }
                    }
                    Preferences.Set("BDLIST", JsonConvert.SerializeObject(lstbd));
                    ReadFile(bd.catid, bd.Userid);
                }
                clsGen.stopindicator();
            }

        }
        /// <summary>
        /// Filters by selecteditem, not by key or userid. A null selecteditem throws after Clear,
        /// so the list stays empty. ToList copies lstbd so the loop reads a snapshot.
        /// </summary>
        void ReadFile(string key, string userid)
        {
            try
            {
                catbd.Clear();
                foreach (var item in lstbd.ToList().Where(x => x.catid == selecteditem.catid && x.Userid==selecteditem.userid && x.status != 2).ToList())
                {
                    catbd.Add(item);
                }
                lstFiles.ItemsSource = catbd;
                // The label shows how many records were added to catbd.
                recordfound.Text = "Record Found: " + catbd.Count.ToString();
            }
            catch(Exception) { }
        }

        /// <summary>
        /// Index 0 shows allgroups unsorted and returns before selecting a folder. Any other index
        /// keeps that account's folders, sorted ascending by catname, and selects the first of
        /// them.
        /// </summary>
        private void pkrapps_SelectedIndexChanged(object sender, EventArgs e)
        {
            if(pkrapps.SelectedItem != null)
            {
                if(pkrapps.SelectedIndex == 0)
                {
                    lstfoldernames = allgroups;
                    return;
                }
                else
                {
                    var link = (linkedAccounts)pkrapps.SelectedItem;
                    lstfoldernames = allgroups.Where(x => x.userid == link.userid).OrderByDescending(x => x.catname)
                    .Reverse().ToList();
                }
                stkfolder.SelectedItem = lstfoldernames.FirstOrDefault();
            }
        }
    }
}
