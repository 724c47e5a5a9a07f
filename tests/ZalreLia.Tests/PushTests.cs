using Stubs.Server;
using UnityEngine.StandIn;
using Xunit;
using ZalreLia;
using ZalreLia.PushNotification;
using Device = Stubs.Device;

public class PushTests : GameTest
{
    [Fact]
    public void StartRegistersTheDeviceForPush()
    {
        string token = null;
        RGPushNotification.onPushNotificationRegistration = t => token = t;
        using (GameServer.Start())
        {
            Engine.LoadScene("Splash");
            Assert.True(Engine.RunUntil(() => token != null, 1f));
        }

        Assert.Equal("{\"startHour\":22,\"endHour\":8}", Device.RGPushNotification.nightConfig);
        Assert.Equal("game_id_android", Device.RGPushNotification.gameId);
        Assert.Equal(ProjectManager.GetInstance().pushNotificationUrl, Device.RGPushNotification.url);
        Assert.Equal(token, RGPushNotification.GetPushNotificationToken());
        RGPushNotification.SetPushNotificationState(false);
        Assert.False(RGPushNotification.IsPushNotificationEnabled());
        RGPushNotification.SetPushNotificationState(true);
        Assert.True(RGPushNotification.IsPushNotificationEnabled());
    }

    [Fact]
    public void LocalNotificationIsScheduledThenCancelled()
    {
        Engine.LoadScene("Splash");
        RGPushNotification.ScheduleLocalNotification(new PushNotificationData("bonus") { pnid = 7, title = "Naans are waiting" }, 3600000);

        Assert.Equal(3600000, Device.RGLocalNotification.scheduled[7].Value);
        Assert.Contains("\"channelName\":\"SeldeTro\"", Device.RGLocalNotification.scheduled[7].Key);
        RGPushNotification.CancelLocalNotification(7);
        Assert.False(Device.RGLocalNotification.scheduled.ContainsKey(7));
    }

    [Fact]
    public void TappedNotificationReachesTheGameOnStart()
    {
        PushNotificationData[] opened = null;
        RGPushNotification.onNotificationOpened = data => opened = data;
        Device.RGPushNotification.pendingPayload = "[{\"pushData\":\"open_shop\",\"isLocalNotification\":true}]";
        Engine.LoadScene("Splash");

        Assert.Equal("open_shop", Assert.Single(opened).DataForDeveloper);
        Assert.True(opened[0].IsLocalNotification);
    }
}
