using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// Start-up, platform and achievements.
public class StartupTests : GameTest
{
    [Fact]
    public void PlatformConnectorSetsUpGogThenLoadsLogoSplashAndSurvivesIt()
    {
        AC.KickStarter.music = new AC.Music();
        AC.Options.SetMusicVolume(0.3f);
        var gog = Obj("GOGConnector", null, typeof(StatsAndAchievements));
        gog.SetActive(false);
        var connector = Make<PlatformConnector>("PlatformConnector", c =>
        {
            c.marketPlace = PlatformConnector.MarketPlace.GOG;
            c.gogConnector = gog;
        });
        gog.transform.SetParent(connector.transform);

        Frames(0.5f);
        Assert.True(gog.activeInHierarchy);
        Assert.Equal(0.3f, AC.KickStarter.music.volume);
        Assert.Contains("Initializing PC version", Log);
        Assert.Equal(1, Resources.Load<AC.ActionListAsset>("ActionLists/InputRestore/Input_RestorePreferredMethod").runCount);
        Assert.NotEqual("LogoSplash", SceneManager.GetActiveScene().name);

        Frames(1f);
        Assert.Equal("LogoSplash", SceneManager.GetActiveScene().name);
        Assert.True(connector != null);
    }
}
