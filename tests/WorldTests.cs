/*
 * Plays a level built by Game.Playing through commands that send messages to named objects, click
 * buttons and let time pass. It checks weapon switching, door, drawer and lock interactions,
 * getting in and out of vehicles and resetting them, the garage hack and CCTV alarm, and police
 * timing. Assertions read component state, the hint text, game.Level flags and logged output, with
 * timings traced through the wait values.
 */
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
using Xunit;

public class WorldTests
{
    [Fact]
    public void WeaponsDrawSwapAndHolsterButNotWhileHoldingTheBox()
    {
        using var game = Game.Playing();
        PlayerWeapons weapons = game.Get<PlayerWeapons>("PlayerWeapons");
        // The crowbar selects weapon 1 and hides the bare arms at once; switching to the
        // flashlight needs the 0.6 s wait before weapon 0 and the flashlight show.
        game.Do("click CrowbarButton");
        Assert.Equal(1, weapons.currentWeapon);
        Assert.False(game.Shown("PlayerArms"));
        game.Do("click FlashlightButton", "wait 0.6");
        Assert.Equal(0, weapons.currentWeapon);
        Assert.True(game.Shown("Flashlight"));
        game.Do("click CrowbarButton");
        Assert.True(game.Shown("Crowbar"));
        Assert.False(game.Shown("Flashlight"));
        // Pressing the flashlight button twice with waits holsters everything: no weapon shows,
        // isWeaponHold is cleared and the arms come back.
        game.Do("click FlashlightButton", "wait 0.6", "click FlashlightButton", "wait 0.6");
        Assert.False(game.Shown("Flashlight") || game.Shown("Crowbar"));
        Assert.False(game.Level.isWeaponHold);
        Assert.True(game.Shown("PlayerArms"));
        // While the box from CarSeat3 is held, the crowbar press is refused with a hint and the
        // weapon index stays 0.
        game.Do("send CarSeat3 PickUpItem", "click PickBoxButton", "click CrowbarButton");
        Assert.Equal("Place Box in the car to select the weapon.", game.Hint);
        Assert.Equal(0, weapons.currentWeapon);
    }

    [Fact]
    public void DoorsSwingUnlockByHoldingAndKitchenDoorsFreeTheirItems()
    {
        using var game = Game.Playing();
        Door front = game.Get<Door>("FrontDoor");
        // The first interaction plays the door sound and sets the hint; two seconds later the door
        // is open at 40 to 90 degrees.
        game.Do("send FrontDoor PickUpItem");
        Assert.True(game.Get<AudioSource>("FrontDoor").isPlaying);
        Assert.Equal("Steal items and collect cash.", game.Hint);
        game.Do("wait 2");
        Assert.True(front.isOpen);
        Assert.InRange(game.Obj("FrontDoor").transform.localRotation.eulerAngles.y, 40, 90);
        // Two more interactions 6.1 s apart leave the door closed and the hint cleared.
        game.Do("send FrontDoor PickUpItem", "wait 6.1", "send FrontDoor PickUpItem");
        Assert.False(front.isOpen);
        Assert.Null(game.Hint);

        game.Do("send LockedDoor PickUpItem");
        Assert.Equal("Hold to unlock the door.", game.Hint);
        Assert.True(game.Get<Camera>("LockCamera").enabled);
        Assert.True(game.Shown("OpenLock"));
        Assert.False(game.Shown("PlayerControls"));
        // Holding for 2 s and then releasing is not enough: the door stays locked and the controls
        // come back within 4 s.
        game.Do("send LevelManager OnPointerDownForLOckOpen", "wait 2", "send LevelManager OnPointerUpForLOckOpen", "wait 4");
        Assert.True(game.Get<Door>("LockedDoor").isLocked);
        Assert.True(game.Shown("PlayerControls"));
        // Holding for 5.1 s unlocks the door and turns off the lock camera, so the unlock time
        // lies between 2 and 5.1 s; the door is open 2 s later.
        game.Do("send LockedDoor PickUpItem", "send LevelManager OnPointerDownForLOckOpen", "wait 5.1");
        Assert.False(game.Get<Door>("LockedDoor").isLocked);
        Assert.False(game.Get<Camera>("LockCamera").enabled);
        game.Do("wait 2");
        Assert.True(game.Get<Door>("LockedDoor").isOpen);

        // Opening the kitchen door enables the cup's collider and closing it disables it again;
        // the drawer works the same way for the spoon.
        game.Do("send KitchenDoor PickUpItem", "wait 2.1");
        Assert.True(game.Get<kitchenDoor>("KitchenDoor").isOpen);
        Assert.True(game.Get<SphereCollider>("Cup").enabled);
        game.Do("send KitchenDoor PickUpItem", "wait 2.1");
        Assert.False(game.Get<SphereCollider>("Cup").enabled);
        game.Do("send KitchenDrawer PickUpItem", "wait 2.1");
        Assert.InRange(game.Obj("KitchenDrawer").transform.localPosition.y, 80, 100);
        Assert.True(game.Get<SphereCollider>("Spoon").enabled);
        game.Do("send KitchenDrawer PickUpItem", "wait 2.1");
        // Closing the drawer must return its local y exactly to 0, not only near it.
        Assert.Equal(0, game.Obj("KitchenDrawer").transform.localPosition.y);
        // Grany entering the front door's trigger opens it, and leaving closes it again.
        game.Do("send Grany OnTriggerEnter FrontDoor", "wait 2.1");
        Assert.True(front.isOpen);
        game.Do("send Grany OnTriggerExit FrontDoor", "wait 2.1");
        Assert.False(front.isOpen);
    }

