/*
 * Response shapes for a login reply and for a wallet top-up print reply. The print reply's shapes
 * are nested classes inside an outer class that has no members of its own.
 */
using System;

namespace ShopToolsServerless.Models.ResponseModel
{
    public class ResLoginModel
    {
        public string userId { get; set; }
        public string userName { get; set; }
        public string roleId { get; set; }

        /// <summary>
        /// These names use snake_case, unlike statusCode in the Status classes, so the JSON keys
        /// must carry the underscore to match.
        /// </summary>
        public string status_code { get; set; }
        public string status_desc { get; set; }
    }

    public class ResPrintJalratroWalletModel
    {
        public class ResPrintJalratroWalletTopupModel
        {
            public Status status { get; set; }
            public ResPrintJalratroWalletTopupDetailModel noneShipmentDetail { get; set; }
        }

        #region Api Status
        /// <summary>
        /// This is a separate type from MasterModel.Status with the same two fields, so code cannot
        /// use one in place of the other.
        /// </summary>
        public class Status
        {
            public string statusCode { get; set; }
            public string statusDesc { get; set; }
        }
        #endregion

        #region Print Jalratro Wallet
        public class ResPrintJalratroWalletTopupDetailModel
        {
            public int recordId { get; set; }
            public string receiptNo { get; set; }
            public DateTime createdDate { get; set; }
            public string branchId { get; set; }
            public string userId { get; set; }
            public string walletNo { get; set; }
            public string transactionId { get; set; }
            public string transactionType { get; set; }
            public double topupAmount { get; set; }
            public string receiptType { get; set; }
            public string receiptStaff { get; set; }
        }
        #endregion
    }
}
