/*
 * Loads a list for the signed-in user as soon as the page is built. It posts the user's id, client
 * id and secret key as JSON to a remote endpoint, then binds the returned records to the
 * horizontal collection view.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace torsaTro.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class bdList : ContentPage
    {
        public bdList()
        {
            InitializeComponent();
            // This runs after InitializeComponent because data() assigns
            // collectionViewListHorizontal, which that call creates, and the constructor waits for
            // the POST to return.
            data();
        }

        /// <summary>
        /// The userid argument is not read; the request carries the signed-in user's id (clsGen,
        /// set at login; clsSetting.userid is a placeholder nothing sets) with the client id and
        /// secret key.
        /// </summary>
        string getData_api(string userid)
        {
            Models.bdUserDetails oUser = new Models.bdUserDetails();
            oUser.Userid = Gen_Classes.clsGen.userid;
            oUser.apisecretkey = clsSetting.secretkey_bd;
            oUser.clientid = clsSetting.clientid_bd;

            string URl = "https://api.astro-service.example/" + clsSetting.getAll_bd;
            string Resp = clsApi.webResponsePost(JsonConvert.SerializeObject(oUser), URl);
            return Resp;
        }
        void data()
        {
            List<Models.torsatro> senses = new List<Models.torsatro>();


            string ApiResp = getData_api(clsSetting.userid);
            string[] stsArr = clsApi.chkErrstatus(ApiResp);
            // A first status element of "0" returns before binding, so the collection view stays
            // empty.
            if (stsArr[0] == "0")
            {
                return;
            }


            // Only a reply that starts with "[" is deserialized as a list, and any other reply
            // leaves the view unbound.
            if (ApiResp.StartsWith("["))
            {
                senses = JsonConvert.DeserializeObject<List<Models.torsatro>>(ApiResp);
                collectionViewListHorizontal.ItemsSource = senses;
            }
        }

        private void collectionViewListHorizontal_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var value = e.CurrentSelection.ToString();
        }
    }
}
