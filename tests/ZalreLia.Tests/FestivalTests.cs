using Stubs.Server;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

public class FestivalTests : GameTest
{
    [Fact]
    public void TheBannerShowsWhileTheFestivalConfigHasAFestival()
    {
        Engine.LoadScene(Scenes.Main);
        Assert.Equal(Festival.None, GameManager.instance.activeFestival);
        Assert.Null(GameObject.Find("RepublicDayBanner"));

        using (GameServer.Start())
        {
            Engine.LoadScene("Splash");
            Engine.Run(2f);
        }
        Engine.LoadScene(Scenes.Main);

        Assert.Equal(Festival.RepublicDay, GameManager.instance.activeFestival);
        Assert.NotNull(GameObject.Find("RepublicDayBanner"));
    }
}
