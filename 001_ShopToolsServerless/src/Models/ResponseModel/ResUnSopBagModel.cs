/*
 * Nested response shapes for bag details, reusing MasterModel.Status for the status block.
 */
namespace ShopToolsServerless.Models.ResponseModel
{
    public class ResUnSopBagModel
    {
        #region Master Data
        public class ResGetDetailForUnSOPBagModel
        {
            public MasterModel.Status status { get; set; }
            public ResGetDetailForUnSOPBagDetail details { get; set; }
        }
        public class ResGetDetailForUnSOPBagDetail
        {
            /// <summary>
            /// Missing JSON keys leave these flags false and totalCon zero.
            /// </summary>
            public bool isScanOut { get; set; }
            public bool isConsignment { get; set; }
            public int totalCon { get; set; }
            public string bagNo { get; set; }
        }
        #endregion
    }
}
