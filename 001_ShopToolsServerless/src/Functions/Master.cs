/*
 * Fetches the master profile for MasterModel.sBranchId with a GET call and deserializes the JSON
 * reply into a MasterProfile.
 */
using ShopToolsServerless.Helpers;
using ShopToolsServerless.Models;

using Newtonsoft.Json;

namespace ShopToolsServerless.Functions
{
    public class Master
    {
        public MasterModel.MasterProfile GetMasterData()
        {
            APIHelper api = new APIHelper();
            // A failed call gives back an empty string here, not an exception.
            var result = api.WEBApiGet(MasterModel.sUrlApi, "MasterData", "GetMasterData", MasterModel.appId, MasterModel.appKey, MasterModel.sBranchId, null);
            var objResult = JsonConvert.DeserializeObject<MasterModel.MasterProfile>(result);

            return objResult;
        }
            
    }


   
}
