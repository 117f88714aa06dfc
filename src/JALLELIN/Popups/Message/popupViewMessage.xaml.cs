/*
 * Shows one message in a popup: the sender name, then a subject and text parsed from the message's
 * JSON content. If that content lists birth-detail IDs, it posts them with the current user's id
 * to the horoscope API and shows the returned charts in a list. Pressing View on a row stores that
 * chart as the current birth data, sets up the chart state and opens or refreshes a horoscopePage
 * before the popup closes. bdLst and horoscopeIndex are the state shared between loading and
 * viewing.
 */
using JALLELIN.Models;
using Newtonsoft.Json;
using Rg.Plugins.Popup.Services;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using torsaTro;
using torsaTro.AstroClasses;
using torsaTro.Gen_Classes;
using torsaTro.Models;
using torsaTro.Pages;

namespace JALLELIN.Popups.Message
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class popupViewMessage : Rg.Plugins.Popup.Pages.PopupPage
    {
        /// <summary>
        /// Not set here, so it stays 0 unless assigned from outside; loadHoroScope copies it into a
        /// reused horoscopePage's selectedpage.
        /// </summary>
        public int horoscopeIndex;
        /// <summary>
        /// Replaced by the fetched charts only when the API returns at least one; it is then the
        /// list's ItemsSource.
        /// </summary>
        ObservableCollection<torsatro> bdLst = new ObservableCollection<torsatro>();
        public popupViewMessage()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Without a sender name nothing is loaded, so the labels keep their XAML values and no
        /// request is made.
        /// </summary>
        public popupViewMessage(clsMessageData msgdata,bool blnInbox=false)
        {
            InitializeComponent();
            if (msgdata != null && !string.IsNullOrEmpty(msgdata.SenderName))
            {
                LoadData(msgdata, blnInbox);
            }
        }
        private void Closepopup_Click(object sender, EventArgs e)
        {
            PopupNavigation.Instance.PopAsync(true);
        }
        private void LoadData(clsMessageData msgdata,bool blnInbox=false)
        {
            if (msgdata != null && !string.IsNullOrEmpty(msgdata.SenderName))
            {
                if (!string.IsNullOrEmpty(msgdata.SenderName))
                {
                    lblUser.Text = msgdata.SenderName;
                }
                if (!string.IsNullOrEmpty(msgdata.Content))
                {
                    XmlContent ixmlcont = new XmlContent();
                    try
                    {
                        // Any failure to parse the content, or in the request, lands in the outer
                        // catch, leaving whatever labels were already filled.
                        ixmlcont = JsonConvert.DeserializeObject<XmlContent>(msgdata.Content);
                        if (!string.IsNullOrEmpty(ixmlcont.Subject))
                        {
                            lblSubject.Text = ixmlcont.Subject;
                        }
                        if (!string.IsNullOrEmpty(ixmlcont.Text))
                        {
                            lblText.Text = ixmlcont.Text;
                        }
                        if (ixmlcont.BirthDetails != null && ixmlcont.BirthDetails.Count > 0)
                        {
                            // The request body pairs the logged-in user's Userid with every
                            // birth-detail ID from the message.
                            clsData cldata = new clsData()
                            {
                                userid = torsaTro.App.userdet.Userid,
                                bidLst = new List<string>()
                            };
                            cldata.bidLst.AddRange(ixmlcont.BirthDetails);
                            var json = JsonConvert.SerializeObject(cldata);
                            // PostApijson returns the response text as a string, so the list can
                            // be filled as soon as this line returns.
                            string resp = torsaTro.clsApi.PostApijson("bd/torsatrobyIDS", json, "https://api.horoscope-service.example/", true);
                            ObservableCollection<torsatro> bdata = new ObservableCollection<torsatro>();
                            try
                            {
                                // A response of "null" gives a null collection, so the Count check
                                // throws and the inner catch hides the list, the same as a
                                // malformed or empty response.
                                bdata = JsonConvert.DeserializeObject<ObservableCollection<torsatro>>(resp);
                                if (bdata.Count > 0)
                                {
                                    bdLst = bdata;
                                    ((ItemsView)lvView).ItemsSource = bdLst;
                                    lvView.IsVisible = true;
                                }
                                else
                                {
                                    lvView.IsVisible = false;
                                }
                            }
                            catch(Exception ex)
                            {
                                lvView.IsVisible = false;
                            }
                        }
                    }
                    catch(Exception ex)
                    {
                    }
                }
            }
        }

        private async void btnView_Clicked(object sender, EventArgs e)
        {
            // Each View button inherits its row's torsatro as BindingContext from the item
            // template.
            torsatro cbd = (torsatro)((Button)sender).BindingContext;
            if(cbd != null)
            {
                await loadHoroScope(cbd);
                // The popup closes only after the chart page is shown, and only when the tapped
                // row had a chart.
                await PopupNavigation.Instance.PopAsync(true);
            }
        }

        /// <summary>
        /// The steps run in order: store the chart, show the indicator, go to the root page, set
        /// the calculation state, then find or push the chart page.
        /// </summary>
        private async Task loadHoroScope(torsatro bd)
        {
            if (bd != null)
            {
                // The chosen chart is also stored as JSON in the application properties under "bd"
                // (where the chart pages read it) before the calculation state is set.
                Xamarin.Forms.Application.Current.Properties["bd"] = JsonConvert.SerializeObject(bd);
                await clsGen.startindicator();
                // After this, the stack holds only the root page, so the search below finds a
                // horoscopePage only when it is the root.
                await Navigation.PopToRootAsync();
                clsAstroCalc.currentBirthdta = bd;
                clsGen.getStartupVals(bd, "", 0);
                horoscopePage hpage = (horoscopePage)Navigation.NavigationStack.FirstOrDefault(x => x is horoscopePage);
                if (hpage == null)
                {
                    hpage = new horoscopePage();
                    await Navigation.PushAsync(hpage);
                }
                else
                {
                    // An existing horoscopePage is reused: its selected page is set and refreshed,
                    // and it is pushed only when it is not already the top page.
                    hpage.selectedpage = horoscopeIndex;
                    hpage.setPage();
                    if (Navigation.NavigationStack.LastOrDefault() != hpage)
                        await Navigation.PushAsync(hpage);
                }
                // The indicator started before navigation is stopped once the chart page is in
                // place.
                clsGen.stopindicator();
            }
        }
    }

}
