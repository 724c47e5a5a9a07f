using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json;
using Stubs.Server;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;
using ZalreLia.InboxSystem;
using ZalreLia.Utilities;

public class InboxTests : GameTest
{
    List<Reward> Refresh()
    {
        List<Reward> rewards = null;
        Inbox.RefreshServerInboxData((list, done) => rewards = list, true, "en", 0);
        Engine.RunUntil(() => rewards != null, 1f);
        return rewards;
    }

    /// <summary>The inbox as the next launch has it: nothing read yet.</summary>
    static void NextLaunch() { typeof(Inbox).GetField("instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null); }

    [Fact]
    public void InboxFetchesActiveRewardsSortedWithImages()
    {
        using (GameServer.Start())
        {
            Engine.LoadScene("Splash");
            List<Reward> rewards = Refresh();

            Assert.Equal(new long[] { 302, 301 }, rewards.Select(r => r.RewardId));
            Assert.True(Engine.RunUntil(() => rewards[0].TextureRewardImage != null && rewards[1].TextureNPCImage != null, 1f));
            Assert.Equal(64, rewards[1].GetRewardImage().width);
            Assert.Equal(2, Inbox.GetNewRewardCount());

            Application.internetReachability = NetworkReachability.NotReachable;
            Inbox.PushLocalRewardToInbox(new Reward { RewardName = "Daily naans" });
            Assert.Equal(3, Inbox.GetNewRewardCount());
            Assert.Equal(3, Inbox.RefreshLocalInboxData(0).Count);
            Inbox.Instance.CollectAllRewards();
            Assert.Equal(0, Inbox.GetNewRewardCount());
            Assert.Empty(Inbox.RefreshLocalInboxData(0));
        }
    }

    [Fact]
    public void ExpiryAndTheSavedCopy()
    {
        using (GameServer.Start())
        {
            Engine.LoadScene("Splash");
            Refresh();
            Engine.Run(1f);
            List<Reward> again = Refresh();

            Assert.Equal(new long[] { 302, 301 }, again.Select(r => r.RewardId));
            Assert.NotNull(again[1].GetRewardImage());
            Assert.True(Engine.RunUntil(() => again[0].TextureRewardImage != null && again[1].TextureNPCImage != null, 1f));
            Inbox.PushLocalRewardToInbox(new Reward { RewardName = "Late", expiredTimeStamp = Util.GetMilliSeconds(System.DateTime.UtcNow) - 1000 });
            Inbox.PushLocalRewardToInbox(new Reward { RewardName = "Kept" });
            Assert.Equal(new[] { "Festival gift", "Welcome back", "Kept" }, Inbox.GetRewardList().Select(r => r.RewardName));
        }
    }

    [Fact]
    public void AFailedRefreshKeepsTheSavedCopy()
    {
        using (GameServer server = GameServer.Start())
        {
            NextLaunch();
            Engine.LoadScene("Splash");
            Refresh();
            File.WriteAllText(Path.Combine(CopyServerData(server), "inbox_rewards.json"), "{ \"status\": \"error\", \"rewardResponseList\": [] }");
            Refresh();

            NextLaunch();
            List<Reward> rewards = Refresh();
            Assert.NotNull(rewards);
            Assert.Equal(new long[] { 302, 301 }, rewards.Select(r => r.RewardId));
        }
    }

    [Fact]
    public void AnImageIsFetchedAgainOnlyOnceChangedOnTheServer()
    {
        using (GameServer server = GameServer.Start())
        {
            string images = Path.Combine(server.DataFolder, "inbox"), copy = CopyServerData(server), banner = Path.Combine(copy, "inbox", "banner.png");
            Directory.CreateDirectory(Path.Combine(copy, "inbox"));
            File.Copy(Path.Combine(images, "coins.png"), banner, true);
            Engine.LoadScene("Splash");
            string url = "http://gamesbackend.example/rgamesapi/inboxImage?name=banner.png";
            Func<int> download = () =>
            {
                int? count = null;
                RGImageUtil.DownloadImagesFromUrl(url, n => count = n);
                Engine.RunUntil(() => count != null, 1f);
                return count.Value;
            };

            Assert.Equal(1, download());
            Assert.Equal(0, download());
            File.Copy(Path.Combine(images, "gems.png"), banner, true);
            Assert.Equal(1, download());
            Assert.Equal(File.ReadAllBytes(banner), File.ReadAllBytes(RGImageUtil.GetImagePath(url)));
        }
    }

    [Fact]
    public void LocalRewardsPushedOnALaterLaunchJoinTheSavedOnes()
    {
        NextLaunch();
        Engine.LoadScene("Splash");
        Inbox.PushLocalRewardToInbox(new Reward { RewardName = "First" });
        NextLaunch();
        Inbox.PushLocalRewardToInbox(new Reward { RewardName = "Second" });
        Assert.Equal(new[] { "First", "Second" }, Inbox.RefreshLocalInboxData(0).Select(r => r.RewardName));
    }

    [Fact]
    public void RemovingARewardsServerDataLeavesOtherRewardsData()
    {
        Engine.LoadScene("Splash");
        PluginsCloudPref.SetStringInCloud("301_isDeleted", "yes");
        JsonConvert.DeserializeObject<Reward>("{ \"rwd_id\": 30 }").RemoveRewardDataFromServerPref();
        Assert.Equal("yes", PluginsCloudPref.GetStringFromCloud("301_isDeleted"));
    }

    [Fact]
    public void ANewsFeedKeepsNoErrorPageAsItsImage()
    {
        using (GameServer.Start())
        {
            Engine.LoadScene("Splash");
            string images = "http://gamesbackend.example/rgamesapi/inboxImage?name=";
            ZalreLia.NewsFeedPlugin.NewsFeed feed = new ZalreLia.NewsFeedPlugin.NewsFeed { urlThumbnail = images + "coins.png", urlBanner = images + "missing.png" };
            feed.DownloadImages();
            Engine.Run(0.5f);

            Assert.True(feed.IsThumbnailImageDownloaded());
            Assert.False(feed.IsBannerImageDownloaded());
        }
    }
}
