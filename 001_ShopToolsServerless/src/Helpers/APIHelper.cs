/*
 * Sends GET, PUT and POST requests to a JSON web API and returns the response body as text. The
 * URL is built by joining a base URL, router and method name as path segments. The appId and
 * appKey headers are added only when they are not blank. Every failure, including error status
 * codes that make GetResponse throw, is caught and turned into an empty string, so callers must
 * treat empty as failure. GET passes the body through Json.NET before returning it, while PUT and
 * POST return it as read.
 */
using System;
using System.Text;
using System.Net;
using System.IO;
using System.Collections;
using Newtonsoft.Json;

namespace ShopToolsServerless.Helpers
{
    class APIHelper
    {
        public string WEBApiGet(string urlRequest, string router, string method, string appId, string appKey, string keyword, Hashtable htParameter)
        {
            try
            {
                string requestUrl = urlRequest + "/" + router + "/" + method + "/" + keyword;
                if (htParameter != null)
                {
                    int i = 0;
                    foreach (var key in htParameter.Keys)
                    {
                        // The first pair starts the query with "?" and each later one with "&".
                        // Keys and values go in as their ToString text, so a null value gives
                        // "key=". Hashtable enumeration decides the order of the pairs.
                        requestUrl = i == 0 ? requestUrl + "?" + key?.ToString() + "=" + htParameter[key]?.ToString() : requestUrl + "&" + key?.ToString() + "=" + htParameter[key]?.ToString();
                        i++;
                    }
                }

                HttpWebRequest Request;
                Request = (HttpWebRequest)WebRequest.Create(requestUrl);
                Request.AllowAutoRedirect = true;
                Request.Accept = "application/json; charset=UTF-8";
                Request.Method = "GET";
                if (!string.IsNullOrWhiteSpace(appId)) Request.Headers.Add("appId", appId);
                if (!string.IsNullOrWhiteSpace(appKey)) Request.Headers.Add("appKey", appKey);
                Request.KeepAlive = true;

                // GetResponse throws a WebException for 4xx and 5xx replies, and the catch turns
                // that into an empty result.
                HttpWebResponse response = (HttpWebResponse)Request.GetResponse();
                StreamReader sr = new StreamReader(response.GetResponseStream());
                string JsonRespond = sr.ReadToEnd();
                response.Close();
                // Parsing and printing the body again changes its JSON layout. A body that is not
                // JSON, or that parses to null, ends in the catch and returns an empty string.
                var result = JsonConvert.DeserializeObject(JsonRespond).ToString();
                return result;

            }
            catch (Exception)
            {
                return string.Empty;
            }
        }
        public string WEBApiPut(string urlRequest, string router, string method, string appId, string appKey, String jsonInput)
        {

            try
            {
                string requestUrl = urlRequest + "/" + router + "/" + method;
                HttpWebRequest Request;
                Request = (HttpWebRequest)WebRequest.Create(requestUrl);
                Request.AllowAutoRedirect = true;
                Request.ContentType = "application/json; charset=UTF-8";
                Request.Method = "PUT";
                if (!string.IsNullOrWhiteSpace(appId)) Request.Headers.Add("appId", appId);
                if (!string.IsNullOrWhiteSpace(appKey)) Request.Headers.Add("appKey", appKey);
                Request.KeepAlive = true;

                // A null jsonInput makes GetBytes throw, so the method returns an empty string
                // before any body is written.
                byte[] data = Encoding.UTF8.GetBytes(jsonInput);
                // ContentLength must be set before GetRequestStream is called. It is the UTF-8
                // byte count, which is larger than the character count for non-ASCII text.
                Request.ContentLength = data.Length;
                Stream stream = Request.GetRequestStream();
                stream.Write(data, 0, data.Length);
                stream.Close();

                string jsonResult = null;

                using (HttpWebResponse response = Request.GetResponse() as HttpWebResponse)
                {
                    var reader = new StreamReader(response.GetResponseStream());
                    jsonResult = reader.ReadToEnd();
                }
                // Unlike WEBApiGet, the body is returned exactly as read, with no JSON round trip.
                return jsonResult;
            }
            catch (Exception)
            {
                return string.Empty;
            }
        }
        /// <summary>
        /// Handles the URL, headers and body the same way as WEBApiPut; only the HTTP verb differs.
        /// </summary>
        public string WEBApiPost(string urlRequest, string router, string method, string appId, string appKey, String jsonInput)
        {
            try
            {
                string requestUrl = urlRequest + "/" + router + "/" + method;
                HttpWebRequest Request;
                Request = (HttpWebRequest)WebRequest.Create(requestUrl);
                Request.AllowAutoRedirect = true;
                Request.ContentType = "application/json; charset=UTF-8";
                Request.Method = "POST";
                if (!string.IsNullOrWhiteSpace(appId)) Request.Headers.Add("appId", appId);
                if (!string.IsNullOrWhiteSpace(appKey)) Request.Headers.Add("appKey", appKey);
                Request.KeepAlive = true;

                byte[] data = Encoding.UTF8.GetBytes(jsonInput);
                Request.ContentLength = data.Length;
                Stream stream = Request.GetRequestStream();
                stream.Write(data, 0, data.Length);
                stream.Close();

                string jsonResult = null;

                using (HttpWebResponse response = Request.GetResponse() as HttpWebResponse)
                {
                    var reader = new StreamReader(response.GetResponseStream());
                    jsonResult = reader.ReadToEnd();
                }
                return jsonResult;
            }
            catch (Exception)
            {
                return string.Empty;
            }
        }
    }
}
