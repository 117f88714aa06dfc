/*
 * Holds the app's static settings: user and client identity, API keys, relative routes, the alert
 * settings file path and mail account settings. It also provides ApiUrl, which every sender in
 * clsApi uses to send requests to a configured base instead. datatatic supplies seven fixed
 * torsatro records as sample data.
 */
using System;
using System.Collections.Generic;
using System.IO;
using torsaTro.Models;
using Newtonsoft.Json;

namespace torsaTro
{
    public class clsSetting
    {
        /// <summary>
        /// serializeData_bd copies this, secretkey_bd and clientid_bd into the first record of each
        /// posted list; serializeData copies MyAPIKey.
        /// </summary>
        public static string userid = "demo_user01";
        public static string MyAPIKey = "<MY_API_KEY>";
        /// <summary>
        /// Relative routes with no leading slash, meant to be appended to a root URL that ends in a
        /// slash, as serializeData and serializeData_bd do.
        /// </summary>
        public static string panchang = "panchang/getPanchangDetails";
        public static string lc = "Horo/getchart";
        public static string pp = "Horo/getpp";


        public static string clientid_bd = "<CLIENT_ID>";
        public static string secretkey_bd = "<SECRET_KEY_BD>";
     
        public static string save_bd = "bd/saveupdate";
        public static string delete_bd = "bd/Del";
        public static string getAll_bd = "bd/getall";

        /// <summary>
        /// Evaluated once, when the class is first used, under the user's documents folder.
        /// </summary>
        public static string alertFile =
    Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), "alertSettings.setting");

        /// <summary>
        /// When set (scheme and host, e.g. http://127.0.0.1:5000), it replaces the scheme and host of
        /// every URL the transport methods send; unset, the URLs stay as written.
        /// </summary>
        public static string ApiBaseUrl;
        public static string SmtpHost = "smtp.gmail.com";
        /// <summary>
        /// 587 is the mail submission port, normally used with STARTTLS.
        /// </summary>
        public static int SmtpPort = 587;
        /// <summary>The account the OTP mails are sent from; its password is set here, not in the mail code.</summary>
        public static string SmtpUser = "otp.sender@mail.example";
        public static string SmtpPassword = "YOUR_SMTP_PASSWORD";

        /// <summary>
        /// With a base of scheme and host ending in a slash and a url whose path and query are
        /// /bd/getall?x=1, the slash is trimmed, giving the base followed by /bd/getall?x=1. A root
        /// URL such as rootUrl_bd maps to the base plus a single slash. A relative url or an unset
        /// base returns the input unchanged, and any fragment is dropped because only PathAndQuery
        /// is kept.
        /// </summary>
        public static string ApiUrl(string url)
        {
            if (string.IsNullOrEmpty(ApiBaseUrl) || !Uri.TryCreate(url, UriKind.Absolute, out Uri u))
                return url;
            return ApiBaseUrl.TrimEnd('/') + u.PathAndQuery;
        }

    }

    internal class datatatic
    {
        /// <summary>
        /// Builds a new list on each call, so changes made by one caller do not reach the next. The
        /// date parts are strings with leading zeros, such as Month "02".
        /// </summary>
        public static IEnumerable<torsatro> Get()
        {
            return new List<torsatro>
        {
            new torsatro
            {
                Userid = "1",
                Name = "Sample Person One",
                PhotoUrl = "Source/p1.jpg",
                Email = "person1@mail.example",
                Phone = "5550100001",
                Country = "India",
                Date = "29",
                Month = "02",
                Year = "1993",
                Place = "Delhi",
            },
            new torsatro
            {
                Userid = "2",
                Name = "Sample Person Two",
                PhotoUrl = "p2.jpg",
                Email = "person2@mail.example",
                Phone = "5550100002",
                Country = "India",
                Date = "30",
                Month = "06",
                Year = "1995",
                Place = "Delhi",
            },
            new torsatro
            {
                Userid = "3",
                Name = "Sample Person Three",
                PhotoUrl = "p3.jpg",
                Email = "person3@mail.example",
                Phone = "5550100003",
                Country = "India",
                Date = "12",
                Month = "05",
                Year = "1998",
                Place = "Delhi",
            },
            new torsatro
            {
                Userid = "4",
                Name = "Sample Person Four",
                PhotoUrl = "p1.jpg",
                Email = "person4@mail.example",
                Phone = "5550100004",
                Country = "India",
                Date = "15",
                Month = "08",
                Year = "1995",
                Place = "Delhi",
            },
            new torsatro
            {
                Userid = "5",
                Name = "Sample Person Five",
                PhotoUrl = "p2.jpg",
                Email = "person5@mail.example",
                Phone = "5550100005",
                Country = "India",
                Date = "03",
                Month = "10",
                Year = "1999",
                Place = "Delhi",
            },
            new torsatro
            {
                Userid = "6",
                Name = "Sample Person Six",
                PhotoUrl = "p3.jpg",
                Email = "person6@mail.example",
                Phone = "5550100006",
                Country = "India",
                Date = "26",
                Month = "12",
                Year = "2001",
                Place = "Delhi",
            },
            new torsatro
            {
                Userid = "7",
                Name = "Sample Person Seven",
                PhotoUrl = "p2.jpg",
                Email = "person7@mail.example",
                Phone = "5550100007",
                Country = "India",
                Date = "13",
                Month = "04",
                Year = "2003",
                Place = "Delhi",
            },
            };
        }
    }

}
