/*
 * Holds process-wide static settings and shared state, plus nested data shapes used with the web
 * API. The settings are read from the application config file and config.ini when each class is
 * first touched. A missing file or key leaves those values empty or null rather than stopping
 * startup.
 */
using System;
using System.Configuration;
using System.Windows.Forms;

using log4net;



using ShopToolsServerless.Models.RequestModel;
using ShopToolsServerless.Models.ResponseModel;
using ShopToolsServerless.Helpers;
using Newtonsoft.Json;
using ShopToolsServerless.Models.Feature;

namespace ShopToolsServerless.Models
{
    public class PrinterModel
    {
        /// <summary>
        /// The printer names are read once from the PRINTER section when the type is initialised.
        /// </summary>
        public static string barcode = IniHelper.ReadIniString("PRINTER", "Barcode");
        public static string receipt = IniHelper.ReadIniString("PRINTER", "Receipt");
    }
    public class MasterModel
    {
        /// <summary>
        /// Starts empty. GetMasterData uses it as the last URL segment, so while it is empty the
        /// request URL ends in "/GetMasterData/".
        /// </summary>
        public static string sBranchId = string.Empty;
        /// <summary>
        /// Null when the ApiUrl setting is absent. The built URL then has no host,
        /// WebRequest.Create throws, and the API calls return empty strings.
        /// </summary>
        public static string sUrlApi = ConfigurationManager.AppSettings["ApiUrl"];
        public static ResLoginModel sLoginModel = new ResLoginModel();
        public static string versionProgram = "V1.1.0 Build: 20201221";

        public static string appId = IniHelper.ReadIniString("APISERVERLESS", "AppID");
        /// <summary>
        /// Empty when config.ini lacks the key, and APIHelper then sends no appId or appKey header.
        /// </summary>
        public static string appKey = IniHelper.ReadIniString("APISERVERLESS", "AppKey");

        /// <summary>
        /// AppName and FeatureSettings start null.
        /// </summary>
        public static ResGetFeatureSetting features = new ResGetFeatureSetting();

        #region Api Status
        public class Status
        {
            public string statusCode { get; set; }
            public string statusDesc { get; set; }
        }
        #endregion

        #region Vas Change Recived To
        public class ChangeReceivedTypeModel
        {
            public string branchId { get; set; }
            public string receiptNo { get; set; }
            public DateTime receiptDate { get; set; }
            public string taxinvoiceNo { get; set; }
            public string taxStatus { get; set; }
            public Double totalAmount { get; set; }
            public Double totalDiscount { get; set; }
            public string curReceived { get; set; }
            public string newReceived { get; set; }
            public string refNo { get; set; }
            public string updatedBy { get; set; }
            public string hostname { get; set; }
            public string remark { get; set; }
            public string edcApproveCode { get; set; }
            public string edcRefNo { get; set; }
        }

        #endregion
        #region Vas Getmaster profile
        public class MasterProfile
        {
            /// <summary>
            /// There are no JsonProperty attributes here, so Json.NET matches JSON keys such as
            /// "profile" by property name, ignoring case.
            /// </summary>
            public profileInfo profile { get; set; }
        }
        public class profileInfo
        {
            public string taxinvoiceCompanyName { get; set; }
            public string taxinvoiceAddress1 { get; set; }
            public string taxinvoiceAddress2 { get; set; }
            public string taxinvoiceTelephone { get; set; }
            public string taxinvoiceId { get; set; }
        }
        #endregion
    }
}
