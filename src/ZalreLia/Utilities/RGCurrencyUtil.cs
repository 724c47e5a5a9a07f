using System.Collections.Generic;

namespace ZalreLia.Utilities
{
    /// <summary> Converts store prices to US dollars </summary>
    public static class RGCurrencyUtil
    {
        static readonly Dictionary<string, double> usdPerUnit = new Dictionary<string, double>
        {
            { "USD", 1 }, { "INR", 0.012 }, { "EUR", 1.08 }, { "GBP", 1.27 }, { "AED", 0.27 }
        };

        public static void Initialize(System.Action onReady)
        {
            onReady();
        }

        /// <summary> The amount in USD; 0 for a currency without a rate </summary>
        public static double GetPriceInUSD(double amount, string currencyCode)
        {
            if (currencyCode != null && usdPerUnit.ContainsKey(currencyCode))
                return amount * usdPerUnit[currencyCode];
            ZalreLiaLogs.Log("RGCurrencyUtil.GetPriceInUSD()->>No rate for currency: " + currencyCode);
            return 0;
        }
    }
}
