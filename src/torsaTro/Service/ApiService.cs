/*
 * Static helpers that call the remote API, passing each full URL through clsSetting.ApiUrl first.
 * Synchronous methods use HttpWebRequest and return the raw response text or a fixed status
 * string. Asynchronous methods use HttpClient and deserialize JSON with Newtonsoft into model
 * lists, returning null on failure where they catch errors. chkErrstatus reads a returned string
 * for an error object. auth_token supplies the credential fields that PostApi and getPlacePost
 * append to their form body or query string.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.Tracing;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.NetworkInformation;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using RestSharp;
using Xamarin.Essentials;

namespace torsaTro.Service
{
    public static class ApiService
    {
        /// <summary>
        /// Returns "No Internet Connection" without sending anything when no network interface is
        /// available. Otherwise it posts postData as a form-encoded body with the credential fields
        /// appended, and returns the response body.
        /// </summary>
        public static string PostApi(string url, string postData)
        {
            if (NetworkInterface.GetIsNetworkAvailable())
            {
                string returnData="";
                try
                {
                    HttpWebRequest httpWebRequest = (HttpWebRequest)WebRequest.Create(clsSetting.ApiUrl("https://api.torsatro.example/" + url));
                    httpWebRequest.Method = "POST";
                    httpWebRequest.ContentType = "application/x-www-form-urlencoded";
           
               // The token is appended before encoding so that ContentLength counts it; it starts
               // with "&", so postData such as "a=1" becomes "a=1&apisecretkey=…&clientid=…".
               postData = postData + auth_token() ;
 
                    byte[] bytes = Encoding.UTF8.GetBytes(postData);
                    // ContentLength is set before the request stream is written, because the
                    // header cannot change once writing starts.
                    httpWebRequest.ContentLength = (long)bytes.Length;
                    httpWebRequest.GetRequestStream().Write(bytes, 0, bytes.Length);

                    var response = httpWebRequest.GetResponse();
                    Stream dataStream = response.GetResponseStream();

                    StreamReader reader = new StreamReader(dataStream);
                     returnData = reader.ReadToEnd();
                   
                    dataStream.Dispose();

                    reader.Dispose();

                }
                catch (WebException http)
                {
                    // ProtocolError means the server answered with a non-success status. Its body
                    // is returned just like a success body, so callers pass the result to
                    // chkErrstatus to tell the two apart.
                    if (http.Status == WebExceptionStatus.ProtocolError)
                    {
                        using (var stream = new StreamReader(http.Response.GetResponseStream()))
                        {
                            returnData = stream.ReadToEnd();
                        }
                    }
                    // Only timeouts get a message; other WebException statuses leave returnData
                    // empty, and exceptions of other types propagate to the caller.
                    if (http.Status == WebExceptionStatus.Timeout)
                    {
                        returnData = "Request timeout is expired.";
                    }
                }
                return returnData;
            }
            return "No Internet Connection";
        }
        /// <summary>
        /// Follows the same flow as PostApi, but targets another host, sends a JSON content type,
        /// and sends postData unchanged without the auth_token fields.
        /// </summary>
        public static string PostApijson(string url, string postData)
        {
            if (NetworkInterface.GetIsNetworkAvailable())
            {
                string returnData = "";
                try
                {
                    HttpWebRequest httpWebRequest = (HttpWebRequest)WebRequest.Create(clsSetting.ApiUrl("https://astro.torsatro.example/" + url));
                    httpWebRequest.Method = "POST";

                    httpWebRequest.ContentType = "application/Json";




                    byte[] bytes = Encoding.UTF8.GetBytes(postData);
                    httpWebRequest.ContentLength = (long)bytes.Length;
                    httpWebRequest.GetRequestStream().Write(bytes, 0, bytes.Length);

                    var response = httpWebRequest.GetResponse();
                    Stream dataStream = response.GetResponseStream();

                    StreamReader reader = new StreamReader(dataStream);
                    returnData = reader.ReadToEnd();

                    dataStream.Dispose();

                    reader.Dispose();
                    return returnData;

                }
                catch (WebException http)
                {
                    if (http.Status == WebExceptionStatus.ProtocolError)
                    {
                        using (var stream = new StreamReader(http.Response.GetResponseStream()))
                        {
                            returnData = stream.ReadToEnd();
                        }
                    }
                    if (http.Status == WebExceptionStatus.Timeout)
                    {
                        returnData = "Request timeout.";
                    }
                    return returnData;
                }


            }



            return "No Internet Connection";
        }
        /// <summary>
        /// Posts data as JSON to url, resolved against the base address, and expects a JSON array
        /// of strings back. The status code is not checked, so an error body is parsed too, and a
        /// body that is not a string array makes DeserializeObject throw.
        /// </summary>
        public static async Task<string[]> post2(string data,  string url)
        {
            var httpClient = new HttpClient();
            httpClient.BaseAddress = new Uri(clsSetting.ApiUrl("https://api.torsatro.example/"));

            var content = new StringContent(data, Encoding.UTF8, "application/json");
            var response = await httpClient.PostAsync(url, content);

            string postContent = await response.Content.ReadAsStringAsync();
            var r = JsonConvert.DeserializeObject<string[]>(postContent);
            return r;
        }
        public static void GetSyncFiles(string path)
        {
        }
       
        /// <summary>
        /// Returns {"1", ""} by default. A response starting with "{" is treated as an error
        /// object, giving {"0", Message}; for example, {"Message":"bad"} gives {"0","bad"}. An
        /// array response keeps the default, a missing Message gives null in slot 1, and malformed
        /// text starting with "{" throws from JObject.Parse.
        /// </summary>
        public static string[] chkErrstatus(string res)
        {
            string[] status = new string[] { "1", "" };
            if (!string.IsNullOrEmpty(res) && res.Substring(0, 1) == "{")
            {
                var messageObject = JObject.Parse(res);

                status[0] = "0";
                status[1] = (string)messageObject.SelectToken("Message");
            }
            return status;

        }

        /// <summary>
        /// Sends a POST with no body; the country is fixed in the query string and the credentials
        /// follow it.
        /// </summary>
        public static async Task<List<Models.placeList>> getPlacePost()
        {
            var httpClient = new HttpClient();
            httpClient.BaseAddress = new Uri(clsSetting.ApiUrl("https://api.torsatro.example/"));

            
          

            
            var message = "atlas/getall?country=india" + auth_token();
          
                     
             
            var request = new HttpRequestMessage(HttpMethod.Post, message);

            var response = await httpClient.SendAsync(request);

            string postContent = await response.Content.ReadAsStringAsync();
            var r = JsonConvert.DeserializeObject<List<Models.placeList>>(postContent);
            return r;
        }
        /// <summary>
        /// GetStringAsync throws on a non-success status, so this method either returns the parsed
        /// list or propagates the exception.
        /// </summary>
        public static async Task<List<Models.torsatro>> getTorsaTro()
        {

            var httpClient = new HttpClient();
            var response = await httpClient.GetStringAsync(clsSetting.ApiUrl("https://api.torsatro.example/bd/getall"));
           var data=   JsonConvert.DeserializeObject<List<Models.torsatro>>(response);
            return data;

        }
        /// <summary>
        /// postdata is concatenated directly onto the path, so it must carry its own separator, for
        /// example "?id=1". Any exception is returned as its ToString() text in place of a response
        /// body.
        /// </summary>
        public static string GetApi(string url,string postdata)
      {
            string returnData = "";
try
{
            WebRequest wrObjGet = WebRequest.Create(clsSetting.ApiUrl("https://api.torsatro.example/" + url +postdata));
            HttpWebResponse response = (HttpWebResponse)wrObjGet.GetResponse();
            StreamReader sr = new StreamReader(response.GetResponseStream());
                returnData= sr.ReadToEnd().ToString();

            }
            catch (Exception e)
            {
                returnData = e.ToString();
            
            }
            return returnData;
        }
        /// <summary>
        /// Returns the parsed country list only on a success status; a non-success status or any
        /// exception yields null.
        /// </summary>
        public static async Task<List<Models.countryList>> getCountryList()
        {
            var requestUrl = new Uri(clsSetting.ApiUrl("https://api.torsatro.example/atlas/getcountry"));

            try
            {
                var httpClient = new HttpClient();
                var httpResponseMessage = await httpClient.GetAsync(requestUrl);
                if(httpResponseMessage.IsSuccessStatusCode)
                {
                    var jsonString = await httpResponseMessage.Content.ReadAsStringAsync();
                    var r = JsonConvert.DeserializeObject<List<Models.countryList>>(jsonString);
                    return r;
                }
            }
            catch(Exception ex)
            {
                var msg = ex.Message;
            }
            return null;
        }


        /// <summary>
        /// Returns the response body on success. When getcountries is true, the country-list URL is
        /// used and place and country are ignored. A timeout returns "Time Out"; other WebException
        /// outcomes fall through to the empty string s.
        /// </summary>
        public static string Getplaces(string place,string country, bool getcountries)
        {
            string requestUrl = "https://api.torsatro.example/atlas/find?places=" + place + "&country=" + country;
            if (getcountries)

                requestUrl = "https://api.torsatro.example/atlas/getcountry";
            string s = "";
            try
            {
                WebRequest wrObjGet = WebRequest.Create(clsSetting.ApiUrl(requestUrl));
              
                
                    HttpWebResponse response = (HttpWebResponse)wrObjGet.GetResponse();
                    StreamReader sr = new StreamReader(response.GetResponseStream());
                    return sr.ReadToEnd().ToString();

                
            }
            catch (WebException http)
            {
                if (http.Status == WebExceptionStatus.ProtocolError)
                {
                    var r = JsonConvert.DeserializeObject(new StreamReader(http.Response.GetResponseStream()).ReadToEnd().ToString());

                   
                }
                else if (http.Status == WebExceptionStatus.Timeout) { return "Time Out"; }
         
            }
                return s;
        }
        /// <summary>
        /// place and country are inserted into the query string as given, without escaping. The
        /// method returns null on a non-success status or an exception.
        /// </summary>
        public static async Task<List<Models.placeList>> getPlaceList(string place,string country)
        {
            var requestUrl = new Uri(clsSetting.ApiUrl("https://api.torsatro.example/atlas/find?places=" + place + "&country=" + country));

            try
            {
                var httpClient = new HttpClient();
                var httpResponseMessage = await httpClient.GetAsync(requestUrl);
                if (httpResponseMessage.IsSuccessStatusCode)
                {
                    var jsonString = await httpResponseMessage.Content.ReadAsStringAsync();
                    var r = JsonConvert.DeserializeObject<List<Models.placeList>>(jsonString);
                    return r;
                }
            }
            catch (Exception ex)
            {
                var msg = ex.Message;
            }
            return null;
        }
        /// <summary>
        /// Parses the state list into placeList models, and returns null on a non-success status or
        /// an exception.
        /// </summary>
        public static async Task< List<Models.placeList>> getStateList(string country)
        {
            var requestUrl = new Uri(clsSetting.ApiUrl("https://api.torsatro.example/atlas/getstate?country=" + country));

            try
            {
                var httpClient = new HttpClient();
                var httpResponseMessage = await httpClient.GetAsync(requestUrl);
                if (httpResponseMessage.IsSuccessStatusCode)
                {
                    var jsonString = await httpResponseMessage.Content.ReadAsStringAsync();
                    var r = JsonConvert.DeserializeObject<List<Models.placeList>>(jsonString);
                    return r;
                }
            }
            catch (Exception ex)
            {
                var msg = ex.Message;
            }
            return null;
        }
        /// <summary>
        /// Builds the credential fields starting with "&amp;", so the result can only follow an
        /// existing query or form string, never start one.
        /// </summary>
        public static string auth_token()
        {
            string authtkn = "&apisecretkey=" + clsSetting.secretkey_bd +"&clientid=" + clsSetting.clientid_bd;
            return authtkn;
        }
    }
}
