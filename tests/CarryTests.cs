/*
 * Plays scripted sessions through the game harness to check how stolen items move between the
 * player's hands, bag, car trunks, storage box, car seats and the pawn shop, and what the UI shows
 * along the way. Each case starts from Game.Playing(), sends messages or clicks by object name
 * with Do, presses buttons inside generated lists with Game.Press, and reads list rows through
 * Game.Texts, which joins them with semicolons as name, x, count. State is checked on StealManager
 * and LevelManager fields and on object visibility, parents and positions.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class CarryTests
{
    [Fact]
    public void InventoryListsShowsInfoAndDropsOneItem()
    {
        using var game = Game.Playing();
        // With nothing stolen the inventory button only sets the empty-bag hint and leaves the
        // panel closed.
        game.Do("click InventoryButton");
        Assert.False(game.Shown("InventoryPanel"));
        Assert.Equal("Bag is Empty.", game.Hint);
        // Both watches stack into one row, so pressing the first row's button 0 opens its info
        // with quantity 2, and opening the panel pauses the level.
        game.Do("send Watch1 PickUpItem", "send Watch2 PickUpItem", "click InventoryButton");
        Assert.True(game.Shown("InventoryPanel"));
        Assert.True(game.Level.isPaused);
        Game.Press(game.Obj("InventoryList"), 0, 0);
        Assert.True(game.Shown("InfoPanel"));
        Assert.Equal(new[] { "Watch", "2", "500$" }, new[] { "InfoName", "InfoQuantity", "InfoPrice" }.Select(n => game.Get<Text>(n).text));
        // The preview model under InfoObjectParent keeps turning while the info panel is open, so
        // its yaw changes within 0.2 s; leaving the panel destroys the preview.
        Quaternion before = game.Obj("InfoObjectParent").transform.rotation;
        game.Do("wait 0.2");
        Assert.NotEqual(before.eulerAngles.y, game.Obj("InfoObjectParent").transform.rotation.eulerAngles.y);
        game.Do("click InfoBackButton");
        Assert.False(game.Shown("InfoPanel"));
        Assert.Equal(0, game.Obj("InfoObjectParent").transform.childCount);
        // Button 3 of the first row drops one watch: the last one picked, Watch2, reappears at
        // DropPoint and the bag weight falls from 4 to 2, leaving Watchx1.
        Game.Press(game.Obj("InventoryList"), 0, 3);
        Assert.True(game.Shown("Watch2"));
        Assert.Equal(game.Obj("DropPoint").transform.position, game.Obj("Watch2").transform.position);
        Assert.Equal(2, game.Steal.currentBagWeight[0]);
        Assert.Equal("Watchx1", Game.Texts(game.Obj("InventoryList")));
        // Inside the pawn shop the same drop is refused with a hint, so Watch1 stays in the bag
        // and hidden.
        game.Do("send PawnShop OnTriggerEnter Player");
        Game.Press(game.Obj("InventoryList"), 0, 3);
        Assert.Equal("You can't drop items in the pawn shop.", game.Hint);
        Assert.False(game.Shown("Watch1"));
    }

    [Fact]
    public void TrunkTakesFourItemsInARowAndShowsTheProgress()
    {
        using var game = Game.Playing();
        game.Do("send LevelManager AddCash 6750");
        string[] items = { "Laptop", "Painting", "Vase", "Guitar" };
        for (int i = 0; i < 4; i++)
        {
            // Each trunk slot sits 2 further along local z, so the four items land at -7, -5, -3
            // and -1; placing each opens the progress panel, closed here by its OK button.
            game.Do("send " + items[i] + " PickUpItem", "send StealManager DropAndPlaceItemInCar CarTrunkPlace 0");
            Assert.Equal(-7 + 2 * i, game.Obj(items[i]).transform.localPosition.z);
            Assert.True(game.Steal.isShownItemPlaceEmpty);
            game.Do("click ProgressOkButton");
        }
        // A fifth item is refused with the trunk-limit hint and stays parented to HandAnchor.
        game.Do("send Television PickUpItem", "send StealManager DropAndPlaceItemInCar CarTrunkPlace 0");
        Assert.Equal("You can put maximum 4 itms in car trunk at a time.", game.Hint);
        Assert.Equal(game.Obj("HandAnchor").transform, game.Obj("Television").transform.parent);
        // After the television is dropped, three more items go into the truck trunk (place index
        // 1); the progress panel then lists the rows shown and a bar scaled to 0.1 on x.
        game.Do("send StealManager DropItemWithCrowbarbtn", "send Watch1 PickUpItem", "send Necklace PickUpItem",
            "send Laptop PickUpItem", "send StealManager DropAndPlaceItemInCar TruckTrunkPlace 1", "wait 4");
        Assert.True(game.Shown("ProgressPanel"));
        Assert.Equal("Watchx1;Necklacex1;Paintingx2;Vasex1;Laptopx1", Game.Texts(game.Obj("ProgressContent")));
        Assert.Equal(0.1f, game.Obj("ProgressBarFill").transform.localScale.x, 3);
        // While the progress panel is up the player controls, minimap and crosshair are hidden; OK
        // brings them back without showing the car controls.
        Assert.False(game.Shown("PlayerControls"));
        Assert.False(game.Shown("MiniMap") || game.Shown("CrossHair"));
        game.Do("click ProgressOkButton");
        Assert.True(game.Shown("PlayerControls") && game.Shown("MiniMap") && game.Shown("CrossHair"));
        Assert.False(game.Shown("CarControls"));
    }

    [Fact]
    public void ProgressListsOnlyWhatIsHeldNow()
    {
        using var game = Game.Playing();
        // Four small items and the Laptop are held when the Laptop goes into the trunk, so the
        // panel has five rows.
        game.Do("send Watch1 PickUpItem", "send Necklace PickUpItem", "send Cup PickUpItem", "send Spoon PickUpItem",
            "send Laptop PickUpItem", "send StealManager DropAndPlaceItemInCar CarTrunkPlace 0", "wait 3", "click ProgressOkButton");
        Assert.Equal(5, game.Obj("ProgressContent").transform.childCount);
        // Dropping the stolen items under keys 1 to 4 empties the bag, so the next placement lists
        // only the Laptop, taken back out of the trunk and placed again.
        foreach (int key in new[] { 1, 2, 3, 4 }) game.Do("send StealManager DropStoleItem " + key);
        game.Do("click InventoryBackButton", "send Laptop PickUpItem", "send StealManager DropAndPlaceItemInCar CarTrunkPlace 0", "wait 1");
        Assert.Equal("Laptopx1", Game.Texts(game.Obj("ProgressContent")));
    }

    [Fact]
    public void HeldItemIsDroppedByButtonOrByDrawingAWeaponButNotInThePawnShop()
    {
        using var game = Game.Playing();
        // Dropping is refused inside the pawn shop: the hint appears and the hand still holds the
        // Laptop.
        game.Do("send Laptop PickUpItem", "send PawnShop OnTriggerEnter Player", "send StealManager DropItemWithCrowbarbtn");
        Assert.Equal("You can't drop items in the pawn shop.", game.Hint);
        Assert.False(game.Steal.isShownItemPlaceEmpty);
        // Outside, the drop button reparents the Laptop to Level at DropPoint, brings back the
        // arms and disables the trunk's trigger collider.
        game.Do("send PawnShop OnTriggerExit Player", "click DropItemButton");
        Assert.True(game.Steal.isShownItemPlaceEmpty);
        Assert.Equal(game.Obj("Level").transform, game.Obj("Laptop").transform.parent);
        Assert.Equal(game.Obj("DropPoint").transform.position, game.Obj("Laptop").transform.position);
        Assert.True(game.Shown("PlayerArms"));
        Assert.False(game.Get<BoxCollider>("CarTrunkPlace").enabled);
        // Switching to the crowbar also drops the held Vase and leaves weapon index 1 selected.
        game.Do("send Vase PickUpItem", "click CrowbarButton");
        Assert.True(game.Steal.isShownItemPlaceEmpty);
        Assert.Equal(game.Obj("Level").transform, game.Obj("Vase").transform.parent);
        Assert.Equal(1, game.Get<PlayerWeapons>("PlayerWeapons").currentWeapon);
    }

    [Fact]
    public void StorageBoxMovesItemsBothWaysWithinTheLimits()
    {
        using var game = Game.Playing();
        // An empty bag opens EmptyDialog instead of the storage panel.
        game.Do("send LevelManager PutItemsInBox");
        Assert.True(game.Shown("EmptyDialog"));
        Assert.False(game.Shown("StoragePanel"));
        // The Laptop is a hand-held item, so the bag list shows only the two watches.
        game.Do("send Watch1 PickUpItem", "send Watch2 PickUpItem", "send Laptop PickUpItem", "send LevelManager PutItemsInBox");
        Assert.True(game.Shown("StoragePanel"));
        Assert.Equal("Watchx2", Game.Texts(game.Obj("StorageBagList")));
        // Button 3 of the first bag row moves one watch into the box: bag and box weight are 2
        // each, and the bag fill scales to 2 / 10 = 0.2 on y.
        Game.Press(game.Obj("StorageBagList"), 0, 3);
        game.Do("wait 0.1");
        Assert.Equal("Watchx1", Game.Texts(game.Obj("StorageBagList")));
        Assert.Equal("Watchx1", Game.Texts(game.Obj("StorageBoxList")));
        Assert.Equal((2, 2), (game.Steal.currentBagWeight[0], game.Steal.currentBoxWeight));
        Assert.Equal(0.2f, game.Obj("StorageBagFill").transform.localScale.y, 3);
        // A move with key 5 changes nothing here.
        game.Do("send StealManager OnMoveBtnClick 5 Player true");
        Assert.Equal(2, game.Steal.currentBoxWeight);
        // Weights are forced to the limits: a true move is refused while the box weight is 30, and
        // a false move while the bag weight is 10.
        game.Steal.currentBoxWeight = 30;
        game.Do("send StealManager OnMoveBtnClick 1 Player true");
        Assert.Equal(2, game.Steal.currentBagWeight[0]);
        game.Steal.currentBoxWeight = 2;
        game.Steal.currentBagWeight[0] = 10;
        game.Do("send StealManager OnMoveBtnClick 1 Player false");
        Assert.Equal(2, game.Steal.currentBoxWeight);
        // With the bag back at 2, the false move takes the watch out of the box: bag 4, box 0 and
        // an empty box list.
        game.Steal.currentBagWeight[0] = 2;
        game.Do("send StealManager OnMoveBtnClick 1 Player false", "wait 0.1");
        Assert.Equal((4, 0), (game.Steal.currentBagWeight[0], game.Steal.currentBoxWeight));
        Assert.Equal("", Game.Texts(game.Obj("StorageBoxList")));
        // Without a bag the move is refused with the pick-the-bag hint; leaving the panel unpauses
        // the level.
        game.Steal.isPlayerHaveBag = false;
        game.Do("send StealManager OnMoveBtnClick 1 Player true");
        Assert.Equal("Pick the bag first to move items from the box.", game.Hint);
        game.Do("click StorageBackButton");
        Assert.False(game.Shown("StoragePanel"));
        Assert.False(game.Level.isPaused);
    }

    [Fact]
    public void CarSeatsTakeAndGiveBagsAndTheBox()
    {
        using var game = Game.Playing();
        // The player starts with a bag and seat 1 is empty, so touching the seat opens the drop
        // panel; dropping shows the bag on the seat with the first bag texture.
        game.Do("send CarSeat1 PickUpItem");
        Assert.True(game.Shown("DropPanel"));
        game.Do("click DropBagButton");
        Assert.True(game.Shown("CarSeatBag1"));
        Assert.Same(game.Refs.bagTextures[0], game.Get<MeshRenderer>("CarSeatBag1").material.mainTexture);
        Assert.False(game.Steal.isPlayerHaveBag);
        // Seat 2 holds a bag: the pick panel hides the box and storage buttons, and picking makes
        // bag index 1 current and clears the seat.
        game.Do("send CarSeat2 PickUpItem");
        Assert.True(game.Shown("PickPanel"));
        Assert.False(game.Shown("PickBoxButton") || game.Shown("StorageButton"));
        game.Do("click PickBagButton");
        Assert.Equal(1, game.Steal.currentBag);
        Assert.True(game.Steal.isPlayerHaveBag);
        Assert.False(game.Shown("CarSeatBag2"));
        // Seat 3 holds the box, so the pick panel offers the box and storage instead of a bag;
        // carrying the box swaps in HandsWithBox.
        game.Do("send CarSeat3 PickUpItem");
        Assert.False(game.Shown("PickBagButton"));
        Assert.True(game.Shown("StorageButton"));
        game.Do("click PickBoxButton");
        Assert.True(game.Shown("HandsWithBox"));
        Assert.True(game.Steal.isPlayerHoldCarBox);
        game.Do("send CarSeat3 PickUpItem");
        Assert.True(game.Shown("DropPanel"));
        // After 0.6 s the box is back on seat 3, the carry flag is cleared and the arms return.
        game.Do("click DropBoxButton", "wait 0.6");
        Assert.True(game.Shown("CarSeatBox3"));
        Assert.False(game.Steal.isPlayerHoldCarBox);
        Assert.True(game.Shown("PlayerArms"));
    }

    [Fact]
    public void PawnShopSellsFromTheBagAndTheTableAndListsTheSalesOnLeaving()
    {
        using var game = Game.Playing();
        // Entering the pawn shop sets the flag and hides the minimap; the sell button lists the
        // bag's stacked watches.
        game.Do("send Watch1 PickUpItem", "send Watch2 PickUpItem", "send PawnShop OnTriggerEnter Player");
        Assert.True(game.Level.isPlayerInPawnShop);
        Assert.False(game.Shown("MiniMap"));
        game.Do("click SellButton");
        Assert.Equal("Watchx2", Game.Texts(game.Obj("InventoryList")));
        // Selling one watch adds 500 and removes the last one picked, Watch2, while Watch1 still
        // resolves to a live object.
        Game.Press(game.Obj("InventoryList"), 0, 3);
        Assert.True(game.Shown("SellItemButton"));
        game.Do("click SellItemButton");
        Assert.Equal(500, game.Level.totalMoney);
        Assert.Equal("1", game.Get<Text>("InfoQuantity").text);
        Assert.True(game.Obj("Watch1"));
        Assert.False(game.Obj("Watch2"));
        // A hand-held item placed on the pawn table opens its info directly; the Television sells
        // for 2500, bringing the total to 3000, and the info panel closes.
        game.Do("click InfoBackButton", "click InventoryBackButton", "send Television PickUpItem", "send StealManager PlaceShowAbleItemInPawnShop");
        Assert.Equal("Television", game.Get<Text>("InfoName").text);
        game.Do("click SellItemButton");
        Assert.Equal(3000, game.Level.totalMoney);
        Assert.False(game.Obj("Television"));
        Assert.False(game.Shown("InfoPanel"));
        // The four remaining items add 4200, reaching 7200, and leave the table empty.
        foreach (string item in new[] { "Laptop", "Painting", "Vase", "Guitar" })
            game.Do("send " + item + " PickUpItem", "send StealManager PlaceShowAbleItemInPawnShop", "click SellItemButton");
        Assert.Equal(7200, game.Level.totalMoney);
        Assert.Equal(0, game.Obj("PawnTable").transform.childCount);
        // Leaving lists all six sales in order and fills the sell bar by 6 / 185, about 0.0324;
        // event_6 is sent.
        game.Do("send PawnShop OnTriggerExit Player");
        Assert.False(game.Level.isPlayerInPawnShop);
        Assert.True(game.Shown("SellProgressPanel"));
        Assert.Equal("Watchx1;Televisionx1;Laptopx1;Paintingx1;Vasex1;Guitarx1", Game.Texts(game.Obj("SoldList")));
        Assert.Equal(6 / 185f, game.Get<Image>("SellProgressBar").fillAmount, 4);
        Assert.Contains("Firebase event event_6", game.Output);
    }
}
