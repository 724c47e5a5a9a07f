using System.ComponentModel;

namespace ZalreLia.Billing
{
    public enum BillingResponse
    {
        NONE,
        OK,
        ERROR_IN_INITIALIZATION,
        PURCHASE_FAILED,
        PURCHASE_SUCCESS,
        ERROR
    }

    public enum RGPurchaseType
    {
        [Description("NONE")]NONE,
        [Description("INAPP")]CONSUMABLE,
        [Description("INAPP")]NON_CONSUMABLE,
        [Description("SUBS")]SUBSCRIPTION,
        [Description("INAPP")]INAPP
    }
    public enum RGIAPErrorCodes
    {
        NONE,
        VERIFICATION_FAILED,
        VERIFICATION_SUCCESS,
        PURCHASED_FAILED,
        INITIALIZATION_SUCCESS_WITH_ERROR,
        CRITICAL_INITIALIZATION_ERROR,
        PAYMENT_DISABLED_FROM_SETTINGS,
        CONSUME_LIMIT_ACCEED,
        ITEM_NOT_PURCHASED,
        ITEM_ALREADY_OWNED,
        UNKNOWN
       
    }

    public enum RGProrationType
    {
        IMMEDIATE_WITH_TIME_PRORATION,
        IMMEDIATE_AND_CHARGE_PRORATED_PRICE,
        IMMEDIATE_WITHOUT_PRORATION,
        DEFERRED
    }
}
