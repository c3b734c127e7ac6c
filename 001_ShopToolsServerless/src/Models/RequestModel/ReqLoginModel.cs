/*
 * Login request fields: hostname, appId, appType and counterNo get default values at construction,
 * and the other three start null.
 */
namespace ShopToolsServerless.Models.RequestModel
{
    public class ReqLoginModel
    {
        public string branchId { get; set; }
        public string userId { get; set; }
        public string password { get; set; }
        public string hostname { get; set; } = System.Net.Dns.GetHostName();
        public string appId { get; set; } = "A05";
        public string appType { get; set; } = "ShopTools";
        public int counterNo { get; set; } = 0;
    }
}
