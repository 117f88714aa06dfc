/*
 * Sends the app's HTTP requests to the chart and account services and returns their replies as
 * strings or lists. Each call builds a full URL from one of the root constants plus a route and
 * passes it through clsSetting.ApiUrl, so a configured base can replace the scheme and host. It
 * then posts JSON with a bearer token through RestSharp, HttpWebRequest or HttpClient. The
 * serialize helpers first stamp credentials from clsSetting onto the payload and then hand off to
 * webResponsePost. chkErrstatus is the shared step that splits a raw reply into a status flag and
 * a message, as authenticateApplication shows.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Http;
using Supremes;
using Supremes.Nodes;

using System.Net.Http.Headers;
using System.Text;
using torsaTro.Gen_Classes;
using torsaTro.Models;
using Newtonsoft.Json;
using Xamarin.Essentials;
using Xamarin.Forms;
using RestSharp;
using System.Net.Sockets;

using System.Runtime.CompilerServices;
using torsaTro.Interfaces;
using Newtonsoft.Json.Linq;
using Debug = System.Diagnostics.Debug;
using System.Linq;
using System.Threading.Tasks;

namespace torsaTro
{
    public class clsApi
    {
        #region Urls

        /// <summary>
        /// Root for serializeData; routes are appended directly, so this trailing slash is what
        /// separates host and route.
        /// </summary>
        public const string rootUrl_KPS = "https://astro.chartservice.example/"; 

        /// <summary>
        /// Default root for most calls here, including the account, exception and auth routes and
        /// post2's base address.
        /// </summary>
        public const string rootUrl_bd = "https://api.chartservice.example/";

        public const string rootSubscriptionUrl = "https://www.vendorsite.example/Home/";
        public const string rootCzUrl = "https://www.vendorsite.example/czone/about.html";
        #endregion


        /// <summary>
        /// Bearer token sent by webResponsePost, PostApijson2 and, unless blnAtlas is set,
        /// PostApijson.
        /// </summary>
        private static string ApiKey = "<API_KEY>";
        public const string appkey = "<APP_KEY>";

        public const string loginCheck = "loginregister/loginapp";
        /// <summary>
        /// Sent as the applicationkey field by authenticateApplication.
        /// </summary>
        public const string devToken = "<DEV_TOKEN>";
        /// <summary>
        /// Used instead of ApiKey as the bearer token when PostApijson is called with blnAtlas
        /// true.
        /// </summary>
        public const string atlasToken = "<ATLAS_TOKEN>";

        /// <summary>
        /// Same route that GetUserDataByToken writes out as a literal; changing one does not change
        /// the other.
        /// </summary>
        public const string getUserType = "loginregister/getUserByToken";

        public const string UserOrderList = "UserOrderList";
        public const string AppPlanls = "AppPlanls";

        public static string MyAPIKey = "<MY_API_KEY>";

        public static string clientid_bd = "<CLIENT_ID>";

        public static string apiKey = "123456789123456789";

        public static string secretKey = "987654321987654321";

        public static string secretkey_bd = "<SECRET_KEY_BD>";


        #region bd api
        /// <summary>
        /// Only the first list element receives the user id, secret key and client id from
        /// clsSetting, so the list must hold at least one item; an empty list throws
        /// ArgumentOutOfRangeException. The whole list is then posted as a JSON array to rootUrl_bd
        /// plus route.
        /// </summary>
        public static string serializeData_bd(string route, List<torsatro> bd)
        {
            bd[0].Userid = clsSetting.userid;
            bd[0].apisecretkey = clsSetting.secretkey_bd;
            bd[0].clientid = clsSetting.clientid_bd;
            var url = rootUrl_bd + route;

          return webResponsePost(JsonConvert.SerializeObject(bd), url);
        }
        #endregion

        /// <summary>
        /// Overwrites the payload's key with clsSetting.MyAPIKey and posts it as JSON to
        /// rootUrl_KPS plus route, returning the raw reply.
        /// </summary>
        public static string serializeData(string route, bdshort tc)
        {
            tc.MyAPIKey = clsSetting.MyAPIKey;
            var url = rootUrl_KPS + route;
            return webResponsePost(JsonConvert.SerializeObject(tc), url);

          
        }
        /// <summary>
        /// Scrapes the store listing page for this app's package and returns the version text, or
        /// null when the request fails before any value is set.
        /// </summary>
        public static string GetAndroidStoreAppVersion()
        {
            string androidStoreVersion = null;

            try
            {
                using (HttpClient hc = new HttpClient())
                {
                    HttpResponseMessage response = hc.GetAsync(clsSetting.ApiUrl("https://play.google.com/store/apps/details?id=" + AppInfo.PackageName + "&hl=en_CA")).Result;
                    // containsOwn matches divs whose own text holds the label, not text inherited
                    // from child elements.
                    Elements versionElements = Dcsoup.Parse(response.Content.ReadAsStringAsync().Result).Select("div:containsOwn(Current Version)");
                    androidStoreVersion= versionElements.Text;
                    // Replaces the label text with the value three levels away: the first sibling
                    // of the first match, its first child, then that child's first child. If
                    // nothing matched, indexing [0] throws and the catch below runs.
                    androidStoreVersion = versionElements[0].SiblingElements.First.Children.First.Children.First.Text;
                }
            }
            catch (Exception e)
            {
                // Exceptions are only printed; the method then returns whatever was assigned
                // before the failure.
                System.Console.WriteLine(e.Message);
            }





            return androidStoreVersion;
        }

        /// <summary>
        /// Builds an exception report from the device details, the message, the app key and the
        /// current page, and posts it to the SaveException route; the reply is returned unchecked.
        /// </summary>
        public static  string ChangeLoginSession(string Exceptionmessage)
        {/*Save Exception Details*/
            
            var device = clsGen.getDeviceDetails();
            device.ExceptionMsg = Exceptionmessage;
            device.appKey = appkey;
            var date = DateTime.Now;
            device.exceptionPage = clsGen.CurrentPage;
            // Rebuilding the value from its parts drops the milliseconds and leaves Kind
            // unspecified, e.g. 10:15:42.731 becomes 10:15:42.
            device.errorDate = new DateTime(date.Year, date.Month, date.Day, date.Hour, date.Minute, date.Second);
            var url = rootUrl_bd + "loginregister/SaveException";
            return webResponsePost(JsonConvert.SerializeObject(device), url);
           
        }

        /// <summary>
        /// Unlike the other senders, this one is asynchronous, adds no Authorization header and
        /// deserializes the reply into a torsatro list. A relative url resolves against the
        /// rewritten rootUrl_bd; an absolute url ignores BaseAddress and bypasses ApiUrl.
        /// </summary>
        public static async Task<List<torsatro>> post2(string data, string url)
        {
            HttpClient client = new HttpClient();
            client.BaseAddress = new Uri(clsSetting.ApiUrl(rootUrl_bd));
            var content = new StringContent(data, Encoding.UTF8, "application/json");
            var response = await client.PostAsync(url, content);
            var result = await response.Content.ReadAsStringAsync();
            // The status code is not checked. An empty body yields null, and a body that is not a
            // JSON array throws from Newtonsoft.
            var obj = JsonConvert.DeserializeObject<List<torsatro>>(result);
            return obj;
        }
        /// <summary>
        /// Posts postData with HttpWebRequest and the ApiKey bearer token, returning the body on
        /// success. On an HTTP error status it returns the error body as reformatted JSON, or an
        /// empty string if that body is not JSON. A timeout or any other WebException status also
        /// yields an empty string, while other exception types propagate.
        /// </summary>
        public static string PostApijson2(string url, string postData, string rooturl = rootUrl_bd)
        {
            string jsondata = ""; 
            try
            {


                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(clsSetting.ApiUrl(rooturl + url));
                request.Method = "POST";
                request.ContentType = "application/json";
                byte[] byteArray = Encoding.UTF8.GetBytes(postData);
                // ContentLength must be set before GetRequestStream opens the body, and it counts
                // UTF-8 bytes, not characters.
                request.ContentLength = byteArray.Length;
                request.UserAgent = "AgentValue";
                request.Headers.Add("Authorization", "Bearer " + ApiKey);
                using (System.IO.Stream dataStream = request.GetRequestStream())
                {
                    dataStream.Write(byteArray, 0, byteArray.Length);
                }
                HttpWebResponse response = (HttpWebResponse)request.GetResponse();
                System.IO.Stream dataResponseStream = response.GetResponseStream();
                System.IO.StreamReader sReader = new System.IO.StreamReader(dataResponseStream);

                jsondata = sReader.ReadToEnd();
                dataResponseStream.Dispose();
                sReader.Dispose();
                return jsondata;
            }
            catch (WebException ex)
            {
                if (ex.Status == WebExceptionStatus.ProtocolError)
                {
                    using (System.IO.StreamReader reader = new System.IO.StreamReader(ex.Response.GetResponseStream()))
                    {
                      

                        try
                        {
                            // Parsing and then calling ToString re-serializes the error JSON with
                            // indentation, so its layout differs from what the server sent.
                            object errorObject = JsonConvert.DeserializeObject(reader.ReadToEnd());
                            jsondata = errorObject.ToString();
                        }
                        catch (JsonReaderException)
                        {

                        }
                    }

                }

                else if (ex.Status == WebExceptionStatus.Timeout)
                {          
              jsondata = "";
                }
            }
            return jsondata;

        }

        /// <summary>
        /// Posts postdata through RestSharp to rooturl plus url; blnAtlas chooses atlasToken
        /// instead of ApiKey as the bearer. The status code is not checked, so an error reply's
        /// body is returned just like a success.
        /// </summary>
        public static string PostApijson(string url, string postdata, string rooturl = rootUrl_bd,bool blnAtlas=false)
        {

            var client = new RestClient(clsSetting.ApiUrl(rooturl + url));
            var request = new RestRequest(Method.POST);
            request.AddHeader("Content-Type", "application/json");
            request.AddParameter("application/json", postdata, ParameterType.RequestBody);

            if (!blnAtlas)
            {
                request.AddHeader("Authorization", "Bearer " +ApiKey);
            }
            else
            {
                request.AddHeader("Authorization", "Bearer " + atlasToken);
            }

            IRestResponse response = client.Execute(request);
            return response.Content;
        }
        /// <summary>
        /// Splits a reply into {flag, message}, with "1" for success and "0" for failure. An empty
        /// reply gives {"0", ""}, and any reply containing "Exception" gives {"0", "Server Error"}.
        /// A JSON object with a Message field, e.g. {"Message":"Invalid"}, gives {"0", "Invalid"},
        /// while one without it counts as success and is returned whole. Anything else goes through
        /// clsGen.removeSpecialCharacter with flag "1".
        /// </summary>
        public static string[] chkErrstatus(string res)
        {
            string[] arr = new string[]
            {
                "1",""
            };

            if (res == "")
            {
                arr[0] = "0";
                return arr;
            }

            // A null reply fails here, since only the empty string is handled above. Text that
            // starts with { but is not valid JSON makes JObject.Parse throw.
            if (res.Substring(0, 1) == "{" || res.Contains("Exception"))
            {
                if (!res.Contains("Exception"))
                {
                    var exception = (string)JObject.Parse(res).SelectToken("Message");

                    if (exception == null)
                    {
                        arr[1] = res;
                        return arr;
                    }

                    arr[1] = exception;
                }
                else
                {
                    arr[1] = "Server Error";
                }

                arr[0] = "0";
            }
            else
            {
                arr[1] = clsGen.removeSpecialCharacter(res);
            }

            return arr;
        }

        /// <summary>
        /// Shared sender behind serializeData, serializeData_bd, ChangeLoginSession,
        /// authenticateApplication and GetUserDataByToken. It posts JSON with the ApiKey bearer
        /// token and returns the body as received.
        /// </summary>
        public static string webResponsePost(string postData, string url)
        {
            var client = new RestClient(clsSetting.ApiUrl(url));
            var request = new RestRequest(Method.POST);
            request.AddHeader("Content-Type", "application/json");
            request.AddHeader("Authorization", "Bearer " + ApiKey);
            request.AddParameter("application/json", postData, ParameterType.RequestBody);
            IRestResponse response = client.Execute(request);

            return response.Content;
        }

        /// <summary>
        /// Posts the device token and devToken as a JSON object to the auth route, then runs the
        /// reply through chkErrstatus.
        /// </summary>
        public static string authenticateApplication()
        {
            var hashToken = new Dictionary<string, string>()
           {
                {   "DeviceToken","<DEVICE_TOKEN>"},
                { "applicationkey",devToken }
           };

            var postData = JsonConvert.SerializeObject((Object)hashToken); //'your Dictionary as JSON

            var url = rootUrl_bd + "auth/authapp";

            var response = webResponsePost(postData, url);

            var status = chkErrstatus(response);

            // Both branches return the message slot: the cleaned reply when the flag is "1", and
            // the error text when it is "0".
            if (status[0]=="1")
            {
                return status[1];
            }
            else
            {
                return status[1];
            }


       

        }
        /// <summary>
        /// Sends a GET through RestSharp and returns the body. If a WebException is caught, an HTTP
        /// error body comes back as reformatted JSON, a timeout as the text "Time Out", and any
        /// other status as an empty string.
        /// </summary>
        public static string webResponseGet(string url)
        {
            string htmlData = "";

            
            try
            {
              
                var client = new RestClient(clsSetting.ApiUrl(url));
                    // -1 turns off the request timeout, so the call waits until the server answers
                    // or the connection drops.
                    client.Timeout = -1;
                var request = new RestRequest(Method.GET);
                IRestResponse response = client.Execute(request);
                htmlData = response.Content;

                return htmlData;
            }
            catch (WebException webEx)
            {
                if (webEx.Status == WebExceptionStatus.ProtocolError)
                {

                    using (System.IO.StreamReader reader = new System.IO.StreamReader(webEx.Response.GetResponseStream()))
                    {

                        // Unlike PostApijson2, nothing here catches a non-JSON error body, so the
                        // JsonReaderException leaves this method.
                        object errorObject = JsonConvert.DeserializeObject(reader.ReadToEnd());
                        htmlData = ((Object)errorObject).ToString();



                    }
                }


                else if (webEx.Status == WebExceptionStatus.Timeout)
                {

                    return "Time Out";
                }


                return htmlData;

            }
        }


        /// <summary>
        /// A null or empty token returns string.Empty without sending a request. Otherwise the
        /// token is wrapped in an AppUsers object and the raw reply is returned.
        /// </summary>
        public static string GetUserDataByToken(string token)
        {
            if (!string.IsNullOrEmpty(token))
            {
                AppUsers appUsers = new AppUsers();
                appUsers.Token = token;
             

                string userdata = webResponsePost(JsonConvert.SerializeObject(appUsers), rootUrl_bd + "loginregister/getUserByToken");
                return userdata;
               

            }
            return string.Empty;
        }



    }

    public class clsResponse
    {
        public string Response { get; set; }
        public string Result { get; set; }
    }
}