    [Fact]
    public void DrivingTakesTheControlsAndTheResetMovesAStuckCar()
    {
        using var game = Game.Playing();
        game.Do("wait 2", "send Laptop PickUpItem", "send CarGetIn PickUpItem");
        // Getting into the car while holding the laptop is refused with a hint about the trunk or
        // dropping.
        Assert.Equal("Put item in the trunk or drop Before get in the car .", game.Hint);
        // A truck whose trunk field is left empty counts only its seats.
        carAssories truckParts = game.Get<carAssories>("TruckParts");
        GameObject trunk = truckParts.carTrunck;
        // The trunk reference is restored straight after entering, so the rest of the test runs
        // with the truck's trunk in place.
        truckParts.carTrunck = null;
        game.Do("click DropItemButton", "send TruckGetIn PickUpItem");
        truckParts.carTrunck = trunk;
        var truck = game.Get<RCC_CarControllerV3>("OffroadTruck");
        // Entering the truck starts its engine and gives control, hides the player, points the
        // minimap and audio at the truck, and logs a Firebase event.
        Assert.True(truck.canControl && truck.engineRunning);
        Assert.True(game.Shown("CarControls"));
        Assert.False(game.Obj("Player").activeSelf);
        Assert.Same(game.Obj("OffroadTruck"), game.Get<bl_MiniMap>("MiniMap").Target);
        Assert.True(game.Get<AudioListener>("DriveCarCamera").enabled);
        Assert.StartsWith("Pick your storage box", game.Hint);
        Assert.Contains("Firebase event event_20", game.Output);
        // Holding the car button for 3 s puts the truck at (0, 1, -100) and leaves the other car
        // at the origin.
        game.Do("send LevelManager PressedCarButtonDown", "wait 3", "send LevelManager PressedCarButtonUp");
        Assert.Equal(new Vector3(0, 1, -100), truck.transform.position);
        Assert.Equal(Vector3.zero, game.Obj("car").transform.position);
        game.Do("click GetOutButton");
        Assert.True(game.Obj("Player").activeSelf);
        Assert.False(truck.canControl);
        Assert.Same(game.Obj("Player"), game.Get<bl_MiniMap>("MiniMap").Target);
        // After a vase is placed in the truck's trunk, entering again no longer asks for a storage
        // box; Hint can be null, hence the empty fallback.
        game.Do("send Vase PickUpItem", "send StealManager DropAndPlaceItemInCar TruckTrunkPlace 1", "click ProgressOkButton", "send TruckGetIn PickUpItem");
        Assert.DoesNotContain("Pick your storage box", game.Hint ?? "");
        game.Do("click GetOutButton");

        game.Do("send CarGetIn PickUpItem", "wait 2.1");
        Assert.False(game.Get<Door>("CarDoor").isOpen);
        // A 1 s hold leaves the car in place while a 3 s hold moves it, so the reset needs a hold
        // longer than one second.
        game.Do("send LevelManager PressedCarButtonDown", "wait 1", "send LevelManager PressedCarButtonUp");
        Assert.Equal(Vector3.zero, game.Obj("car").transform.position);
        game.Do("send LevelManager PressedCarButtonDown", "wait 3", "send LevelManager PressedCarButtonUp");
        Assert.Equal(new Vector3(0, 1, -100), game.Obj("car").transform.position);
    }

