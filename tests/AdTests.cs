/*
 * Drives the game harness with text commands (waits, messages sent to named objects, network
 * toggles) and checks the ad flow through adManager's state and the lines printed to Output. The
 * cases cover the fallback to Unity Ads, one interstitial loaded at a time, the in-game order of
 * Unity Ads then AdMob, and the ads a level shows.
 */
using UnityEngine;
using Xunit;

public class AdTests
{
    /// <summary>
    /// Printed when the interstitial loaded under the game-start unit is shown, whichever manager
    /// shows it.
    /// </summary>
    const string StartUnit = "AdMob showed interstitial YOUR_ADMOB_INTERSTITIAL_ID_GAME_START";

    [Fact]
    public void StartAdFallsBackToUnityAdsOnceReadyWhenNoInterstitialLoaded()
    {
        // Offline from before the first frame, so no interstitial loads and loading stays allowed;
        // the start ad shows nothing until the network returns, then Unity Ads fills in.
        using var game = new Game(beforeStart: () => Application.internetReachability = NetworkReachability.NotReachable);
        game.Do("wait 0.2");
        Assert.True(adManager.Instance.allowLoading);
        game.Do("send AdManagerStartGame ShowAd", "wait 1");
        Assert.DoesNotContain("showed", game.Output);
        game.Do("net on", "wait 0.3");
        Assert.Contains("Unity Ads showed placement GameStart", game.Output);
        Assert.DoesNotContain(StartUnit, game.Output);
    }

    [Fact]
    public void OneInterstitialLoadsAtATimeAndAShowReopensLoading()
    {
        using var game = new Game();
        game.Do("wait 0.2");
        Assert.False(adManager.Instance.allowLoading);
        Assert.True(adManager.Instance.interstitial.IsLoaded());
        // The start interstitial is still loaded, so the game-over load request is ignored and the
        // game-over show plays the start unit, which reopens loading.
        game.Do("send AdManager LoadAd_GameOver", "send AdManagerGameOver ShowAd");
        Assert.Contains(StartUnit, game.Output);
        Assert.True(adManager.Instance.allowLoading);
        game.Do("send AdManagerGameOver LoadAd", "wait 0.1", "send AdManagerGameOver ShowAd");
        Assert.Contains("AdMob showed interstitial YOUR_ADMOB_INTERSTITIAL_ID_GAME_OVER", game.Output);
    }

    [Fact]
    public void InGameAdTriesUnityAdsFirstThenAdMobASecondLater()
    {
        using var game = new Game();
        game.Do("wait 0.2", "send AdManagerInGame ShowAd");
        Assert.Contains("Unity Ads showed placement InGamePlacement", game.Output);
        // Offline, Unity Ads cannot show, so AdMob takes over only after about a second: nothing
        // by 0.5 s, the start unit by 1.1 s.
        game.Do("net off", "send AdManagerInGame ShowAd", "wait 0.5");
        Assert.DoesNotContain(StartUnit, game.Output);
        game.Do("wait 0.6");
        Assert.Contains(StartUnit, game.Output);
    }

    [Fact]
    public void LevelShowsAndReloadsTheInGameAndGameOverAds()
    {
        using var game = new Game();
        game.NewGame();
        game.Do("send StealManager ShowAd");
        Assert.Contains("Unity Ads showed placement InGamePlacement", game.Output);
        game.Do("send LevelManager showAd");
        Assert.Contains("AdMob showed interstitial YOUR_ADMOB_INTERSTITIAL_ID_IN_GAME", game.Output);
        Assert.False(adManager.Instance.allowLoading);
        game.Do("wait 0.1", "send StealManager LoadAd", "send LevelManager ShowAdInGame", "wait 3.1");
        Assert.Equal(2, game.Output.Split("Unity Ads showed placement InGamePlacement").Length - 1);
        Assert.Contains("LOAD LEVEL", game.Output);
    }
}
