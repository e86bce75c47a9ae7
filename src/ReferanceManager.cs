/*
 * Gives the level's scripts one place to reach shared scene objects: PoliceCar gets FPSplayer,
 * policeSound and policeMan through Singleton<ReferanceManager>.Instance, and each StealableItem
 * finds its own place in stealableItem. No code here sets or checks a field, so one left empty in
 * the editor reads as null wherever it is used.
 */
using UnityEngine;
using UnityEngine.Video;

/// <summary>
/// The level scene's references, set in the editor and read by the other scripts.
/// </summary>
public class ReferanceManager : Singleton<ReferanceManager>
{
    /// <summary>
    /// PlayerZone and StealableItem reach LevelManager and StealManager through Singleton lookups,
    /// not through these fields.
    /// </summary>
    [Header("Managers")]
    public LevelManager levelManager;
    public StealManager stealManager;
    public GameObject saveAndLoad;

    [Header("Player")]
    public GameObject FPSplayer;
    public Camera FPSCam;
    public GameObject playerCamera;
    public GameObject WeaponCamera;
    public GameObject infoPanelCamera;
    public GameObject playerArms;
    public GameObject playerCharactorModel;
    public GameObject playerWeapon;
    public GameObject playerWeaponsParent;
    public GameObject showableItemHand;
    public GameObject parentOfShowableItem;
    public GameObject handsWithBox;
    public GameObject handsWithHackingDevice;

    [Header("UI")]
    public GameObject ui;
    public GameObject mainCanvas;
    public GameObject playerControles;
    public GameObject CarControles;
    public GameObject CarOutButton;
    public GameObject crossHair;
    public GameObject PickUpBtn;
    public GameObject dropShownItemBtn;
    public GameObject moneyText;
    public GameObject objectInfoText;
    public GameObject InstructionPannel;
    public GameObject minimapParent;
    public GameObject mniMap;
    public GameObject inventoryButton;
    public GameObject InventoryBtnFromUi;
    public GameObject inventoryPanel;
    public GameObject inventoryButtonParent;
    public GameObject inventoryButtonLayout;
    public GameObject InfoPanel;
    public GameObject InfoObjectParent;
    public GameObject saleButtonPawn;
    public GameObject StoragePannel;
    public GameObject StoragebagbtnParent;
    public GameObject StorageBoxbtnParent;
    public GameObject StorageBtnLayout;
    public GameObject storageBagFill;
    public GameObject storageBoxFill;
    public GameObject EmptyDiaLog;
    public GameObject progressPanel;
    public GameObject progressContent;
    public GameObject progressItemLayout;
    public GameObject progressBarFill;
    public GameObject pickPannel;
    public GameObject DropPannel;
    public GameObject GameSavingPanel;
    public GameObject GameSavedPanel;
    public GameObject gameOverPannel;
    public GameObject openLock;
    public GameObject ExitopenLock;
    public GameObject HouseBuyBanner;
    public GameObject HouseBuyBtn;
    public GameObject HouseInfo;
    public Sprite DropBtn;
    public Sprite saleBtn;

    [Header("Cut scene")]
    public VideoPlayer videoplayer;
    public GameObject carCutScene;
    public GameObject CutSceneCarCam;
    public GameObject TheifInCar;
    public GameObject CarNonDriveable;
    public AudioSource NonDriveAbleCarSound;

    [Header("Cars")]
    public GameObject carDrive;
    public GameObject newCarok;
    public GameObject offroadTruck;
    public GameObject CarDoor;
    public GameObject ThirdPersonViewCam;
    public GameObject DriveCarCam;
    public GameObject bag1;
    public GameObject bag2;
    public GameObject bag3;
    public GameObject bag4;
    public GameObject bag5;
    public GameObject bag6;
    public Texture[] bagTextures;
    public GameObject[] CarDikiTrunkForPaceItem;

    /// <summary>
    /// StealableItem.Awake builds a missing uniqueKey from its index here. An item named Lamp at
    /// place 3 gets "Lamp_3", and one absent from the array gets "Lamp_-1". Reordering, adding or
    /// removing entries changes those keys, and saves store items by them.
    /// </summary>
    [Header("World")]
    public StealableItem[] stealableItem;
    public GameObject PlayerHouse;
    public GameObject showableItemParentPawn;
    public GameObject garageGate;
    public GameObject HackingDevice;
    public GameObject HackedDevice;
    public Texture[] hackingDeviceTextures;
    public Sprite[] HackedDeviceTextire;
    public GameObject camLigt;
    public GameObject PoliceCar;
    public GameObject PoliceCar2;
    /// <summary>
    /// PoliceCar.FollowPlayer activates this object on every call, whether it sends the car to the
    /// crime or after the player.
    /// </summary>
    public GameObject policeMan;
    public GameObject policeCarDestination;

    [Header("Sounds")]
    public AudioSource HomeDoorSound;
    public AudioSource carDoorOpenSound;
    public AudioSource carDoorCloseSound;
    public AudioSource OpenLockSound;
    public AudioSource DropItemSound;
    public AudioSource DropItemSound1;
    public AudioSource NumbersSound;
    public AudioSource BeepSound;
    public AudioSource GarageGateSound;
    public AudioSource Alarm;
    /// <summary>
    /// Started by PoliceCar.FollowPlayer on every call.
    /// </summary>
    public AudioSource policeSound;
}