    [Fact]
    public void HackingOpensTheGarageAndTheCctvCallsThePoliceInTime()
    {
        using var game = Game.Playing();
        // Before any hacking the CCTV trigger raises no alarm.
        game.Do("send Cctv OnTriggerEnter Player");
        Assert.False(game.Level.isalarmRunning);
        game.Do("send Garage OnTriggerEnter Player", "send GarageLock PickUpItem");
        Assert.False(game.Shown("PlayerControls"));
        Assert.True(game.Shown("HandsWithHackingDevice"));
        // After 1.1 s the hacking device is playing its numbers sound and showing the hacked
        // screen.
        game.Do("wait 1.1");
        Assert.True(game.Get<AudioSource>("NumbersSound").isPlaying);
        Assert.True(game.Shown("HackedScreen"));
        // Entering the CCTV during the hack starts the alarm and a countdown that reads 119 after
        // one second.
        game.Do("send Cctv OnTriggerEnter Player", "wait 1");
        Assert.True(game.Get<AudioSource>("Alarm").isPlaying);
        Assert.Equal("Police will arive in 119 sec.", game.Hint);
        game.Do("wait 5");
        Assert.Equal("OpenGarageGate", game.Get<Animator>("GarageGate").playing);
        Assert.True(game.Shown("PlayerControls"));
        Assert.False(game.Get<SphereCollider>("GarageLock").enabled);
        game.Do("wait 2.5");
        Assert.False(game.Level.isPlayerOpeningGarageLock);
        // 7.5 s later the hint reads 112, so the countdown drops in whole seconds.
        Assert.Equal("Police will arive in 112 sec.", game.Hint);
        // 103.5 s after the CCTV trigger no police are shown; by 105.5 s they are, with the car
        // heading to the camera's position.
        game.Do("wait 95");
        Assert.False(game.Shown("PoliceMan"));
        game.Do("wait 2");
        Assert.True(game.Shown("PoliceMan"));
        Assert.Equal(game.Obj("Cctv").transform.position, game.Get<NavMeshAgent>("PoliceCar").destination);
        Assert.True(game.Get<AudioSource>("PoliceSiren").isPlaying);
    }

    [Fact]
    public void PoliceComeAfterACallAndGiveUpOnACarAfterThirtySeconds()
    {
        using var game = Game.Playing();
        // A call on the house brings no police after 99 s, but they are there by 201 s, and the
        // second police car heads to the house.
        game.Do("send LevelManager CallTheCop House false false", "wait 99");
        Assert.False(game.Shown("PoliceMan"));
        game.Do("wait 102");
        Assert.True(game.Shown("PoliceMan"));
        Assert.True(game.Level.isPoliceFollowing);
        Assert.Equal(game.Obj("House").transform.position, game.Get<NavMeshAgent>("PoliceCar2").destination);
        game.Do("send CarGetIn PickUpItem");
        Assert.Equal("Sell items in Pawn Shop marked as yellow $ on map.", game.Hint);
        // After getting into the car the police still follow at 29 s but have given up by 30.1 s,
        // with the officer hidden and a new hint shown.
        game.Do("wait 29");
        Assert.True(game.Level.isPoliceFollowing);
        game.Do("wait 1.1");
        Assert.False(game.Level.isPoliceFollowing);
        Assert.False(game.Shown("PoliceMan"));
        Assert.Equal("Come On, Steal more items and cash to unlock new tools.", game.Hint);
    }

    [Fact]
    public void AKillIsReportedOnlyWhileThePlayerIsNearTheBody()
    {
        using (var game = Game.Playing())
        {
            // Aimed at the player, the flagged calls bring police by 201 s; the same flags aimed
            // at the house bring none.
            game.Do("send LevelManager CallTheCop Player false true", "send LevelManager CallTheCop Player true true", "wait 201");
            Assert.True(game.Shown("PoliceMan"));
        }
        using (var game = Game.Playing())
        {
            game.Do("send LevelManager CallTheCop House true true", "wait 201");
            Assert.False(game.Shown("PoliceMan"));
        }
    }
}
