/*
 * Checks the title screen through a Game fixture fed text commands, reading PlayerPrefs, shown
 * objects and static EngineHost values after each step. It covers which buttons appear with and
 * without a save, and what the play and continue buttons store and disable. It also covers how the
 * title's door and thief react to animation events, and how the cross-promotion banner picks
 * images and cycles its store links. The last test covers how ad network order from a served
 * config is placed ahead of the built-in defaults. Each Game sits in a using scope, so it is
 * disposed before the next one is built.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class TitleTests
{
    [Fact]
    public void TitleOpensWithLoadButtonOnlyAfterASave()
    {
        // With no save, neither the load button nor the loading bar shows; after one second the
        // title's local z must lie between 3 and 3.7.
        using (var game = new Game())
        {
            Assert.False(game.Shown("LoadButton"));
            Assert.False(game.Shown("LoadingBar"));
            game.Do("wait 1");
            float z = game.Obj("Title").transform.localPosition.z;
            Assert.InRange(z, 3f, 3.7f);
        }
        using (var game = new Game(hasSave: true))
        {
            Assert.True(game.Shown("LoadButton"));
        }
    }

    [Fact]
    public void PlayShowsTheStartAdThenLoadsTheLevel()
    {
        // The flag is set to 1 before start, so reading 0 after the click proves the play button
        // clears it rather than leaving it unset.
        using var game = new Game(beforeStart: () => PlayerPrefs.SetInt("isShownProgress", 1));
        game.Do("wait 0.5", "click PlayButton");
        Assert.Equal(0, PlayerPrefs.GetInt("isShownProgress"));
        Assert.False(game.Get<Button>("PlayButton").interactable);
        Assert.False(game.Get<Button>("LoadButton").interactable);
        // A new game stores isloadGame as 0, where continue (next test) stores 1.
        Assert.Equal(0, PlayerPrefs.GetInt("isloadGame"));
        Assert.False(game.Get<Animator>("Thief").enabled);
        Assert.True(game.Shown("LoadingBar"));
        // Once play is pressed the title's z must not change over the next second.
        float z = game.Obj("Title").transform.localPosition.z;
        game.Do("wait 1");
        Assert.Equal(z, game.Obj("Title").transform.localPosition.z);
        Assert.True(game.Get<Animator>("LoadingBar").enabled);
        // Timeline after the click: by 2.1 s the start interstitial has been logged but scene 0 is
        // still active, and one second later scene 1 is active, so the level loads after the ad.
        game.Do("wait 1.1");
        Assert.Contains("AdMob showed interstitial YOUR_ADMOB_INTERSTITIAL_ID_GAME_START", game.Output);
        Assert.Equal(0, EngineHost.ActiveScene);
        game.Do("wait 1");
        Assert.Equal(1, EngineHost.ActiveScene);
    }

    [Fact]
    public void ContinueStoresTheChoiceAndOfflineOnlyOpensTheInternetPanel()
    {
        using var game = new Game(hasSave: true);
        // The flag is set after construction; continuing online must leave it at 1, unlike play,
        // which clears it.
        PlayerPrefs.SetInt("isShownProgress", 1);
        // Offline, the click only opens the internet panel: the load button stays interactable and
        // no loading bar appears.
        game.Do("net off", "click LoadButton");
        Assert.True(game.Shown("InternetPanel"));
        Assert.True(game.Get<Button>("LoadButton").interactable);
        Assert.False(game.Shown("LoadingBar"));
        game.Do("net on", "click LoadButton");
        Assert.Equal(1, PlayerPrefs.GetInt("isloadGame"));
        Assert.Equal(1, PlayerPrefs.GetInt("isShownProgress"));
    }

    [Fact]
    public void ThiefAnimationEventsSwingTheDoorAndTurnTheThief()
    {
        using var game = new Game();
        // The door transform is read once and its y angle checked after each event.
        Transform door = game.Obj("TitleDoor").transform;
        game.Do("send Thief OpenDoor", "wait 1");
        Assert.True(game.Get<AudioSource>("TitleDoorOpenSound").isPlaying);
        Assert.InRange(door.localRotation.eulerAngles.y, 20, 50);
        game.Do("send Thief CloseDoor", "wait 1.5");
        Assert.True(game.Get<AudioSource>("TitleDoorCloseSound").isPlaying);
        // eulerAngles reports 0 to 360, so a closed door slightly past zero reads just under 360;
        // both sides of zero are accepted.
        Assert.True(door.localRotation.eulerAngles.y < 20 || door.localRotation.eulerAngles.y > 300);
        game.Do("send HomeScreen RotatePlayer Thief");
        Assert.Equal(game.Obj("ThiefHolder").transform, game.Obj("Thief").transform.parent);
        // RotatePlayer reparents the thief under ThiefHolder, which must sit at 269 degrees to one
        // decimal place.
        Assert.Equal(269, game.Obj("ThiefHolder").transform.localRotation.eulerAngles.y, 1);
        // Root motion stays on after the turn until the AnimationEnd event turns it off.
        Assert.True(game.Get<Animator>("Thief").applyRootMotion);
        game.Do("send Thief AnimationEnd");
        Assert.False(game.Get<Animator>("Thief").applyRootMotion);
    }

    /// <summary>
    /// Three promo entries are served but only a and b have image files; _p files are the normal
    /// images and _t files the large-Android ones.
    /// </summary>
    static Dictionary<string, byte[]> Promo() => new Dictionary<string, byte[]>
    {
        ["promo.json"] = Encoding.UTF8.GetBytes("[{\"id\":\"com.a\",\"name\":\"A\",\"image_url\":\"{URL}a\",\"value\":\"1\",\"desc\":\"x\"}," +
                                               "{\"id\":\"com.b\",\"name\":\"B\",\"image_url\":\"{URL}b\",\"value\":\"2\",\"desc\":\"y\"}," +
                                               "{\"id\":\"com.c\",\"name\":\"C\",\"image_url\":\"{URL}c\",\"value\":\"3\",\"desc\":\"z\"}]"),
        ["a_p.jpg"] = new byte[] { 1 }, ["b_p.jpg"] = new byte[] { 2 }, ["a_t.jpg"] = new byte[] { 3 }, ["b_t.jpg"] = new byte[] { 4 },
    };

    /// <summary>
    /// Without bigAndroid the platform is reassigned its current value, so only the large-Android
    /// case changes it before start.
    /// </summary>
    static Game PromoGame(bool bigAndroid = false) =>
        new Game(Promo(), beforeStart: () => Application.platform = bigAndroid ? RuntimePlatform.Android : Application.platform);

    [Fact]
    public void CrossPromotionBannerShowsAndOpensEachAdInTurn()
    {
        using var game = PromoGame();
        game.Do("wait 0.5");
        Assert.True(game.Shown("HouseAdBanner"));
        // The banner starts on the first entry's normal image, whose bytes are { 1 } from a_p.jpg.
        Assert.Equal(new byte[] { 1 }, game.Get<Image>("HouseAdButton").sprite.texture.data);
        game.Do("click HouseAdButton");
        Assert.Equal("market://details?id=com.a", Application.openedURL);
        // Worked cycle: first click opens com.a and stores counter 1, second opens com.b and wraps
        // the counter to 0, third opens com.a again; com.c is never opened.
        Assert.Equal(1, PlayerPrefs.GetInt("houseAdCounter"));
        game.Do("click HouseAdButton");
        Assert.Equal("market://details?id=com.b", Application.openedURL);
        Assert.Equal(0, PlayerPrefs.GetInt("houseAdCounter"));
        game.Do("click HouseAdButton");
        Assert.Equal("market://details?id=com.a", Application.openedURL);
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void BannerTakesTabletImagesOnLargeAndroidScreensAndStaysHiddenWithoutData()
    {
        using (var game = PromoGame(bigAndroid: true))
        {
            game.Do("wait 0.5");
            // Requested holds fetched file names; on large Android the tablet image a_t.jpg is
            // fetched instead of a_p.jpg.
            Assert.Contains("a_t.jpg", game.Requested);
            Assert.DoesNotContain("a_p.jpg", game.Requested);
        }
        // With no served files the banner never shows, even after a full second.
        using (var game = new Game())
        {
            game.Do("wait 1");
            Assert.False(game.Shown("HouseAdBanner"));
        }
    }

    [Fact]
    public void AdOrderFromTheServerComesBeforeTheDefaults()
    {
        // The served config lists one or two networks per placement.
        var served = new Dictionary<string, byte[]>
        {
            ["config.json"] = Encoding.UTF8.GetBytes("{\"gameStart_Placement\":[\"unity\"],\"inGame_Placement\":[\"admob\"],\"gameOver_Placement\":[\"unity\",\"admob\"]}"),
        };
        using (var game = new Game(served))
        {
            game.Do("wait 0.2");
            // Served entries go first and the defaults follow: start ["unity"] becomes unity,
            // admob, admob, and game over ["unity","admob"] becomes unity, admob, admob, admob.
            Assert.Equal(new[] { "unity", "admob", "admob" }, game.Get<AdManager_StartGame>("AdManagerStartGame").adsPriority);
            Assert.Equal(new[] { "admob", "unity", "unity" }, game.Get<AdManager_InGame>("AdManagerInGame").adsPriority);
            Assert.Equal(new[] { "unity", "admob", "admob", "admob" }, game.Get<AdManager_GameOver>("AdManagerGameOver").adsPriority);
        }
        using (var game = new Game())
        {
            game.Do("wait 0.2");
            // Without a config only the defaults remain: two admob entries for game start and two
            // unity entries for in-game.
            Assert.Equal(new[] { "admob", "admob" }, game.Get<AdManager_StartGame>("AdManagerStartGame").adsPriority);
            Assert.Equal(new[] { "unity", "unity" }, game.Get<AdManager_InGame>("AdManagerInGame").adsPriority);
        }
    }
}
