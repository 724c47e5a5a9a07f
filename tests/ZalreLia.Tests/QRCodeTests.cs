using Stubs.Server;
using UnityEngine.StandIn;
using Xunit;
using ZalreLia.ReedemRewardAPI;
using ZalreLia.Utilities;

public class QRCodeTests : GameTest
{
    RGQRCodeManager.ServerResponse Check(string code)
    {
        RGQRCodeManager.ServerResponse answer = null;
        RGQRCodeManager.CheckCodeWithServer(code, "player@example.com", r => answer = r);
        Engine.RunUntil(() => answer != null, 1f);
        return answer;
    }

    [Fact]
    public void QRCodeIsCheckedThenConfirmed()
    {
        using (GameServer.Start())
        {
            Engine.LoadScene("Splash");
            RGQRCodeManager.ServerResponse answer = Check("ZALRE-GIFT-500");

            Assert.Equal("ok", answer.status);
            Assert.Equal("{\"coins\":500}", answer.developerData);
            bool? confirmed = null;
            RGQRCodeManager.SendAckToServer(answer.qrCodeId, "player@example.com", ok => confirmed = ok);
            Engine.RunUntil(() => confirmed != null, 1f);
            Assert.True(confirmed);
            Assert.Equal("QR_USED", Check("ZALRE-GIFT-500").errorCode);
        }
    }

    [Fact]
    public void RedeemCodesKeepTheirOwnState()
    {
        ReedemRewardData first = new ReedemRewardData("GIFT-1"), second = new ReedemRewardData("GIFT-2");
        first.IsCollected = true;

        Assert.True(new ReedemRewardData("GIFT-1").IsCollected);
        Assert.False(new ReedemRewardData("GIFT-2").IsCollected);
        Assert.False(second.IsError);
    }
}
