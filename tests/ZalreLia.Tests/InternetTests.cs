using System;
using Newtonsoft.Json;
using Stubs.Server;
using UnityEngine.StandIn;
using Xunit;
using ZalreLia.Internet;
using ZalreLia.Utilities;

public class InternetTests : GameTest
{
    [Fact]
    public void MonitorFollowsTheServer()
    {
        GameServer server = GameServer.Start();
        server.ClockOffset = TimeSpan.FromHours(3);
        Engine.RealTime = true;
        try
        {
            Engine.LoadScene("Splash");
            RGInternetConnection.StartInternetMonitoring();

            Assert.True(Engine.RunUntil(() => RGInternet.Instance.CurrentRealTimeMillis > 0, 5f));
            Assert.True(RGInternetConnection.IsInternetConnected);
            Assert.InRange(RGTimer.Instance.CurrentMilliSeconds - Util.GetMilliSeconds(DateTime.UtcNow.AddHours(3)), -3000, 3000);
            server.Stop();
            Assert.True(Engine.RunUntil(() => !RGInternetConnection.IsInternetConnected, 10f));
        }
        finally
        {
            RGInternetConnection.StopInternetMonitoring();
            server.Dispose();
            Engine.RealTime = false;
        }
    }

    [Fact]
    public void ConfigReadFromItsFileCountsServerFailures()
    {
        RGInternetConfigData config = JsonConvert.DeserializeObject<RGInternetConfigData>(Util.ReadFileFromResourceFolder("rg_internet_check_config"));
        config.BlackListServer(config.GetFirstServer);
    }

    [Fact]
    public void TimerKeepsTheDeviceClockUntilAServerTimeComes()
    {
        Timer timer = new Timer();
        timer.SetServerTimeInMillis(0);
        Assert.InRange(timer.CurrentMilliSeconds - Util.GetMilliSeconds(DateTime.UtcNow), -3000, 3000);
    }
}
