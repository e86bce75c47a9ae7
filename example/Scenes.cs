/*
 * Builds the two scenes in code. Register maps the layer name "Gun" to 8 and gives EngineHost a
 * builder for build index 0 (title) and build index 1 (level). Each builder creates named
 * GameObjects through small helpers, adds components and writes the fields that the game scripts
 * read, so scripts reach each other through these references. BuildLevel fills one
 * ReferanceManager step by step, and later steps and button callbacks read objects that earlier
 * steps stored there. Objects created inactive stay hidden, and buttons under them can't be
 * clicked through the host until something activates them.
 */
using System;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.Events;
using UnityEngine.UI;
using UnityEngine.Video;
using TMPro;

/// <summary>
/// The host's part of the editor: builds the title scene (build index 0) and the level scene (build
/// index 1) with the scripts and the values that the editor would set. Objects a player addresses
/// have plain unique names.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Host.Start calls this before loading index 0, so both builders are registered by then.
    /// </summary>
    public static void Register()
    {
        LayerMask.layers["Gun"] = 8;
        EngineHost.RegisterScene(0, BuildTitle);
        EngineHost.RegisterScene(1, BuildLevel);
    }

    /// <summary>
    /// Every scene object comes from here. The parent is set with worldPositionStays false, so
    /// local transform values are kept. The tag is set before SetActive, so the object already has
    /// its parent and tag when its active state is applied. Passing active false creates a hidden
    /// object.
    /// </summary>
    static GameObject Obj(string name, GameObject parent = null, bool active = true, string tag = null)
    {
        var go = new GameObject(name);
        if (parent != null) go.transform.SetParent(parent.transform, false);
        if (tag != null) go.tag = tag;
        go.SetActive(active);
        return go;
    }

    /// <summary>
    /// The Image and the Button sit on the same object. Host.Click looks up this Button and invokes
    /// onClick, which runs call only while the object is active in the hierarchy and interactable.
    /// </summary>
    static GameObject Button(string name, GameObject parent, UnityAction call, bool active = true)
    {
        GameObject go = Obj(name, parent, active);
        go.AddComponent<Image>();
        go.AddComponent<Button>().onClick.AddListener(call);
        return go;
    }

    /// <summary>
    /// Host.Show prints the text of every Text below an object, so labels are how values become
    /// visible to a player of the host.
    /// </summary>
    static GameObject Label(string name, GameObject parent, string text = "")
    {
        GameObject go = Obj(name, parent);
        go.AddComponent<Text>().text = text;
        return go;
    }

    /// <summary>
    /// Returns the AudioSource rather than its object, since callers store the source in fields.
    /// </summary>
    static AudioSource Sound(string name, GameObject parent) => Obj(name, parent).AddComponent<AudioSource>();

    /// <summary>
    /// The environment variable wins when it is set; otherwise the value passed in, here the
    /// component's own url field, is kept. For example, with HOUSE_AD_URL unset, houseAd.url stays
    /// as the component set it.
    /// </summary>
    static string Setting(string variable, string value) => Environment.GetEnvironmentVariable(variable) ?? value;

    static void BuildTitle()
    {
        GameObject canvas = Obj("TitleCanvas");
        canvas.AddComponent<Canvas>();
        HomeScreen home = Obj("HomeScreen").AddComponent<HomeScreen>();
        home.title = Obj("Title", canvas);
        // Both buttons call the same handler, with 0 for the play button and 1 for the load
        // button; loadBtn and LoadGameBtn both refer to the LoadButton object.
        home.playBtn = Button("PlayButton", canvas, () => home.onPlayBtnClick(0));
        home.loadBtn = home.LoadGameBtn = Button("LoadButton", canvas, () => home.onPlayBtnClick(1));
        home.internetPannel = Obj("InternetPanel", canvas, false);
        // An empty array, so no objects are listed in that field.
        home.thingGointToOff = new GameObject[0];

        GameObject loading = Obj("LoadingPanel", canvas);
        loading.AddComponent<LoadLevels>();
        // The animation lists two timed events by method name, EnableBarAnimator at 0.5 seconds
        // and LoadLevel at 2 seconds, on the object that carries LoadLevels.
        Animation clip = loading.AddComponent<Animation>();
        clip.events.Add((0.5f, "EnableBarAnimator"));
        clip.events.Add((2f, "LoadLevel"));
        home.bar = Obj("LoadingBar", loading);
        home.bar.AddComponent<Image>();
        // The loading bar's Animator starts disabled.
        home.bar.AddComponent<Animator>().enabled = false;

        home.TheifHolder = Obj("ThiefHolder");
        home.theif = Obj("Thief");
        home.theif.AddComponent<Animator>();
        HomeScreenTheif thief = home.theif.AddComponent<HomeScreenTheif>();
        thief.door = Obj("TitleDoor");
        // Both door sounds are children of the title door.
        thief.DoorOpen = Sound("TitleDoorOpenSound", thief.door);
        thief.DoorClose = Sound("TitleDoorCloseSound", thief.door);

        Obj("AdManager").AddComponent<adManager>();
        GameObject startGame = Obj("AdManagerStartGame");
        startGame.AddComponent<AdManager_StartGame>();
        GameObject inGame = Obj("AdManagerInGame");
        inGame.AddComponent<AdManager_InGame>();
        GameObject gameOver = Obj("AdManagerGameOver");
        gameOver.AddComponent<AdManager_GameOver>();
        JasonDateFromServer adConfig = Obj("AdConfig").AddComponent<JasonDateFromServer>();
        // The three ad placement objects are handed to the ad config component.
        adConfig.AdManager_gameStart_Placement = startGame;
        adConfig.AdManager_inGame_Placement = inGame;
        adConfig.AdManager_gameOver_Placement = gameOver;
        adConfig.url = Setting("ADS_CONFIG_URL", adConfig.url);

        HouseAdServerData houseAd = Obj("HouseAd").AddComponent<HouseAdServerData>();
        houseAd.url = Setting("HOUSE_AD_URL", houseAd.url);
        // The banner starts hidden, so HouseAdButton inside it can't be clicked until the banner
        // is shown.
        houseAd.AdCanvas = Obj("HouseAdBanner", canvas, false);
        Button("HouseAdButton", houseAd.AdCanvas, houseAd.ClickADBtn);
    }

    /// <summary>
    /// Builds the level around one ReferanceManager. The two managers and the save object are
    /// stored in it first, and then the helpers below add the player, the interface, the cars and
    /// the world.
    /// </summary>
    static void BuildLevel()
    {
        GameObject level = Obj("Level");
        GameObject managers = Obj("Managers", level);
        ReferanceManager r = Obj("ReferanceManager", managers).AddComponent<ReferanceManager>();
        LevelManager lm = r.levelManager = Obj("LevelManager", managers).AddComponent<LevelManager>();
        StealManager sm = r.stealManager = Obj("StealManager", managers).AddComponent<StealManager>();
        // Both managers point back to the same reference holder.
        lm.referanceManager = sm.referanceManager = r;
        // Three bag capacities of 10 each, and a box capacity of 30.
        sm.maxBagWeight = new[] { 10, 10, 10 };
        sm.maxBoxWeight = 30;
        r.saveAndLoad = Obj("SaveAndLoad", managers);
        r.saveAndLoad.AddComponent<SaveAndLoadData>();
        lm.empty = Obj("SoundMarker", level);

        // Order matters: BuildCars reads r.levelManager, which is set above, and BuildWorld reads
        // r.dropShownItemBtn and r.mniMap, which BuildUi stores.
        BuildPlayer(r, level);
        BuildUi(r, lm, sm);
        BuildCars(r, level);
        BuildWorld(r, lm, sm, level);
    }

    static void BuildPlayer(ReferanceManager r, GameObject level)
    {
        // Tagged Player; the cameras, arms, weapons and hand rigs below are all its children.
        GameObject player = r.FPSplayer = Obj("Player", level, true, "Player");
        player.AddComponent<FPSRigidBodyWalker>();
        player.AddComponent<CapsuleCollider>();
        // The drop point sits one unit ahead of the player on the local z axis.
        Obj("DropPoint", player).transform.localPosition = new Vector3(0, 0, 1);
        // A trigger sphere on the player, tagged NPCDetection.
        Obj("PlayerDetection", player, true, "NPCDetection").AddComponent<SphereCollider>().isTrigger = true;
        r.playerCamera = Obj("PlayerCamera", player);
        r.FPSCam = r.playerCamera.AddComponent<Camera>();
        r.playerCamera.AddComponent<AudioListener>();
        r.WeaponCamera = Obj("WeaponCamera", player);
        // PlayerCamera carries the enabled Camera and the AudioListener; the weapon camera starts
        // disabled.
        r.WeaponCamera.AddComponent<Camera>().enabled = false;
        r.playerArms = Obj("PlayerArms", player);
        r.playerArms.AddComponent<Animator>();
        r.playerCharactorModel = Obj("PlayerModel", player, false);
        r.playerWeapon = Obj("PlayerWeapons", player);
        r.playerWeaponsParent = Obj("WeaponsParent", player);
        // Slot 0 of the weapons array is null, slot 1 is the Crowbar and slot 2 is the Flashlight,
        // both created inactive under WeaponsParent.
        r.playerWeapon.AddComponent<PlayerWeapons>().weapons = new[] { null, Obj("Crowbar", r.playerWeaponsParent, false), Obj("Flashlight", r.playerWeaponsParent, false) };
        r.showableItemHand = Obj("ShowableItemHand", player, false);
        r.parentOfShowableItem = Obj("HandAnchor", r.showableItemHand);
        r.handsWithBox = Obj("HandsWithBox", player, false);
        r.handsWithHackingDevice = Obj("HandsWithHackingDevice", player, false);
        r.HackingDevice = Obj("HackingDeviceModel", r.handsWithHackingDevice);
        r.HackingDevice.AddComponent<SkinnedMeshRenderer>();
        // Three 1x1 textures fill the hacking device texture list.
        r.hackingDeviceTextures = new Texture[] { new Texture2D(1, 1), new Texture2D(1, 1), new Texture2D(1, 1) };
    }

    static void BuildUi(ReferanceManager r, LevelManager lm, StealManager sm)
    {
        r.mainCanvas = Obj("Canvas");
        r.mainCanvas.AddComponent<Canvas>();
        GameObject c = r.mainCanvas;
        r.DropBtn = new Sprite();
        r.saleBtn = new Sprite();
        // UI starts inactive, so every button under it, including the player controls and Save,
        // Pause and Resume, can't be clicked through the host until UI is shown.
        r.ui = Obj("UI", c, false);
        r.playerControles = Obj("PlayerControls", r.ui);
        r.PickUpBtn = Obj("PickUpButton", r.playerControles);
        r.inventoryButton = Button("InventoryButton", r.playerControles, sm.onInventoryBtnClick);
        Obj("InventoryFill", r.inventoryButton).AddComponent<Image>();
        r.InventoryBtnFromUi = Obj("NoBagButton", r.playerControles, false);
        r.dropShownItemBtn = Button("DropItemButton", r.playerControles, sm.DropItemWithCrowbarbtn, false);
        Button("InfoButton", r.playerControles, lm.onInfoBtnClick);
        Button("FlashlightButton", r.playerControles, () => lm.SelectWeapon(0));
        Button("CrowbarButton", r.playerControles, () => lm.SelectWeapon(1));
        Button("SellButton", r.playerControles, sm.OnSaleBtnClickPawnShop);
        // The lambda reads r.GameSavingPanel at click time, so the panel has been assigned by then
        // even though that happens further down in this method. The saving panel is shown before
        // SaveData runs.
        Button("SaveButton", r.ui, () => { r.GameSavingPanel.SetActive(true); sm.SaveData(); });
        Button("PauseButton", r.ui, lm.PauseBtnClick);
        Button("ResumeButton", r.ui, lm.ResumeBtnClick);
        r.CarControles = Obj("CarControls", r.ui, false);
        r.CarOutButton = Button("GetOutButton", r.CarControles, lm.PlayerGetOutFromCar, false);
        r.crossHair = Obj("CrossHair", r.ui);
        r.crossHair.AddComponent<Image>();
        r.moneyText = Label("MoneyText", r.ui);
        r.minimapParent = Obj("MiniMapParent", r.ui);
        r.mniMap = Obj("MiniMap", r.minimapParent);
        r.mniMap.AddComponent<bl_MiniMap>();
        // The minimap starts fully transparent.
        r.mniMap.AddComponent<CanvasGroup>().alpha = 0;

        r.InstructionPannel = Obj("InstructionPanel", c, false);
        Label("InstructionText", r.InstructionPannel);
        r.inventoryPanel = Obj("InventoryPanel", c, false);
        r.inventoryButtonParent = Obj("InventoryList", r.inventoryPanel);
        // Inventory rows come from a row object with buttons; see Row for its children.
        r.inventoryButtonLayout = Row("ItemRow", true);
        // The back button hides the inventory panel itself before the StealManager handler runs.
        Button("InventoryBackButton", r.inventoryPanel, () => { r.inventoryPanel.SetActive(false); sm.OnStorageBackBtnclick(); });
        r.InfoPanel = Obj("InfoPanel", c, false);
        Label("InfoName", r.InfoPanel);
        Label("InfoQuantity", r.InfoPanel);
        Label("InfoPrice", r.InfoPanel);
        Button("InfoBackButton", r.InfoPanel, sm.onBackBtnClick);
        // Its listener is empty, and the button starts hidden.
        r.saleButtonPawn = Button("SellItemButton", r.InfoPanel, () => { }, false);
        r.StoragePannel = Obj("StoragePanel", c, false);
        r.StoragebagbtnParent = Obj("StorageBagList", r.StoragePannel);
        r.StorageBoxbtnParent = Obj("StorageBoxList", r.StoragePannel);
        r.StorageBtnLayout = Row("StorageRow", true);
        r.storageBagFill = Obj("StorageBagFill", r.StoragePannel);
        r.storageBagFill.AddComponent<Image>();
        r.storageBoxFill = Obj("StorageBoxFill", r.StoragePannel);
        r.storageBoxFill.AddComponent<Image>();
        Button("StorageBackButton", r.StoragePannel, sm.OnStorageBackBtnclick);
        r.EmptyDiaLog = Obj("EmptyDialog", c, false);
        r.progressPanel = Obj("ProgressPanel", c, false);
        r.progressContent = Obj("ProgressContent", r.progressPanel);
        r.progressContent.AddComponent<GridLayoutGroup>().enabled = false;
        r.progressItemLayout = Row("ProgressRow", false);
        r.progressBarFill = Obj("ProgressBarFill", r.progressPanel);
        r.progressBarFill.AddComponent<Image>();
        // After the LevelManager handler runs, the OK button hides the progress panel and shows
        // the minimap parent and the cross hair again.
        Button("ProgressOkButton", r.progressPanel, () => { lm.ProgressPannelOkBtnClick(); r.progressPanel.SetActive(false); r.minimapParent.SetActive(true); r.crossHair.SetActive(true); });
        r.pickPannel = Obj("PickPanel", c, false);
        // The pick panel's child order matters: CarBag.PickUpItem shows child 0 (PickBagButton)
        // for a bag seat and children 1 and 2 (PickBoxButton, StorageButton) otherwise. Each
        // button hides the panel after its action.
        Button("PickBagButton", r.pickPannel, () => { lm.pickBag(); r.pickPannel.SetActive(false); });
        Button("PickBoxButton", r.pickPannel, () => { lm.pickBox(); r.pickPannel.SetActive(false); });
        Button("StorageButton", r.pickPannel, () => { lm.PutItemsInBox(); r.pickPannel.SetActive(false); });
        r.DropPannel = Obj("DropPanel", c, false);
        Button("DropBagButton", r.DropPannel, () => { lm.DropBag(); r.DropPannel.SetActive(false); });
        Button("DropBoxButton", r.DropPannel, () => { lm.DropBox(); r.DropPannel.SetActive(false); });
        r.GameSavingPanel = Obj("GameSavingPanel", c, false);
        r.GameSavedPanel = Obj("GameSavedPanel", c, false);
        r.gameOverPannel = Obj("GameOverPanel", c, false);
        Button("RestartButton", r.gameOverPannel, lm.ReStartbtnClick);
        Button("HomeButton", r.gameOverPannel, lm.HomebtnClick);
        r.openLock = Obj("OpenLock", c, false);
        r.ExitopenLock = Button("ExitOpenLock", c, lm.OnPointerUpForLOckOpen, false);
        r.HouseBuyBtn = Button("BuyHouseButton", c, lm.BuyBtnPannel, false);
        r.HouseInfo = Obj("HouseInfo", c);
        Label("HouseInfoText", r.HouseInfo);
        // This TextMeshPro object has no parent and starts hidden; Host.Show lists TextMeshPro
        // texts as well as Text.
        r.objectInfoText = Obj("ObjectInfoText", null, false);
        r.objectInfoText.AddComponent<TextMeshPro>();
        r.InfoObjectParent = Obj("InfoObjectParent");
        r.infoPanelCamera = Obj("InfoPanelCamera");
        // The info panel camera starts disabled.
        r.infoPanelCamera.AddComponent<Camera>().enabled = false;
    }

    /// <summary>A list row prefab: icon (a button), name, quantity and, for buttons rows, an action button.</summary>
    static GameObject Row(string name, bool withButtons)
    {
        // The row object goes through EngineHost.MakeAsset, and its children are added to the
        // object that call returns. Child order is Icon, Name, Quantity and, with buttons, Action.
        GameObject row = EngineHost.MakeAsset(Obj(name));
        // Listeners in a row are empty; without buttons the icon is a plain Image.
        if (withButtons) Button("Icon", row, () => { }); else Obj("Icon", row).AddComponent<Image>();
        Label("Name", row);
        Label("Quantity", row);
        if (withButtons) Button("Action", row, () => { });
        return row;
    }

    static void BuildCars(ReferanceManager r, GameObject level)
    {
        // Three bag textures, one per seat, since CarBag.changeTextures indexes this array by
        // bagNumber and Car sets that to 0, 1 and 2.
        r.bagTextures = new Texture[] { new Texture2D(1, 1), new Texture2D(1, 1), new Texture2D(1, 1) };
        r.carDoorOpenSound = Sound("CarDoorOpenSound", level);
        r.carDoorCloseSound = Sound("CarDoorCloseSound", level);
        // The car is created hidden but stocked; the truck is active and empty.
        carAssories car = Car("car", "Car", false, true), truck = Car("OffroadTruck", "Truck", true, false);
        // Car returns the carAssories on the Parts child, so its parent is the car object itself;
        // newCarok and carDrive both refer to it.
        r.newCarok = r.carDrive = car.transform.parent.gameObject;
        r.CarDoor = car.carDoors[0];
        (r.bag1, r.bag2, r.bag3, r.bag4, r.bag5, r.bag6) = (car.bag1, car.bag2, car.bag3, truck.bag1, truck.bag2, truck.bag3);
        r.offroadTruck = truck.transform.parent.gameObject;
        // Moves the truck 20 units along x.
        r.offroadTruck.transform.position = new Vector3(20, 0, 0);
        r.CarDikiTrunkForPaceItem = new[] { car.carTrunck, truck.carTrunck };

        r.ThirdPersonViewCam = Obj("ThirdPersonCamera", null, false);
        r.ThirdPersonViewCam.AddComponent<RCC_Camera>();
        r.DriveCarCam = Obj("DriveCarCamera", r.ThirdPersonViewCam);
        // The drive camera's listener starts disabled, which leaves the player camera's listener
        // as the enabled one.
        r.DriveCarCam.AddComponent<AudioListener>().enabled = false;

        r.carCutScene = Obj("CarCutScene", null, false);
        Obj("CutSceneCar", r.carCutScene).AddComponent<Animator>();
        r.CutSceneCarCam = Obj("CutSceneCamera", r.carCutScene);
        r.TheifInCar = Obj("ThiefInCar", r.carCutScene);
        r.CarNonDriveable = Obj("CarNonDriveable");
        Obj("CarNonDriveableCanvas", r.CarNonDriveable).AddComponent<Canvas>();
        r.NonDriveAbleCarSound = Sound("NonDriveableCarSound", r.CarNonDriveable);
        // The intro video object starts hidden and is handed to LevelManager. Its Skip button is a
        // child, so Skip can only be clicked once the video object is active.
        r.videoplayer = Obj("IntroVideo", null, false).AddComponent<VideoPlayer>();
        r.levelManager.VideoPlayer = r.videoplayer.gameObject;
        Button("SkipButton", r.levelManager.VideoPlayer, r.levelManager.onSkipBtnClick);
    }

    /// <summary>
    /// Builds one vehicle: a controller, a body and a minimap item on the root, then a Parts child
    /// that holds three seats, a car door, a driver, a get-in trigger and a trunk.
    /// </summary>
    static carAssories Car(string name, string prefix, bool active, bool stocked)
    {
        GameObject car = Obj(name, null, active);
        car.AddComponent<RCC_CarControllerV3>();
        car.AddComponent<Rigidbody>();
        car.AddComponent<bl_MiniMapItem>();
        carAssories parts = Obj(prefix + "Parts", car).AddComponent<carAssories>();
        GameObject[] seats = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            // Each seat starts hidden. Its children follow CarBag's layout: child 0 is the bag
            // with a MeshRenderer that changeTextures recolours, and child 1 is the box.
            GameObject seat = seats[i] = Obj(prefix + "Seat" + (i + 1), car, false);
            seat.AddComponent<AudioSource>();
            CarBag carBag = seat.AddComponent<CarBag>();
            carBag.bagNumber = i;
            // With stocked true, seat 0 is empty, seat 1 holds a visible bag (isBag) and seat 2
            // holds a visible box. With stocked false, every seat is empty and neither child is
            // shown.
            carBag.isPlaceEmpty = !stocked || i == 0;
            carBag.isBag = stocked && i == 1;
            Obj(prefix + "SeatBag" + (i + 1), seat, stocked && i == 1).AddComponent<MeshRenderer>();
            Obj(prefix + "SeatBox" + (i + 1), seat, stocked && i == 2);
        }
        parts.bag1 = seats[0];
        parts.bag2 = seats[1];
        parts.bag3 = seats[2];
        // The car door starts hidden and is marked as a car door both by its type and by its flag.
        GameObject door = Obj(prefix + "Door", car, false);
        door.AddComponent<BoxCollider>();
        Door carDoor = door.AddComponent<Door>();
        carDoor.doorTyp = DoorType.CarDoor;
        carDoor.isCarDoor = true;
        parts.carDoors = new[] { door };
        parts.player = Obj(prefix + "Driver", car, false);
        parts.getInCar = Obj(prefix + "GetIn", car, false);
        parts.getInCar.AddComponent<GetInTheCar>();
        parts.carTrunck = Obj(prefix + "TrunkPlace", car);
        // The trunk place's collider starts disabled; three TrunkPart children sit under it.
        parts.carTrunck.AddComponent<BoxCollider>().enabled = false;
        for (int i = 0; i < 3; i++) Obj(prefix + "TrunkPart" + (i + 1), parts.carTrunck);
        return parts;
    }

    /// <summary>
    /// Creates a stealable item with its key, weight, price and showable flag, plus an empty icon
    /// sprite.
    /// </summary>
    static StealableItem Item(string name, string itemName, GameObject parent, int key, int weight, int price, bool showable, Vector3 position)
    {
        GameObject go = Obj(name, parent);
        // The position is set after parenting, so it is a world position whatever the parent is.
        go.transform.position = position;
        go.AddComponent<Rigidbody>();
        go.AddComponent<BoxCollider>();
        StealableItem item = go.AddComponent<StealableItem>();
        item.key = key;
        item.itemWaight = weight;
        item.price = price;
        item.isShowable = showable;
        item.ItemName = itemName;
        item.itemIcon = new Sprite();
        return item;
    }

    static void BuildWorld(ReferanceManager r, LevelManager lm, StealManager sm, GameObject level)
    {
        r.HomeDoorSound = Sound("HomeDoorSound", level);
        r.OpenLockSound = Sound("OpenLockSound", level);
        r.DropItemSound = Sound("DropItemSound", level);
        r.DropItemSound1 = Sound("DropItemSound1", level);
        r.NumbersSound = Sound("NumbersSound", level);
        r.BeepSound = Sound("BeepSound", level);
        r.GarageGateSound = Sound("GarageGateSound", level);
        r.Alarm = Sound("Alarm", level);
        r.policeSound = Sound("PoliceSiren", level);

        GameObject house = Obj("House", level);
        house.transform.position = new Vector3(0, 0, 50);
        // The house is a trigger zone centred at z 50, near which all the items below are placed.
        house.AddComponent<PlayerZone>().zone = PlayerZone.Zone.House;
        house.AddComponent<BoxCollider>().isTrigger = true;
        GameObject frontDoor = Obj("FrontDoor", house);
        frontDoor.AddComponent<BoxCollider>();
        frontDoor.AddComponent<Door>();
        GameObject lockedDoor = Obj("LockedDoor", house);
        lockedDoor.AddComponent<BoxCollider>();
        // The locked door holds its lock (an Animator with body and knob children) and a disabled
        // lock camera.
        lockedDoor.AddComponent<Door>().InitialyLocked = true;
        GameObject doorLock = Obj("DoorLock", lockedDoor);
        doorLock.AddComponent<Animator>();
        Obj("LockBody", doorLock);
        Obj("LockKnob", doorLock);
        Obj("LockCamera", lockedDoor).AddComponent<Camera>().enabled = false;
        GameObject cabinet = Obj("KitchenCabinet", house);
        GameObject kitchenDoor = Obj("KitchenDoor", cabinet);
        // The cabinet has a left door and a drawer, both driven by kitchenDoor; the Cup and the
        // Spoon below are parented to them.
        kitchenDoor.AddComponent<kitchenDoor>().isLeft = true;
        GameObject drawer = Obj("KitchenDrawer", cabinet);
        drawer.AddComponent<kitchenDoor>().isDrwer = true;

        // Items may share a key: both watches use 1, Television and Vase use 0, and Painting and
        // Guitar use 37.
        r.stealableItem = new[]
        {
            Item("Watch1", "Watch", house, 1, 2, 500, false, new Vector3(1, 0, 50)),
            Item("Watch2", "Watch", house, 1, 2, 500, false, new Vector3(2, 0, 50)),
            Item("Necklace", "Necklace", house, 2, 4, 900, false, new Vector3(3, 0, 50)),
            Item("Laptop", "Laptop", house, 11, 5, 1500, true, new Vector3(4, 0, 50)),
            Item("Television", "Television", house, 0, 8, 2500, true, new Vector3(5, 0, 50)),
            Item("Cup", "Cup", kitchenDoor, 3, 1, 50, false, new Vector3(6, 0, 50)),
            Item("Spoon", "Spoon", drawer, 4, 1, 20, false, new Vector3(7, 0, 50)),
            Item("Painting", "Painting", house, 37, 6, 1200, true, new Vector3(8, 0, 50)),
            Item("Vase", "Vase", house, 0, 6, 800, true, new Vector3(9, 0, 50)),
            Item("Guitar", "Guitar", house, 37, 6, 700, true, new Vector3(10, 0, 50)),
        };
        foreach (StealableItem item in r.stealableItem)
        {
            // Only items not parented directly to the house get an extra SphereCollider, and it
            // starts disabled. For example, Cup under KitchenDoor gets one, while Watch1 under
            // House does not.
            if (item.transform.parent != house.transform) item.gameObject.AddComponent<SphereCollider>().enabled = false;
        }

        r.PlayerHouse = Obj("PlayerHouse", level);
        Obj("PlayerHouseDoor", r.PlayerHouse).AddComponent<Door>();
        r.HouseBuyBanner = Obj("HouseBuyBanner", level);

        GameObject pawnShop = Obj("PawnShop", level);
        pawnShop.AddComponent<BoxCollider>().isTrigger = true;
        pawnShop.AddComponent<GenrateFirebaseEvent>().EventName = 6;
        PawnShopCollisionEnter shop = pawnShop.AddComponent<PawnShopCollisionEnter>();
        // The pawn shop reuses the drop button and the minimap from BuildUi, and the
        // StealManager's object.
        shop.DropBtn = r.dropShownItemBtn;
        shop.Map = r.mniMap;
        shop.StealManagerObj = sm.gameObject;
        // The sell progress panel lives under the main canvas and starts hidden; sold items are
        // listed from a row without buttons.
        shop.SteelingProgressPanel = Obj("SellProgressPanel", r.mainCanvas, false);
        shop.stealingProgressBar = Obj("SellProgressBar", shop.SteelingProgressPanel).AddComponent<Image>();
        shop.gridViewParent = Obj("SoldList", shop.SteelingProgressPanel);
        shop.prefabItemSold = Row("SoldRow", false);
        r.showableItemParentPawn = Obj("PawnTable", pawnShop);

        GameObject garage = Obj("Garage", level);
        garage.transform.position = new Vector3(-40, 0, 0);
        garage.AddComponent<PlayerZone>().zone = PlayerZone.Zone.Garage;
        GameObject hack = Obj("GarageLock", garage);
        hack.AddComponent<SphereCollider>();
        // The garage lock is a collider with a HackingDevice. The hacked screen under it starts
        // hidden, and three sprites fill the hacked-device list.
        hack.AddComponent<HackingDevice>();
        r.HackedDevice = Obj("HackedDevice", hack);
        Obj("HackedScreen", r.HackedDevice, false).AddComponent<SpriteRenderer>();
        r.HackedDeviceTextire = new[] { new Sprite(), new Sprite(), new Sprite() };
        r.garageGate = Obj("GarageGate", garage);
        r.garageGate.AddComponent<Animator>();
        Obj("Cctv", garage).AddComponent<CctvCamera>();
        // The two supermarket zones get only a PlayerZone, at the default position.
        Obj("SupermarketRange", level).AddComponent<PlayerZone>().zone = PlayerZone.Zone.SupperMarkeetRange;
        Obj("Supermarket", level).AddComponent<PlayerZone>().zone = PlayerZone.Zone.Markeet;
        r.camLigt = Obj("ShopLight", level, false);

        GameObject wander = Obj("PoliceWanderPoints", level);
        // Three police wander points at x 0, 100 and 200, all at z -100.
        for (int i = 0; i < 3; i++) Obj("PoliceWander" + (i + 1), wander).transform.position = new Vector3(100 * i, 0, -100);
        // Both police cars share the same wander points and start at x -200 and x 300.
        r.PoliceCar = PoliceCar("PoliceCar", level, wander, new Vector3(-200, 0, 0));
        r.PoliceCar2 = PoliceCar("PoliceCar2", level, wander, new Vector3(300, 0, 0));
        r.policeCarDestination = Obj("PoliceDestination", level);
        // The police officer starts hidden, with a NavMeshAgent, its script and a minimap marker.
        r.policeMan = Obj("PoliceMan", level, false);
        r.policeMan.AddComponent<NavMeshAgent>();
        r.policeMan.AddComponent<PoliceMan>();
        r.policeMan.AddComponent<bl_MiniMapItem>();

        GameObject grany = Obj("Grany", house);
        grany.AddComponent<NavMeshAgent>();
        Obj("GranyBody", grany).AddComponent<Animator>();
        // Child 0 of Grany is GranyBody, created just above, so the capsule goes on the body.
        grany.transform.GetChild(0).gameObject.AddComponent<CapsuleCollider>();
        Grany resident = grany.AddComponent<Grany>();
        resident.wanderPoints = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            // Three points tagged WavePoint at local z 0, 10 and 20 under the house, each with a
            // trigger sphere.
            resident.wanderPoints[i] = Obj("GranyPoint" + (i + 1), house, true, "WavePoint");
            resident.wanderPoints[i].transform.localPosition = new Vector3(0, 0, 10 * i);
            resident.wanderPoints[i].AddComponent<SphereCollider>().isTrigger = true;
        }
        // Grany's target starts as the first point.
        resident.target = resident.wanderPoints[0];
    }

    static GameObject PoliceCar(string name, GameObject level, GameObject wander, Vector3 position)
    {
        GameObject car = Obj(name, level);
        car.transform.position = position;
        // Each police car's NavMeshAgent moves at speed 10, and its PoliceCar script gets the
        // shared wander parent.
        car.AddComponent<NavMeshAgent>().speed = 10;
        car.AddComponent<PoliceCar>().carWonderPointParent = wander;
        return car;
    }
}
