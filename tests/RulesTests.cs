/*
 * Checks the game's rules by running timed sessions: the resident Grany's wandering, look-up and
 * chase states driven through trigger messages, buying the house, hint timing and selection, cash
 * thresholds and their analytics events, pause and game-over navigation, and the in-game ad
 * countdown. Positions are read after long waits, so the expected ranges depend on the
 * NavMeshAgent speed and on how far the harness advances time.
 */
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
using Xunit;

public class RulesTests
{
    [Fact]
    public void ResidentWandersIdlesAndWalksToASound()
    {
        // Grany starts idle with her agent stopped and stays idle through 49 s; by 50 s she
        // wanders toward GranyPoint2 with her animator at normal speed.
        using var game = Game.Playing();
        Grany grany = game.Get<Grany>("Grany");
        Assert.Equal(CharactorStates.Idel, grany.charactorStates);
        Assert.True(game.Get<NavMeshAgent>("Grany").isStopped);
        game.Do("wait 49");
        Assert.Equal(CharactorStates.Idel, grany.charactorStates);
        game.Do("wait 1");
        Assert.Equal(CharactorStates.Wondering, grany.charactorStates);
        Assert.Same(game.Obj("GranyPoint2"), grany.target);
        Assert.Equal(1, game.Get<Animator>("GranyBody").speed);
        // Six seconds of walking bring her to the point, z between 57.5 and 60, where she idles
        // again.
        game.Do("wait 6");
        Assert.Equal(CharactorStates.Idel, grany.charactorStates);
        Assert.InRange(game.Obj("Grany").transform.position.z, 57.5f, 60);
        // A sound at the front door turns her to LookUp; 5 s later the look-up is done, she is
        // idle again and has walked to z 50 to 54.
        game.Do("send LevelManager CallSoundPlayed FrontDoor");
        Assert.Equal(CharactorStates.LookUp, grany.charactorStates);
        game.Do("wait 5");
        Assert.True(grany.isLookUpComplete);
        Assert.Equal(CharactorStates.Idel, grany.charactorStates);
        Assert.InRange(game.Obj("Grany").transform.position.z, 50, 54);
    }

    [Fact]
    public void ResidentWalksToAPointOffToTheSideAndLeavesAPointSheIsStuckIn()
    {
        using var game = Game.Playing();
        Grany grany = game.Get<Grany>("Grany");
        // Moving GranyPoint2 20 units to the side sends her off to that side; at 52 s she is
        // wandering.
        game.Obj("GranyPoint2").transform.localPosition = new Vector3(20, 0, 0);
        game.Do("wait 52");
        Assert.Equal(CharactorStates.Wondering, grany.charactorStates);
        // Staying inside GranyPoint3's trigger after entering it gives her a different target, so
        // she does not stay stuck at one point.
        game.Do("send Grany OnTriggerEnter GranyPoint3");
        GameObject target = grany.target;
        game.Do("send Grany OnTriggerStay GranyPoint3");
        Assert.NotSame(target, grany.target);
    }

    [Fact]
    public void ResidentAttacksChasesInsideTheHouseAndGivesUpOutside()
    {
        using var game = Game.Playing();
        Grany grany = game.Get<Grany>("Grany");
        // The player is in the house for 1.1 s before entering her detection trigger, which starts
        // the attack and marks the NPC as following.
        game.Do("send House OnTriggerEnter Player", "wait 1.1", "send Grany OnTriggerEnter PlayerDetection");
        Assert.Equal(CharactorStates.Attacking, grany.charactorStates);
        Assert.True(grany.isAttaking && game.Level.isNPCFollowing);
        // Leaving detection turns the attack into a chase of the Player at agent speed 4, above
        // the stub default of 3.5.
        game.Do("send Grany OnTriggerExit PlayerDetection");
        Assert.Equal(CharactorStates.Chaseing, grany.charactorStates);
        Assert.Same(game.Obj("Player"), grany.target);
        Assert.Equal(4, game.Get<NavMeshAgent>("Grany").speed);
        // Leaving the house ends the chase within 0.1 s and clears the follow flag; 2.1 s later
        // she wanders again.
        game.Do("send House OnTriggerExit Player", "wait 0.1");
        Assert.Equal(CharactorStates.Idel, grany.charactorStates);
        Assert.False(game.Level.isNPCFollowing);
        game.Do("wait 2.1");
        Assert.Equal(CharactorStates.Wondering, grany.charactorStates);
        // While paused her position does not change over 2 s; once resumed she moves again.
        game.Do("send LevelManager CallTogglePause true");
        Vector3 at = game.Obj("Grany").transform.position;
        game.Do("wait 2");
        Assert.Equal(at, game.Obj("Grany").transform.position);
        game.Do("send LevelManager CallTogglePause false", "wait 2");
        Assert.NotEqual(at, game.Obj("Grany").transform.position);
    }

