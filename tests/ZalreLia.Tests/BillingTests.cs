using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json.Linq;
using Stubs.Device;
using Stubs.Server;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;
using ZalreLia.Billing;
using ZalreLia.IAPVerification;

public class BillingTests : GameTest
{
    const string Character = "com.ralletec.littlekrishnarunner.character4";
    readonly GameServer server = GameServer.Start();
    readonly List<PurchaseDetails> results = new List<PurchaseDetails>();

    ReceiptChecks Checks { get { return server.State<ReceiptChecks>(); } }

    void StartGame()
    {
        Engine.LoadScene("Splash");
        Engine.Run(1f);
        Engine.LoadScene(Scenes.Main);
        Engine.Run(0.5f);
        IAPController.onPurchaseComplete += p => results.Add(p);
    }

    PurchaseDetails Buy(string productId, RGPurchaseType type, string answer = null)
    {
        RGBillingPlugin.Paid = true;
        if (answer != null) Checks.Answers["antipiracy"] = answer;
        int before = results.Count;
        IAPManager.Instance.PurchaseIAPItem(productId, type);
        Assert.True(Engine.RunUntil(() => results.Count > before, 5f));
        return results[results.Count - 1];
    }

    string Valid(string productId, string type, string extra = "")
    {
        return "{\"isValid\":\"true\",\"isError\":\"false\",\"receiptProductIds\":[\"" + productId + "\"],\"purchaseType\":\"" + type
            + "\",\"deviceIds\":[\"" + SystemInfo.deviceUniqueIdentifier + "\"]" + extra + "}";
    }

    public override void Dispose()
    {
        RGBillingPlugin.Paid = false;
        server.Dispose();
        base.Dispose();
    }

    [Fact]
    public void StorePricesAreQueriedAtStartAndKeptForOffline()
    {
        StartGame();
        Assert.Equal("₹159.00", IAPManager.instance.GetIAPPrice(Character));

        NewProcess();
        Application.internetReachability = NetworkReachability.NotReachable;
        StartGame();
        Assert.Equal("₹159.00", IAPManager.instance.GetIAPPrice(Character));
        Assert.Equal(string.Empty, IAPManager.instance.GetIAPPrice("com.ralletec.littlekrishnarunner.unknown"));
    }

    [Fact]
    public void MegaHeadStartPopupBuysUnpaidAndNothingIsGranted()
    {
        StartGame();
        int told = 0;
        IAPManager.OnPurcahseComplete += () => told++;
        Program.Command("tap BuyMegaHeadStart_btn");
        Program.Command("tap Yes_btn");

        Assert.Equal(1, told);
        Assert.False(results[0].isPurchased);
        Assert.Equal(RGIAPErrorCodes.PURCHASED_FAILED, results[0].errCode);
        Assert.Empty(Checks.Received);
        Assert.Equal(0f, IAPController.GetIAPAmountSpent<float>());

        Program.Command("tap No_btn");
        Assert.Null(GameObject.Find("BuyIAPPopUp"));
    }

    [Fact]
    public void PaidPurchaseIsRefusedByTheServerAndNothingIsOwned()
    {
        StartGame();
        PurchaseDetails result = Buy(Character, RGPurchaseType.NON_CONSUMABLE);

        Assert.False(result.isPurchased);
        Assert.Equal(RGIAPErrorCodes.VERIFICATION_FAILED, result.errCode);
        Assert.Equal("antipiracy", Checks.Received[0].Key);
        Assert.Equal("nonconsumable", (string)Checks.Received[0].Value["purchaseType"]);
        Assert.False(string.IsNullOrEmpty((string)Checks.Received[0].Value["receipt"]));
        Assert.Null(ZalreLia.Billing.IAPManager.GetPurchaseDetails(Character, RGPurchaseType.NON_CONSUMABLE));
        Assert.Null(IAPController.IsItemAlreadyPurchased(Character, RGPurchaseType.NON_CONSUMABLE));
    }

    [Fact]
    public void PurchaseStillBeingCheckedUnlocksNothingOnTheNextStart()
    {
        StartGame();
        RGBillingPlugin.Paid = true;
        IAPManager.Instance.PurchaseIAPItem(Character, RGPurchaseType.NON_CONSUMABLE);

        NewProcess();
        StartGame();
        Assert.NotNull(IAPController.IsItemAlreadyPurchased(Character, RGPurchaseType.NON_CONSUMABLE));
        Assert.False(CharacterManager.instance.IsCharacterUnlocked(CharacterType.CHARACTER_4));
    }

