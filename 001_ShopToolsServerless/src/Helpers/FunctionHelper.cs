/*
 * Offers two static checks: whether a network connection is up, and whether a string is a JSON
 * object or array that Json.NET can parse.
 */
using System;

using System.Windows.Forms;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;

namespace ShopToolsServerless.Helpers
{
    class FunctionHelper
    {
        public static bool CheckInternetConnection()
        {
            try
            {
                // True when the machine has a network connection that is up.
                return System.Net.NetworkInformation.NetworkInterface.GetIsNetworkAvailable();
            }
            catch
            {
                // Any exception from the network query is reported as no connection.
                return false;
            }
            
        }

        public static bool IsValidJson(string strInput)
        {
            if (string.IsNullOrWhiteSpace(strInput)) { return false; }
            strInput = strInput.Trim();
            // Only objects and arrays pass, and the string is trimmed first, so " [1] " parses. A
            // valid scalar such as "42" returns false without any parse attempt, and a bracketed
            // but malformed string such as "{bad}" returns false from the catch.
            if ((strInput.StartsWith("{") && strInput.EndsWith("}")) || //For object
                (strInput.StartsWith("[") && strInput.EndsWith("]"))) //For array
            {
                try
                {
                    JToken.Parse(strInput);
                    return true;
                }
                catch (JsonReaderException)
                {
                    //Exception in parsing json
                    
                    return false;
                }
                catch (Exception) //some other exception
                {
                   
                    return false;
                }
            }
            else
            {
                return false;
            }
        }


    }
}