    [Fact]
    public void HouseIsBoughtOnlyWithFiftyThousand()
    {
        using var game = Game.Playing();
        // 49999 is one short of 50000: the button reports insufficient money and the door keeps
        // its tag.
        game.Do("send LevelManager ShowBuyHouseBtn true", "send LevelManager AddCash 49999", "click BuyHouseButton");
        Assert.Equal("insufficient money", game.Get<Text>("HouseInfoText").text);
        Assert.NotEqual("Usable", game.Obj("PlayerHouseDoor").tag);
        // With exactly 50000 the purchase spends it all (money 0), tags the door Usable, hides the
        // button and banner, and sends event_19.
        game.Do("send LevelManager AddCash 1", "click BuyHouseButton");
        Assert.Equal("You Bought The House", game.Get<Text>("HouseInfoText").text);
        Assert.Equal("0", game.Get<Text>("MoneyText").text);
        Assert.Equal("Usable", game.Obj("PlayerHouseDoor").tag);
        Assert.False(game.Shown("BuyHouseButton"));
        Assert.False(game.Shown("HouseBuyBanner"));
        Assert.Contains("Firebase event event_19", game.Output);
    }

    [Fact]
    public void HintsHideAfterEightSecondsAndFollowThePlayersState()
    {
        using var game = Game.Playing();
        // A hint is still shown at 7.9 s and gone by 8.1 s.
        game.Do("send LevelManager ShowInstruction 17", "wait 7.9");
        Assert.Equal("Break the glass to enter in shop.", game.Hint);
        game.Do("wait 0.2");
        Assert.Null(game.Hint);
        // The info button picks a hint from the player's state: one of two general hints when
        // empty-handed, the trunk hint while holding the Laptop, the bag hint after leaving the
        // bag on a seat, and a general one again in the car.
        game.Do("click InfoButton");
        Assert.Contains(game.Hint, new[] { "Rob houses and shops, marked as green on the map.", "Steal items and collect cash." });
        game.Do("send Laptop PickUpItem", "click InfoButton");
        Assert.StartsWith("Put it in your car trunk", game.Hint);
        game.Do("click DropItemButton", "send CarSeat1 PickUpItem", "click DropBagButton", "click InfoButton");
        Assert.Equal("Pick the bag from car to steal things.", game.Hint);
        game.Do("send CarGetIn PickUpItem", "send LevelManager onInfoBtnClick");
        Assert.Equal("Rob houses and shops, marked as green on the map.", game.Hint);
        // Toggling the object label for the Vase shows its name at (8.5, 0, 49.5); turning the
        // label off and the pick-up reticle on swaps it for the pick-up button.
        game.Do("click GetOutButton", "send LevelManager ToggleTextOnObject Vase true");
        Assert.True(game.Shown("ObjectInfoText"));
        Assert.Equal("Vase", game.Get<TMPro.TextMeshPro>("ObjectInfoText").text);
        Assert.Equal(new Vector3(8.5f, 0, 49.5f), game.Obj("ObjectInfoText").transform.position);
        game.Do("send LevelManager ToggleTextOnObject Vase false", "send LevelManager TogglePickUpRecticle true");
        Assert.False(game.Shown("ObjectInfoText"));
        Assert.True(game.Shown("PickUpButton"));
    }

