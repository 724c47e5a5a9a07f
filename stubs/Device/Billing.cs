// Device stand-in: the Java side of the maker's billing plug-in (com.seldetro.plugins.billing.RGBillingPlugin) over the
// Play Store, and the maker's app-integrity check. The store knows the products and INR prices of its catalogue below and
// answers on the next frame through UnitySendMessage to the RGBillingClient object. Every purchase comes back unpaid
// (cancelled by the player); only a test's own call may set Paid. A paid purchase is owned until it is consumed; owned
// purchases are kept in the device's data folder.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.StandIn;

namespace Stubs.Device
{
    [JavaClass("com.seldetro.plugins.billing.RGBillingPlugin")]
    public class RGBillingPlugin
    {
        /// <summary>Test-only: the player pays for the purchases that follow.</summary>
        public static bool Paid;

        static readonly Dictionary<string, double> catalogue = new Dictionary<string, double>
        {
            { "com.ralletec.littlekrishnarunner.character4", 159 },
            { "com.ralletec.littlekrishnarunner.character5", 249 },
            { "com.ralletec.littlekrishnarunner.megaheadstart", 79 }
        };

        class Purchase
        {
            public string productId, orderId, purchaseToken, packageName, originalJson, signature, type;
            public bool isPurchased, isNewPurchase;
        }

        static string OwnedFile { get { return Path.Combine(Application.DataRoot, "play_store_purchases.json"); } }

        static Dictionary<string, Purchase> Owned()
        {
            return File.Exists(OwnedFile) ? JsonConvert.DeserializeObject<Dictionary<string, Purchase>>(File.ReadAllText(OwnedFile)) : new Dictionary<string, Purchase>();
        }

        static void Save(Dictionary<string, Purchase> owned) { File.WriteAllText(OwnedFile, JsonConvert.SerializeObject(owned)); }

        static bool Offline { get { return Application.internetReachability == NetworkReachability.NotReachable; } }

        public static void queryIAPItems(string itemsJson)
        {
            List<object> found = new List<object>();
            foreach (KeyValuePair<string, string> item in JsonConvert.DeserializeObject<Dictionary<string, string>>(itemsJson))
                if (catalogue.ContainsKey(item.Key) && !Offline)
                {
                    string price = catalogue[item.Key].ToString("0.00", CultureInfo.InvariantCulture);
                    found.Add(new { productId = item.Key, title = item.Key.Substring(item.Key.LastIndexOf('.') + 1), type = item.Value.ToLower(), price,
                        priceCurrencyCode = "INR", priceWithLocalCurrencySymbol = "₹" + price, priceAmountMicros = (long)(catalogue[item.Key] * 1000000) });
                }
            Answer("OnQuerySKUDetailsNativeCompleteListener", new { responseCode = Offline ? "SERVICE_UNAVAILABLE" : "SUCCESS",
                responseMessage = Offline ? "Network connection is down" : string.Empty, skuDetails = JsonConvert.SerializeObject(found) });
        }

        public static void purchaseItem(Activity activity, string productId, string type)
        {
            Purchase purchase = new Purchase { productId = productId, type = type.ToLower() };
            string code = Offline ? "SERVICE_UNAVAILABLE" : Paid ? "OK" : "USER_CANCELED";
            if (code == "OK")
            {
                purchase.orderId = "GPA." + new System.Random().Next(1000, 9999) + "-" + DateTime.UtcNow.Ticks;
                purchase.purchaseToken = Guid.NewGuid().ToString("N");
                purchase.packageName = activity.getPackageName();
                purchase.isPurchased = purchase.isNewPurchase = true;
                purchase.originalJson = JsonConvert.SerializeObject(new { purchase.orderId, purchase.packageName, purchase.productId, purchase.purchaseToken });
                purchase.signature = Convert.ToBase64String(Guid.NewGuid().ToByteArray());
                Dictionary<string, Purchase> owned = Owned();
                owned[productId] = purchase;
                Save(owned);
            }
            Answer("OnPurchaseCompleteNativeListener", new { responseCode = code, responseMessage = code, purchaseList = JsonConvert.SerializeObject(new[] { purchase }) });
        }

        public static void upgradeOrDowngradeSubscription(Activity activity, string newProductId, string oldProductId, string prorationType, string developerPayload)
        {
            purchaseItem(activity, newProductId, "SUBS");
        }

        public static void consumeItem(string productId, string purchaseToken)
        {
            Dictionary<string, Purchase> owned = Owned();
            bool consumed = owned.ContainsKey(productId) && owned[productId].purchaseToken == purchaseToken && !Offline;
            Answer("OnConsumeCompleteNativeListener", new { responseCode = consumed ? "OK" : "ITEM_NOT_OWNED", responseMessage = string.Empty,
                isConsumed = consumed ? "true" : "false", purchaseDetails = consumed ? JsonConvert.SerializeObject(owned[productId]) : null });
            if (!consumed) return;
            owned.Remove(productId);
            Save(owned);
        }

        public static string getAlreadyOwnedItems(string type)
        {
            return JsonConvert.SerializeObject(Owned().Values.Where(p => type == "NONE" || p.type == type.ToLower()));
        }

        public static void queryAlreadyOwnedItems(string type) { Answer("OnQueryAlreadyPurchasedItemNativeListener", getAlreadyOwnedItems(type)); }

        public static void requestAlreadyPurchasedItems() { queryAlreadyOwnedItems("NONE"); }

        public static void restore(string type)
        {
            Answer("OnRestoreCompleteNativeListener", new { isError = Offline, errorMsg = Offline ? "Network connection is down" : string.Empty });
        }

        /// <summary>No promoted in-app product opened the app.</summary>
        public static string getOpenedPromotedIAPName() { return null; }

        /// <summary>The store's answer comes in a later frame, as the Play Store's callbacks reach Unity's main thread.</summary>
        static void Answer(string method, object data)
        {
            GameObject client = GameObject.Find("RGBillingClient");
            if (client == null) Debug.Log("RGBillingPlugin: nobody listens for " + method);
            else client.GetComponent<MonoBehaviour>().StartCoroutine(NextFrame(method, data as string ?? JsonConvert.SerializeObject(data)));
        }

        static IEnumerator NextFrame(string method, string json)
        {
            yield return null;
            UnityPlayer.UnitySendMessage("RGBillingClient", method, json);
        }
    }

    /// <summary>The maker's check of the installed app's signature: this device runs the build the maker signed.</summary>
    [JavaClass("com.seldetro.plugins.utilities.AppIntegrity")]
    public class AppIntegrity
    {
        public static bool isBuildModified(Activity context, bool showDialog) { return false; }
    }
}