    [Fact]
    public void OwnedItemsAndRestoreComeFromTheStore()
    {
        StartGame();
        Dictionary<string, PurchaseDetails> owned = null;
        IAPController.onAlreadyPurchasedItemQueryComplete = items => owned = items;
        IAPController.RequestAlreadyPurchasedItems();
        bool restored = false;
        PurchaseDetails found = new PurchaseDetails();
        IAPController.IsItemAlreadyPurchasedWithRestore(Character, RGPurchaseType.NON_CONSUMABLE, p => { restored = true; found = p; });
        Engine.Run(0.2f);

        Assert.Empty(owned);
        Assert.True(restored);
        Assert.Null(found);
        Assert.Null(IAPController.IsItemAlreadyPurchased(Character, RGPurchaseType.NON_CONSUMABLE));
    }

    [Fact]
    public void VerifiedPurchasesAddUpTheSpendInUsd()
    {
        StartGame();
        Assert.True(Buy(Character, RGPurchaseType.NON_CONSUMABLE, Valid(Character, "nonconsumable")).isPurchased);
        Assert.True(CharacterManager.instance.IsCharacterUnlocked(CharacterType.CHARACTER_4));
        Assert.True(Buy(IAPManager.MEGA_HEAD_START, RGPurchaseType.CONSUMABLE, Valid(IAPManager.MEGA_HEAD_START, "inapp")).isPurchased);

        Assert.Equal((159 + 79) * 0.012, IAPController.GetIAPAmountSpent<double>(), 3);
        Assert.NotNull(ZalreLia.Billing.IAPManager.GetPurchaseDetails(Character, RGPurchaseType.NON_CONSUMABLE));
        Assert.Equal(new[] { Character }, IAPController.GetAlreadyPurchasedItems(RGPurchaseType.CONSUMABLE).Keys);
        Assert.Equal("antipiracyAck", Checks.Received[Checks.Received.Count - 1].Key);
    }

    [Fact]
    public void ValidAnswerWithoutTheProductFails()
    {
        StartGame();
        Assert.False(Buy(Character, RGPurchaseType.NON_CONSUMABLE, Valid("other.product", "nonconsumable")).isPurchased);
        Assert.True(Logged("IsProductIdmatched_False"));
    }

    [Fact]
    public void NonConsumableOwnedByAnotherDeviceFails()
    {
        StartGame();
        Assert.False(Buy(Character, RGPurchaseType.NON_CONSUMABLE, Valid(Character, "nonconsumable").Replace(SystemInfo.deviceUniqueIdentifier, "another-device")).isPurchased);
        Assert.True(Logged("clientStatus_CONSUME_LIMIT_ACCEED"));
    }

    [Fact]
    public void ConsumableAlreadyConsumedFails()
    {
        StartGame();
        string mega = IAPManager.MEGA_HEAD_START;
        Assert.False(Buy(mega, RGPurchaseType.CONSUMABLE, Valid(mega, "inapp", ",\"consumedProductIds\":[\"" + mega + "\"]")).isPurchased);
        Assert.True(Logged("isAlreadyConsumed_True"));
    }

    [Fact]
    public void ServerAnswerAfterTheTimeOutFails()
    {
        string copy = CopyServerData(server);
        JObject data = JObject.Parse(File.ReadAllText(Path.Combine(copy, "game_variables.json")));
        data["gameVariables"]["TIME_OUT_FOR_IAP_VERIFICATION_IN_SEC"] = 5;
        File.WriteAllText(Path.Combine(copy, "game_variables.json"), data.ToString());
        StartGame();
        Checks.DelayMilliseconds = 5500;
        Assert.False(Buy(Character, RGPurchaseType.NON_CONSUMABLE, Valid(Character, "nonconsumable")).isPurchased);
        Assert.True(Logged("isServerResponseNull_True"));
    }

    [Fact]
    public void SubscriptionCheckAsksTheServerAndKeepsAValidAnswerUntilExpiry()
    {
        StartGame();
        PurchaseDetails vip = new PurchaseDetails("vip", RGPurchaseType.SUBSCRIPTION) { orderId = "GPA.1", originalJson = "{}" };
        List<PurchaseValidationData> answers = new List<PurchaseValidationData>();
        RGSubscriptionManager.CheckSubscription(vip, "vip", answers.Add);
        Engine.Run(1f);
        Assert.False(answers[0].isValid);

        long expiry = DateTimeOffset.UtcNow.AddDays(1).ToUnixTimeMilliseconds();
        Checks.Answers["checkSubscription"] = "{\"isValid\":true,\"receiptProductId\":\"vip\",\"expiryTimeMillis\":" + expiry + "}";
        RGSubscriptionManager.CheckSubscription(vip, "vip", answers.Add);
        Engine.Run(1f);
        RGSubscriptionManager.CheckSubscription(vip, "vip", answers.Add);
        Engine.Run(1f);

        Assert.True(answers[1].isValid && answers[2].isValid);
        Assert.Equal(2, Checks.Received.Count);
    }
}