    [Fact]
    public void MoneyShowsAndSendsOnlyTheHighestThresholdReached()
    {
        using var game = Game.Playing();
        // AddCash 9999 sends nothing; the next 1 reaches 10000 and event_15, each further 10000
        // sends the next event (16 at 20000, 17 at 30000), and event_15 appears only once in the
        // output.
        game.Do("send LevelManager AddCash 9999");
        Assert.DoesNotContain("event_15", game.Output);
        game.Do("send LevelManager AddCash 1");
        Assert.Equal("10000", game.Get<Text>("MoneyText").text);
        Assert.Contains("Firebase event event_15", game.Output);
        game.Do("send LevelManager AddCash 10000");
        Assert.Contains("Firebase event event_16", game.Output);
        game.Do("send LevelManager AddCash 10000");
        Assert.Contains("Firebase event event_17", game.Output);
        Assert.Equal(1, game.Output.Split("event_15").Length - 1);
    }

    [Fact]
    public void PauseRestartHomeAndGameOver()
    {
        using var game = Game.Playing();
        // Pause sets Time.timeScale to 0 and resume sets it back to 1.
        game.Do("click PauseButton");
        Assert.Equal(0, Time.timeScale);
        game.Do("click ResumeButton");
        Assert.Equal(1, Time.timeScale);
        // With the game-over panel up the controls are hidden and a later hint request shows
        // nothing.
        game.Do("send LevelManager ShowGameOverPannel", "send LevelManager ShowInstruction 2");
        Assert.True(game.Shown("GameOverPanel"));
        Assert.False(game.Shown("PlayerControls"));
        Assert.Null(game.Hint);
        LevelManager before = game.Level;
        // Restart clears isloadGame and reloads the level, so a new LevelManager exists and the UI
        // is hidden during the intro.
        PlayerPrefs.SetInt("isloadGame", 1);
        game.Do("click RestartButton", "wait 0.1");
        Assert.Equal(0, PlayerPrefs.GetInt("isloadGame"));
        Assert.NotSame(before, game.Level);
        Assert.False(game.Shown("UI"));
        // From game over after the intro, Home returns to scene 0 with the play button.
        game.Do("wait 9.4", "send LevelManager ShowGameOverPannel", "click HomeButton", "wait 0.1");
        Assert.Equal(0, EngineHost.ActiveScene);
        Assert.True(game.Shown("PlayButton"));
    }

    [Fact]
    public void InGameAdCountsDownEveryTimeUnlessChasedOrOffline()
    {
        using var game = Game.Playing();
        const string shown = "Unity Ads showed placement InGamePlacement";
        // 131 s in the house and then 20 s of attack and chase give no ad and no countdown hint.
        game.Do("send House OnTriggerEnter Player", "wait 131", "send Grany OnTriggerEnter PlayerDetection", "wait 20");
        Assert.DoesNotContain(shown, game.Output);
        Assert.DoesNotContain("advertisement", game.Hint ?? "");
        // About a second after leaving the house the countdown hint appears; 5 s later Unity Ads
        // shows the in-game placement and event_18 is sent.
        game.Do("send House OnTriggerExit Player", "wait 1.05");
        Assert.StartsWith("advertisement in ", game.Hint);
        game.Do("wait 5");
        Assert.Contains(shown, game.Output);
        Assert.Contains("Firebase event event_18", game.Output);
        // Offline for 150 s, no second show happens: the placement line is counted once by
        // splitting Output on it.
        game.Do("net off", "wait 150");
        Assert.Equal(1, game.Output.Split(shown).Length - 1);
    }

    [Fact]
    public void AnalyticsReceiveTheGamesEvents()
    {
        using var game = Game.Playing();
        // Entering the pawn shop, dropping the bag on seat 1 and sending event 3 together send
        // event_6, event_25 and event_3.
        game.Do("send PawnShop OnTriggerEnter Player", "send CarSeat1 PickUpItem", "click DropBagButton", "send LevelManager SendEvent 3");
        Assert.Contains("Firebase event event_6", game.Output);
        Assert.Contains("Firebase event event_25", game.Output);
        Assert.Contains("Firebase event event_3", game.Output);
    }
}
