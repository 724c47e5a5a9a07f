using System;

namespace ZalreLia.Billing
{
    /// <summary> One purchase as the store reports it, with the SDK's verification result </summary>
    [Serializable]
    public class PurchaseDetails
    {
        public string productId;
        public string orderId;
        public string purchaseToken;
        public string originalJson;
        public string packageName;
        public string signature;
        public RGPurchaseType purchaseType;
        public bool isPurchased;
        public bool isNewPurchase;
        public SKUDetails skuDetails;
        public RGIAPErrorCodes errCode;
        public string errorMsg;
        public bool canBypassIAPVerification;
        public string iapVerificationBypassReason;
        public ServerJsonData serverVerificationData;

        public PurchaseDetails()
        {
        }

        public PurchaseDetails(string productId, RGPurchaseType purchaseType)
        {
            this.productId = productId;
            this.purchaseType = purchaseType;
        }
    }

    /// <summary> The server's details of a purchase (getIAPDetails) </summary>
    [Serializable]
    public class PaymentInfo
    {
    }
}
