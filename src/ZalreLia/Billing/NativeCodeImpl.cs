using System.Collections.Generic;
using System.Linq;
using ZalreLia.Utilities;

namespace ZalreLia.Billing
{
    /// <summary> Calls into the Java side of the billing plug-in; it answers through UnitySendMessage to RGBillingClient </summary>
    public static class NativeCodeImpl
    {
        const string CLASS_BILLING = "com.seldetro.plugins.billing.RGBillingPlugin";

        public static void QueryIAPItems(string itemsJson)
        {
            AndroidNativeManager.CallStatic(CLASS_BILLING, "queryIAPItems", itemsJson);
        }

        public static void QueryAlreadyOwnedItems(string purchaseType)
        {
            AndroidNativeManager.CallStatic(CLASS_BILLING, "queryAlreadyOwnedItems", purchaseType);
        }

        public static void Restore(string purchaseType)
        {
            AndroidNativeManager.CallStatic(CLASS_BILLING, "restore", purchaseType);
        }

        public static void PurchaseItem(string productId, string purchaseType)
        {
            AndroidNativeManager.CallStatic(CLASS_BILLING, "purchaseItem", AndroidNativeManager.GetContextForAndroid(), productId, purchaseType);
        }

        public static void UpgradeOrDowngradeSubscription(string newProductId, string oldProductId, string prorationType, string developerPayload)
        {
            AndroidNativeManager.CallStatic(CLASS_BILLING, "upgradeOrDowngradeSubscription", AndroidNativeManager.GetContextForAndroid(), newProductId, oldProductId, prorationType, developerPayload);
        }

        public static void ConsumeItem(string productId, string purchaseToken)
        {
            AndroidNativeManager.CallStatic(CLASS_BILLING, "consumeItem", productId, purchaseToken);
        }

        public static void RequestAlreadyPurchasedItems()
        {
            AndroidNativeManager.CallStatic(CLASS_BILLING, "requestAlreadyPurchasedItems");
        }

        public static PurchaseDetails IsItemAlreadyPurchased(string productId, RGPurchaseType purchaseType)
        {
            Dictionary<string, PurchaseDetails> owned = GetAlreadyOwnedItems(purchaseType);
            return owned.ContainsKey(productId) ? owned[productId] : null;
        }

        public static Dictionary<string, PurchaseDetails> GetAlreadyOwnedItems(RGPurchaseType purchaseType)
        {
            string json = AndroidNativeManager.CallStatic<string>(CLASS_BILLING, "getAlreadyOwnedItems", purchaseType.GetDescription());
            List<PurchaseDetails> owned = JsonHelper.DeserializeObject<List<PurchaseDetails>>(json) ?? new List<PurchaseDetails>();
            return owned.ToDictionary(x => x.productId, x => x);
        }

        public static string GetOpenedPromotedIAPName()
        {
            return AndroidNativeManager.CallStatic<string>(CLASS_BILLING, "getOpenedPromotedIAPName");
        }
    }
}
