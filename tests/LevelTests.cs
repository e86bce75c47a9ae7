/*
 * Runs whole sessions from the menu through the harness: starting a new game with its intro,
 * restarting, saving and continuing, reading an older save string, and how bag weight and
 * hand-held items are shown. Scenes, PlayerPrefs and EngineHost.Errors are read directly, so the
 * checks cover what a load rebuilds and that no error was recorded.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LevelTests
{
    [Fact]
    public void NewGamePlaysTheIntroThenTheFirstPersonView()
    {
        using var game = new Game();
        // 3.5 s after Play the car cutscene is running while the intro video, its skip button and
        // the game UI are hidden; 9.4 s more reach the playable level.
        game.Do("click PlayButton", "wait 3.5");
        Assert.True(game.Shown("CarCutScene"));
        Assert.False(game.Shown("IntroVideo") || game.Shown("SkipButton"));
        Assert.False(game.Shown("UI"));
        game.Do("wait 9.4");
        Assert.False(game.Level.isPaused);
        Assert.True(game.Shown("UI"));
        Assert.Equal("0", game.Get<Text>("MoneyText").text);
        Assert.Equal(1, game.Get<CanvasGroup>("MiniMap").alpha);
        Assert.True(game.Shown("car"));
        Assert.False(game.Shown("CarGetIn"));
        // One second after the level starts, the car door trigger and seat appear with the opening
        // hint; the player camera's culling mask has bit 22 (value 4194304) cleared, so that layer
        // is not drawn.
        game.Do("wait 1");
        Assert.True(game.Shown("CarGetIn") && game.Shown("CarSeat1"));
        Assert.False(game.Shown("CarNonDriveable"));
        Assert.Equal("Rob houses and shops, marked as green on the map.", game.Hint);
        Assert.Equal(0, game.Get<Camera>("PlayerCamera").cullingMask & (1 << 22));
        // A further second later the car door is open, and no engine error was recorded during the
        // whole run.
        game.Do("wait 1");
        Assert.True(game.Get<Door>("CarDoor").isOpen);
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void AfterTheProgressPanelWasShownTheFirstHintIsStealMore()
    {
        using var game = Game.Playing();
        // After a restart that follows the progress panel, the 12 s wait covers the intro, and the
        // first hint is the steal-more one.
        game.Do("send Laptop PickUpItem", "send StealManager DropAndPlaceItemInCar CarTrunkPlace 0", "send LevelManager ReStartbtnClick", "wait 12");
        Assert.Equal("Come On, Steal more items and cash to unlock new tools.", game.Hint);
    }


    [Fact]
    public void SaveThenContinueRestoresBagsBoxTrunkCashAndSales()
    {
        using var game = new Game();
        game.NewGame();
        // The session leaves a watch in the bag, the Laptop in the trunk, one item moved to the
        // box, the Cup sold, 5000 added, the bag dropped on seat 1, the box carried and the
        // Television in hand.
        game.Do("send Watch1 PickUpItem", "send Necklace PickUpItem", "send Cup PickUpItem", "send Laptop PickUpItem",
            "send StealManager DropAndPlaceItemInCar CarTrunkPlace 0", "click ProgressOkButton", "send CarSeat3 PickUpItem", "click StorageButton",
            "send StealManager OnMoveBtnClick 2 Player true", "click StorageBackButton",
            "send PawnShop OnTriggerEnter Player", "send StealManager SaleBtnclick 3 false", "click SellItemButton", "send PawnShop OnTriggerExit Player",
            "send LevelManager AddCash 5000", "send CarSeat1 PickUpItem", "click DropBagButton", "send CarSeat3 PickUpItem", "click PickBoxButton",
            "send Television PickUpItem");
        // The player is moved by hand so the load can be checked to restore the position.
        game.Obj("Player").transform.position = new Vector3(5, 0, 5);
        game.Do("click SaveButton");
        Assert.True(game.Shown("GameSavedPanel"));
        Assert.Equal(1, PlayerPrefs.GetInt("version_1"));
        // Two rounds of home and continue, each saving again at the end, check that a save written
        // from a loaded game restores the same state.
        for (int load = 0; load < 2; load++)
        {
            game.Do("send LevelManager HomebtnClick", "wait 0.1");
            Assert.True(game.Shown("LoadButton"));
            game.Do("click LoadButton", "wait 3.5");
            Assert.Equal(1, EngineHost.ActiveScene);
            Assert.True(game.Shown("UI"));
            Assert.Equal("Come On, Steal more items and cash to unlock new tools.", game.Hint);
            // 5050 is the 5000 added plus 50 from the sold Cup; the Cup stays hidden because it
            // was sold, and Watch1 because it is in the bag.
            Assert.Equal("5050", game.Get<Text>("MoneyText").text);
            Assert.False(game.Shown("Watch1"));
            Assert.False(game.Shown("Cup"));
            Assert.Equal(game.Obj("CarTrunkPlace").transform, game.Obj("Laptop").transform.parent);
            Assert.Equal(game.Obj("HandAnchor").transform, game.Obj("Television").transform.parent);
            Assert.True(game.Shown("ShowableItemHand") && game.Shown("HandsWithBox"));
            Assert.Equal(new Vector3(5, 0, 5), game.Obj("Player").transform.position);
            game.Do("click SaveButton");
        }
        // The carried box and the dropped bag are restored too: seat 3 offers a drop, and seat 1 a
        // bag pick with no box pick.
        game.Do("send CarSeat3 PickUpItem");
        Assert.True(game.Shown("DropPanel"));
        game.Do("send CarSeat1 PickUpItem");
        Assert.True(game.Shown("PickBagButton"));
        Assert.False(game.Shown("PickBoxButton"));
        game.Do("click PickBagButton", "send StealManager onInventoryBtnClick");
        // The inventory lists the watch and the Television, and the box weight comes back as 4.
        Assert.Equal("Watchx1;Televisionx1", Game.Texts(game.Obj("InventoryList")));
        Assert.Equal(4, game.Steal.currentBoxWeight);
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void ContinueReadsTheOlderSaveAndGoesOnWithoutOne()
    {
        // The older format keeps one firstSave string whose lists hold object names with an index
        // suffix, plus cash, house and bag fields.
        string old = "{\"itemsInBag0\":[\"Watch1_0\",\"Watch2_1\",\"Television_4\"],\"itemsInBag1\":[],\"itemsInBag2\":[],\"itemsCarBox\":[],\"itemsCarTrunk\":[\"Laptop_3\"]," +
            "\"allStoleCash\":[],\"allSoldItems\":[\"Cup_5\"],\"cash\":700,\"isHouseBaught\":true,\"currentBag\":0,\"bg1Number\":0,\"bg2Number\":1,\"bg3Number\":2,\"isPlayerHaveBag\":true}";
        using (var game = new Game(hasSave: true, beforeStart: () => PlayerPrefs.SetString("firstSave", old)))
        {
            game.Do("click LoadButton", "wait 3.5");
            // Loading it restores 700 cash, keeps the sold Cup hidden, marks the house bought by
            // tagging its door Usable, and rebuilds the trunk, hand and bag.
            Assert.Equal("700", game.Get<Text>("MoneyText").text);
            Assert.False(game.Shown("Cup"));
            Assert.True(game.Level.IshouseBaught);
            Assert.Equal("Usable", game.Obj("PlayerHouseDoor").tag);
            Assert.Equal(game.Obj("CarTrunkPlace").transform, game.Obj("Laptop").transform.parent);
            Assert.Equal(game.Obj("HandAnchor").transform, game.Obj("Television").transform.parent);
            game.Do("click InventoryButton");
            Assert.Equal("Watchx2;Televisionx1", Game.Texts(game.Obj("InventoryList")));
            game.Do("click InventoryBackButton", "click SaveButton");
            // Saving again writes the sold Cup back into firstSave.
            Assert.Contains("\"Cup_5\"", PlayerPrefs.GetString("firstSave"));
        }
        // A second game flags a save without writing the old string, and Continue must still reach
        // the level with zero cash and no errors.
        using (var game = new Game(hasSave: true))
        {
            game.Do("click LoadButton", "wait 3.5");
            Assert.True(game.Shown("UI"));
            Assert.Equal("0", game.Get<Text>("MoneyText").text);
            Assert.Empty(EngineHost.Errors);
        }
    }

    [Fact]
    public void SmallItemsStackByKeyAndTheGaugeTurnsRedAtExactlyTheLimit()
    {
        using var game = new Game();
        game.NewGame();
        // Both watches stack and hide; a bag weight of 4 scales the fill to 0.4 of its height,
        // still green.
        game.Do("send Watch1 PickUpItem", "send Watch2 PickUpItem");
        Assert.False(game.Shown("Watch1"));
        Assert.Equal(0.4f, game.Obj("InventoryFill").transform.localScale.y, 3);
        Assert.Equal(1, game.Get<Image>("InventoryFill").color.g);
        game.Do("send Necklace PickUpItem", "send Cup PickUpItem");
        Assert.Equal(1, game.Get<Image>("InventoryFill").color.g);
        // Bag 1's weight is forced to 9 before the Spoon pickup, which turns the fill red at half
        // alpha and shows the sell hint; the colours are compared by their ToString text.
        game.Steal.currentBagWeight[1] = 9;
        game.Do("send Spoon PickUpItem");
        Assert.Equal(new Color(1, 0, 0, .5f).ToString(), game.Get<Image>("InventoryFill").color.ToString());
        Assert.Equal("Sell items in your bag in the pawn shop.", game.Hint);
        game.Do("click InventoryButton");
        Assert.Equal("Watchx2;Necklacex1;Cupx1;Spoonx1", Game.Texts(game.Obj("InventoryList")));
    }

    [Fact]
    public void AShowableItemIsHeldAndTakingItBackFromATrunkFreesItsPlace()
    {
        using var game = new Game();
        game.NewGame();
        // A showable item is held at HandAnchor instead of going into the bag: the arms swap, both
        // trunk colliders are enabled, the trunk hint shows and the bag weight stays 0.
        game.Do("send Laptop PickUpItem");
        Assert.True(game.Shown("ShowableItemHand"));
        Assert.False(game.Shown("PlayerArms"));
        Assert.Equal(game.Obj("HandAnchor").transform, game.Obj("Laptop").transform.parent);
        Assert.True(game.Get<BoxCollider>("CarTrunkPlace").enabled && game.Get<BoxCollider>("TruckTrunkPlace").enabled);
        Assert.Equal("Put it in your car trunk Or drop it anywhere if you don't want to steal it.", game.Hint);
        Assert.Equal(0, game.Steal.currentBagWeight[0]);
        // Taking the Laptop back out of the trunk frees its slot, so placing it again puts it at
        // the first slot's z of -7 rather than -5.
        game.Do("send StealManager DropAndPlaceItemInCar CarTrunkPlace 0", "click ProgressOkButton", "send Laptop PickUpItem",
            "send StealManager DropAndPlaceItemInCar CarTrunkPlace 0");
        Assert.Equal(-7, game.Obj("Laptop").transform.localPosition.z);
    }
}
