/*
 * Extends the basic user record with device, session, login, activation and payment state for one
 * app install.
 */
using torsaTro.Gen_Classes;
using System;
using Xamarin.Essentials;

namespace torsaTro.Models
{
    public class clsUserDetails:BasicUserDetails
    {
        public string prod_id { get; set; }
        public string device_id { get; set; }
        public string device_name { get; set; }
        /// <summary>
        /// Read from Xamarin.Essentials VersionTracking on every access, so it has no setter.
        /// </summary>
        public string AppVersion => VersionTracking.CurrentVersion;
        public string ip { get; set; }
        public bool login_status { get; set; }
        public DateTime logindate { get; set; }
        public DateTime logoutdate { get; set; }
        public DateTime startdate { get; set; }
        public DateTime lastSyncedDate { get; set; }
        public int editor { get; set; }
        /// <summary>
        /// Expression-bodied, so it returns the same fixed string on every read and cannot be set.
        /// </summary>
        public string appkey => "YOUR_APP_KEY";
        /// <summary>
        /// Copied from clsGen.publickey when the object is constructed; later changes to
        /// clsGen.publickey do not reach existing instances.
        /// </summary>
        public string publickey { get; set; } = clsGen.publickey;
        public string a_key { get; set; }
        public int activation { get; set; }
        public string devId { get; set; }
        public bool blocked { get; set; }
        public int sno { get; set; }
        public string appname = "Kundli Chakra 2023";
        public string sessionid { get; set; }       
        /// <summary>
        /// A separate property from login_status; nothing here keeps the two equal.
        /// </summary>
        public bool loginStatus { get; set; }
        public bool paymentStatus { get; set; }
        public bool exitType { get; set; }
        public DateTime registerdate { get; set; }
    }
}
