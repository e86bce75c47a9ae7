/*
 * Runs one level of the game. On start it either plays an intro video and waits for it to end, or
 * restores a saved game, and then hands control to the first-person player. It switches the player
 * between walking and driving by swapping cameras, audio listeners, controls and minimap targets.
 * Police state is held in flags that Update reads, and coroutines dispatch the police cars and
 * count down store alarms. Instructions, the ad countdown and the alarm countdown all write to one
 * shared panel, so each caller hides, reclaims or overrides it before writing. Cash, house
 * purchase, car bag and box slots and weapon choice update shared flags here and on StealManager,
 * and SendEvent logs analytics events and also triggers in-game ads.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using UnityEngine.Monetization;
using UnityEngine.SceneManagement;
using UnityEngine.AI;
using System;
using UnityEngine.Video;
using Firebase.Analytics;

public class LevelManager : Singleton<LevelManager>
{
    #region delagates
    public delegate void SoundEvents(GameObject go);
    /// <summary>
    /// Raised by CallSoundPlayed with the shared empty object placed at the sound's position.
    /// </summary>
    public event SoundEvents SoundPlayed;
    public delegate void PauseEvents(bool value);
    /// <summary>
    /// Raised by CallTogglePause with the negation of the value it stores in isPaused.
    /// </summary>
    public event PauseEvents TogglePause;
    #endregion

    #region Basic Reference
    /// <summary>
    /// Assigned in the inspector and used directly by TogglePickUpRecticle and SelectWeapon, while
    /// other code goes through Singleton&lt;ReferanceManager&gt;.
    /// </summary>
    public ReferanceManager referanceManager;
    public bool PickUpBtnState;
    private Animator playerArmsAnimator;
    private FPSRigidBodyWalker playerRigidBodyWalker;
    private bool isObjectInfoTextVisibal;
    [HideInInspector]
    public bool isWeaponHold;
    /// <summary>
    /// Set by ShowGameOverPannel; after that ShowInstruction shows nothing.
    /// </summary>
    public bool IsGameOver { get; private set;  }
    [HideInInspector]
    public bool isPaused;
    /// <summary>
    /// Marker that CallSoundPlayed moves to each sound position. Every listener receives this same
    /// object, so its position holds only until the next call.
    /// </summary>
    public GameObject empty;
    #endregion
    #region bool variables
    public bool isplayerInHouse;
    /// <summary>
    /// Index last passed to SelectWeapon; choosing it again while a weapon is held puts the weapon
    /// away.
    /// </summary>
    private int weaponNumber;
    public bool isPoliceSoundPlaying;
    public bool isPlayerInCar;
    public bool isPoliceFollowing;
    public GameObject CurrentDoor;
    public bool isPlayerAlive = true;
    /// <summary>
    /// Minimap items found by ToggleMapIcons, searched again on each call while findMapItems is
    /// true.
    /// </summary>
    private bl_MiniMapItem[] items;
    /// <summary>
    /// Cash added since the last chase ended; AddCash raises it and OffPoliceSound resets it to
    /// zero.
    /// </summary>
    private int currentCash;
    /// <summary>
    /// Time.time after which Update ends a chase while the player drives; each car entry sets it to
    /// 30 seconds ahead.
    /// </summary>
    private float policeSoundOfTime = 500f;
    private bool findMapItems = true;
    public bool isNPCFollowing;
    public bool isPlayerHaveCrowbar;
    public bool isplayerOppningLock;
    public int totalMoney;
    public bool isPlayerNearThedeadBody;
    /// <summary>
    /// Earliest valid release time and car position, both recorded when the car button is pressed
    /// and checked in PressedCarButtonUp.
    /// </summary>
    private float timeToPressCarButton;
    private Vector3 carPos;
    /// <summary>
    /// True from ShowInstruction until hideInstructionPanel; startTimer keeps the panel visible
    /// while it is set.
    /// </summary>
    private bool isInstructionShowing;
    public bool IshouseBaught;
    private int infobtnClick;
    /// <summary>
    /// Last id shown by ShowInstruction, shown again by showCurrentInstruction after an ad
    /// countdown.
    /// </summary>
    private int currentInstruction;
    public bool isPlayerInPawnShop;
    public RCC_CarControllerV3 CurrentDrivenCar;
    public bool showDropImidiateIcon = true;
    public bool isalarmRunning;
    /// <summary>
    /// Set by startTimer in an alarm's last 30 seconds while the player is near the supermarket;
    /// PlayLightAnimation needs it before it turns the light on.
    /// </summary>
    private bool canPlayLightanimation;
    public bool isPlayerInMarkeet;
    public bool isPlayerOpeningGarageLock;
    public bool isPlayerInRangeOfSupperMarkeet;
    public bool isPlayerInRangeOfGarage;
    #endregion
    /// <summary>
    /// Handle of the running startTimer, kept so that a new alarm call with a different time can
    /// stop it.
    /// </summary>
    public IEnumerator coroutine;
    /// <summary>
    /// TotalTime of the running alarm; a repeat call with the same value is ignored.
    /// </summary>
    public float lastSendTimeForAlarmTimmer;
    public float policeCarRechTime = 121f;
    #region bool for analytics
    /// <summary>
    /// startTimer reads these together with the range flags to decide whether to show the countdown
    /// text; both are cleared when the timer ends.
    /// </summary>
    public bool isPlayerSuspectForSuperMarkeet;
    public bool isPlayerSuspectForGarage;
    #endregion
    #region AdManager
    public AdManager_InGame inGamePlace;
    public AdManager_GameOver gameOverPlace;
    public GameObject VideoPlayer;
    #endregion

    public void onSkipBtnClick()
    {
        // Skipping hides the video and calls endVideo directly, so the same hand-off runs as when
        // the clip ends.
        Singleton<ReferanceManager>.instance.videoplayer.gameObject.SetActive(false);
        endVideo(Singleton<ReferanceManager>.instance.videoplayer);

    }
    void OnDisable()
    {
        // Removes the handler added in OnEnable. Both lookups must reach the same VideoPlayer for
        // the removal to take effect.
        Singleton<ReferanceManager>.instance.videoplayer.loopPointReached -= endVideo;
    }
    void endVideo(VideoPlayer source)
    {
        // Runs when the intro video ends or is skipped: the car cutscene starts, the pause lifts,
        // and the first-person view comes on 9.3 seconds later through MakeFpsVisibal.
        Singleton<ReferanceManager>.instance.carCutScene.SetActive(true);
        CallTogglePause(false);
        Invoke("MakeFpsVisibal",9.3f);
         VideoPlayer.SetActive(false);
    }
    void OnEnable()
    {
        // The VideoPlayer field must be assigned and must carry a VideoPlayer component, because
        // its end event drives endVideo.
        VideoPlayer.GetComponent<VideoPlayer>().loopPointReached += endVideo;
    }
        #region can Be Deleted 

        public void CallSoundPlayed(Vector3 pos)
    {
        if (SoundPlayed != null)
        {
            // Every listener gets the same marker object, moved here just before the event fires.
            empty.transform.position = pos;
            SoundPlayed(empty);
        }

    }
    public void CallTogglePause(bool value)
    {
        // isPaused changes only when at least one handler is attached; with none, the call does
        // nothing.
        if (TogglePause != null)
        {
            isPaused = value;
            // Handlers receive the inverse of value, so CallTogglePause(true) passes false to
            // them.
            TogglePause(!value);
        }
    }
    #endregion

    // Start is called before the first frame update
    void Start()
    {
        // Uses the inspector-assigned referanceManager, so that field must be set before Start
        // runs.
        TogglePickUpRecticle(false);
        playerArmsAnimator = Singleton<ReferanceManager>.instance.playerArms.GetComponent<Animator>();
        playerRigidBodyWalker = Singleton<ReferanceManager>.instance.FPSplayer.GetComponent<FPSRigidBodyWalker>();
        Invoke("RemoveMapLayerFromCamera", 1f);
        // An isloadGame value of 1 marks a resumed save: the video is skipped and the saved state
        // is restored at once. Otherwise the game stays paused while the video plays, and endVideo
        // takes over when it ends.
        if (PlayerPrefs.GetInt("isloadGame") == 1){
            Singleton<ReferanceManager>.instance.videoplayer.gameObject.SetActive(false);
            LoadPreviousGame();
        }

        else{
            CallTogglePause(true);
            Singleton<ReferanceManager>.instance.videoplayer.gameObject.SetActive(true);
            Singleton<ReferanceManager>.instance.videoplayer.Play();
        }

        // Both ad managers must exist in the scene. Their first ads load now, and AdTimer starts
        // its cycle.
        inGamePlace = FindObjectOfType<AdManager_InGame>();
        gameOverPlace = FindObjectOfType<AdManager_GameOver>();
        inGamePlace.LoadAd();
        gameOverPlace.LoadAd();
        StartCoroutine(AdTimer());
    }

    #region  non destroyable code
    private void LoadPreviousGame()
    {
        // The cutscene's first child is frozen by turning off its Animator and is moved under
        // carDrive's parent, so it stays in the world while the rest of the cutscene stays off.
        Singleton<ReferanceManager>.instance.carCutScene.transform.GetChild(0).GetComponent<Animator>().enabled = false;
        Singleton<ReferanceManager>.instance.carCutScene.transform.GetChild(0).parent = Singleton<ReferanceManager>.instance.carDrive.transform.parent;
        Singleton<ReferanceManager>.instance.CarNonDriveable.GetComponentInChildren<Canvas>().gameObject.SetActive(false);
        Singleton<ReferanceManager>.instance.TheifInCar.SetActive(false);
        Singleton<ReferanceManager>.instance.CutSceneCarCam.SetActive(false);
        Singleton<ReferanceManager>.instance.NonDriveAbleCarSound.gameObject.SetActive(false);
        // Saved data is loaded before MakeFpsVisibal runs, so whatever it restores is in place
        // when that method checks IshouseBaught and the bags.
        Singleton<StealManager>.instance.LoadData();
        MakeFpsVisibal();
    }
    #endregion
    #region adTImeManager
    private IEnumerator AdTimer()
    {
        // Loops until No_Ads is 1, checked at the top of each cycle and again after the 130-second
        // wait. WaitForSeconds uses scaled time, so a timeScale of 0 stops the cycle.
        while (PlayerPrefs.GetInt("No_Ads") != 1)
        {
            yield return new WaitForSeconds(130);
             // No countdown starts while the device reports no network.
             if (PlayerPrefs.GetInt("No_Ads") != 1 && Application.internetReachability != NetworkReachability.NotReachable)
            {
                yield return new WaitForSeconds(15);
                // Waits in one-second steps until neither the police nor an NPC is following.
                while (isPoliceFollowing || isNPCFollowing)
                {
                    yield return new WaitForSeconds(1);
                }
                // An instruction that was on screen comes back 7 seconds from now, about 2 seconds
                // after the 5-second countdown ends.
                if (Singleton<ReferanceManager>.instance.InstructionPannel.activeSelf)
                {
                    Invoke("showCurrentInstruction", 7);
                }
                hideInstructionPanel();
                // Cancels the pending auto-hide so it cannot hide the countdown partway through.
                CancelInvoke("hideInstructionPanel");
                Singleton<ReferanceManager>.instance.InstructionPannel.transform.GetChild(0).GetComponent<Text>().text = "advertisement in 5";
                Singleton<ReferanceManager>.instance.InstructionPannel.SetActive(true);
                // Counts 5, 4, 3, 2, 1 one second apart, and event 18 then shows the ad. With
                // nothing following, ads are at least 130 + 15 + 5 = 150 seconds apart.
                for (int i = 5; i > 0; i--)
                {
                    Singleton<ReferanceManager>.instance.InstructionPannel.transform.GetChild(0).GetComponent<Text>().text = "advertisement in " + i;
                    yield return new WaitForSeconds(1);
                }
                hideInstructionPanel();
                SendEvent(18);
            }
        }
    }

    private void showCurrentInstruction()
    {
        ShowInstruction(currentInstruction);
    }

    #endregion

    private void ToggleMapIcons(bool value = false)
    {
        // FindObjectsOfType runs on each call while findMapItems is set, so icons created since
        // the last call are included.
        if (findMapItems)
        {
            items = UnityEngine.Object.FindObjectsOfType<bl_MiniMapItem>();
        }
        // Each icon's alpha becomes 1 when value is true and 0 otherwise, and its colour is kept;
        // items whose cacheItem is null are skipped.
        foreach (bl_MiniMapItem item in items)
        {
            float t;
            if (value)
                t = 1;
            else
                t = 0;
            if (item.cacheItem != null)
            {
                Color color = item.cacheItem.GetComponent<Image>().color;
                item.cacheItem.GetComponent<Image>().color = new Color(color.r, color.g, color.b, t);
            }

        }

    }
    private void UpdateMoney()
    {
        // Only the highest tier reached is logged, and it is logged again on every call while the
        // total stays at or above it. For example, 25,000 logs event_16 and 9,999 logs nothing.
        // The money text is updated in every case.
        if (totalMoney >= 30000)
        {
            SendEvent(17);
        }
        else if(totalMoney >= 20000)
        {
            SendEvent(16);
        }
        else if (totalMoney >= 10000)
        {
            SendEvent(15);
        }
        Singleton<ReferanceManager>.instance.moneyText.GetComponent<Text>().text = totalMoney.ToString();
    }

    private void RemoveMapLayerFromCamera()
    {
        // Icons are hidden only in a new game, where the intro plays. On the load path
        // MakeFpsVisibal has already run from Start, before this one-second invoke.
        if (PlayerPrefs.GetInt("isloadGame") != 1)
        {
            ToggleMapIcons();
        }
        // Clears bit 22 of the culling mask, so the player camera stops drawing objects on layer
        // 22.
        Singleton<ReferanceManager>.instance.playerCamera.GetComponent<Camera>().cullingMask = Singleton<ReferanceManager>.instance.playerCamera.GetComponent<Camera>().cullingMask & ~(1 << 22);
    }

    void MakeFpsVisibal()
    {
        // Switches from the cutscene to first-person play; reached from endVideo after the video,
        // or directly from LoadPreviousGame.
        UpdateMoney();
        Singleton<ReferanceManager>.instance.playerCharactorModel.SetActive(true);
        Singleton<ReferanceManager>.instance.ui.SetActive(true);
        // Far clip 150 and skybox are the walking settings that PlayerGetOutFromCar also restores.
        Singleton<ReferanceManager>.instance.playerCamera.GetComponent<Camera>().farClipPlane = 150f;
        Singleton<ReferanceManager>.instance.playerCamera.GetComponent<Camera>().clearFlags = CameraClearFlags.Skybox;
        Singleton<ReferanceManager>.instance.WeaponCamera.GetComponent<Camera>().enabled = true;
        Singleton<ReferanceManager>.instance.crossHair.GetComponent<Image>().enabled = true;
        Singleton<ReferanceManager>.instance.CarDoor.GetComponent<Door>().PickUpItem();
        Singleton<ReferanceManager>.instance.mniMap.GetComponent<CanvasGroup>().alpha = 1;
        // newCarok takes carDrive's pose and replaces the non-drivable car, whose sound is stopped
        // before its object is turned off.
        Singleton<ReferanceManager>.instance.newCarok.transform.position = Singleton<ReferanceManager>.instance.carDrive.transform.position;
        Singleton<ReferanceManager>.instance.newCarok.transform.rotation = Singleton<ReferanceManager>.instance.carDrive.transform.rotation;
        Singleton<ReferanceManager>.instance.CarNonDriveable.SetActive(false);
        Singleton<ReferanceManager>.instance.NonDriveAbleCarSound.Stop();
        Singleton<ReferanceManager>.instance.NonDriveAbleCarSound.gameObject.SetActive(false);
        Singleton<ReferanceManager>.instance.newCarok.SetActive(true);
        // Players with isShownProgress set to 1 get instruction 6, others instruction 1.
        if (PlayerPrefs.GetInt("isShownProgress") == 1)
        {
            ShowInstruction(6);
        }
        else
        {
            ShowInstruction(1);
        }
        ToggleMapIcons(true);

        // Repeats the door tagging from BuyBtnPannel, so a bought house stays usable after
        // loading.
        if (IshouseBaught)
        {
            Singleton<ReferanceManager>.instance.HouseBuyBanner.SetActive(false);
            Door[] doors = Singleton<ReferanceManager>.instance.PlayerHouse.transform.GetComponentsInChildren<Door>();
            for (int i = 0; i < doors.Length; i++)
            {
                doors[i].transform.tag = "Usable";
            }
        }
        Singleton<StealManager>.instance.CheckBagFilling();

    }

    // Update is called once per frame
    void Update()
    {
        #region PolicePatrolSound
        // A chase ends after the player has been in a car for 30 seconds; walking does not end it
        // here. For example, getting in at Time.time 100 ends the chase at 130 if the player is
        // still driving and still followed.
        if (isPoliceFollowing)
        {
            if (isPlayerInCar)
            {
                if(policeSoundOfTime <= Time.time)
                {
                    OffPoliceSound();
                }
            }
        }
        #endregion
    }
    void LateUpdate()
    {
        #region AnimatorSpeedChange

        // Speed goes to the arms animator only while the arms are active.
        if (playerArmsAnimator.gameObject.activeSelf)
            playerArmsAnimator.SetFloat("playerSpeed",playerRigidBodyWalker.speed);

        #endregion

        #region ShowObjectInfoText
        if (isObjectInfoTextVisibal)
        {
            // Turns the label toward the player every frame while it is shown.
            Singleton<ReferanceManager>.instance.objectInfoText.transform.LookAt(Singleton<ReferanceManager>.instance.FPSplayer.transform);
        }
        #endregion
    }

    #region 
    public void TogglePickUpRecticle(bool value)
    {
        PickUpBtnState = value;
        referanceManager.PickUpBtn.SetActive(value);
    }
    #endregion
    #region UnUsedFucntions
    public void Massage()
    {
        print("dropFirst");
    }
    #endregion

    public void SelectWeapon(int i)
    {
        // A carried car box blocks any weapon change, and instruction 28 is shown instead.
        if (Singleton<StealManager>.instance.isPlayerHoldCarBox)
        {
            ShowInstruction(28);
            return;
        }
        // Cleared first, and set again only on the paths that select a non-zero index.
        isPlayerHaveCrowbar = false;
        if (isWeaponHold)
        {
            // The held weapon is switched to index 0 before the new choice is applied.
            Singleton<ReferanceManager>.instance.playerWeapon.GetComponent<PlayerWeapons>().selectWeaponLocal(0);
            // A different index switches to that weapon. The same index puts the weapon away and
            // brings the hands back after 0.5 seconds.
            if (weaponNumber != i)
            {
                if (i == 0)
                {
                    Invoke("selectFlashLight",0.5f);
                }
                else
                {
                    isPlayerHaveCrowbar = true;
                    Singleton<ReferanceManager>.instance.playerWeapon.GetComponent<PlayerWeapons>().selectWeaponLocal(i);
                }
            }
            else
            {
                isWeaponHold = false;
                Invoke("ShowHands",0.5f);
            }
        }
        else
        {
            // An item shown in the item place is dropped before the weapon comes out.
            if (!referanceManager.stealManager.isShownItemPlaceEmpty)
            {
                Singleton<ReferanceManager>.instance.stealManager.DropItemWithCrowbarbtn();
            }
            Singleton<ReferanceManager>.instance.playerWeapon.GetComponent<PlayerWeapons>().selectWeaponLocal(i);
            isPlayerHaveCrowbar = true;
            // Index 0 leaves isPlayerHaveCrowbar false and turns on the flashlight object after
            // 0.5 seconds.
            if (i == 0)
            {
                Invoke("selectFlashLight", 0.5f);
                isPlayerHaveCrowbar = false;
            }
                
            Singleton<ReferanceManager>.Instance.playerArms.SetActive(false);
            isWeaponHold = true;
        }
        weaponNumber = i;
        // checkHandsPosition runs a second later and makes arm visibility match isWeaponHold after
        // the delayed invokes above.
        Invoke("checkHandsPosition", 1);
    }

    private void ShowHands()
    {
        Singleton<ReferanceManager>.Instance.playerArms.SetActive(true); 
    }

    private void checkHandsPosition()
    {
        if (isWeaponHold)
        {
            Singleton<ReferanceManager>.Instance.playerArms.SetActive(false);
        }
        else
        {
            Singleton<ReferanceManager>.Instance.playerArms.SetActive(true);
            // Rotation is reset to zero when the hands come back.
            Singleton<ReferanceManager>.Instance.playerArms.transform.localRotation = Quaternion.Euler(0,0,0);     
        }

            
    }

    private void selectFlashLight()
    {
        // Child 1 of playerWeaponsParent is the object turned on.
        Singleton<ReferanceManager>.instance.playerWeaponsParent.transform.GetChild(1).gameObject.SetActive(true);
    }

    public void ToggleTextOnObject(GameObject Object, bool value)
    {
        if (value)
        {
            // Only objects with a BoxCollider get a label, and the object must also carry a
            // StealableItem to supply the name.
            if (Object.GetComponent<BoxCollider>())
            {
                // The label moves to the point on the collider's bounds nearest the label's
                // current position.
                Vector3 pos = Object.GetComponent<BoxCollider>().bounds.ClosestPoint(Singleton<ReferanceManager>.Instance.objectInfoText.transform.position);
                Singleton<ReferanceManager>.Instance.objectInfoText.transform.position = pos;
                Singleton<ReferanceManager>.Instance.objectInfoText.GetComponent<TextMeshPro>().text = Object.GetComponent<StealableItem>().ItemName;
                Singleton<ReferanceManager>.Instance.objectInfoText.SetActive(true);
            }
        }
        else
        {
            // The null checks let hiding run even when the ReferanceManager instance or its label
            // no longer exists.
            if (Singleton<ReferanceManager>.Instance != null)
            {            
                if (Singleton<ReferanceManager>.Instance.objectInfoText != null)
                {
                    Singleton<ReferanceManager>.Instance.objectInfoText.SetActive(false);
                }
            }
        }
        isObjectInfoTextVisibal = value;
    }
    #region InGameUIButtonsMethods
    public void ShowGameOverPannel()
    {
        // The panel is hidden before IsGameOver is set. After that ShowInstruction returns early,
        // so no instruction appears over the game-over screen.
        hideInstructionPanel();
        IsGameOver = true;
        isPlayerAlive = false;
        CallTogglePause(true);
        Singleton<ReferanceManager>.instance.playerControles.SetActive(false);
        Singleton<ReferanceManager>.instance.minimapParent.SetActive(false);
        Singleton<ReferanceManager>.instance.crossHair.GetComponent<Image>().enabled = false;
        Singleton<ReferanceManager>.instance.gameOverPannel.SetActive(true);

    }
    public void onInfoBtnClick()
    {
        
        // The first match wins. In a car the player gets instruction 1; with an item in the item
        // place, 8; holding a bag, StealManager reports the filling; otherwise 19.
        if (isPlayerInCar)
        {
            ShowInstruction(1);
        }
        else if (!Singleton<StealManager>.instance.isShownItemPlaceEmpty)
        {
            ShowInstruction(8);
        }
        else if (Singleton<StealManager>.instance.isPlayerHaveBag)
        {
            Singleton<StealManager>.instance.CheckAllFilling(false);
        }
        else
        {
            ShowInstruction(19);
        }
    }
    public void ShowInstruction(int i)
    {
        // The panel is hidden before the game-over check, so a call after game over leaves it
        // hidden.
        hideInstructionPanel();
        if (IsGameOver)
            return;
        // Cancels any earlier timed hide so the new message gets its full 8 seconds.
        CancelInvoke("hideInstructionPanel");
        string text;
        switch (i)
        {
            case 1:
                text = "Rob houses and shops, marked as green on the map.";
                break;

            case 2:
                text = "Steal items and collect cash.";
                break;

            case 3:
                text = "You have killed the owner of house. Sooner or later, the police will find it. Don't stay too long in this house.";
                break;

            // Id 4 shows nothing and leaves currentInstruction unchanged.
            case 4:
                return;

            case 5:
                text = "Hold to unlock the door.";
                break;

            case 6:
                text = "Come On, Steal more items and cash to unlock new tools.";
                break;

            case 7:
                text = "Your bag is full. Drop it on empty seat in your car and pick another empty bag.";
                break;

            case 8:
                text = "Put it in your car trunk Or drop it anywhere if you don't want to steal it.";
                break;

            case 9:
                text = "Sell items in Pawn Shop marked as yellow $ on map.";
                break;

            case 10:
                text = "House owner has informed the police. Sooner or later the police will search this house, so don't stay here for long time";
                break;
            case 11:
                text = "Close the car trunk.";
                break;
            case 12:
                text = "Put item in the trunk or drop Before get in the car .";
                break;
            case 13:
                text = "pedestrian caught you red-handedly.";
                break;
            case 14:
                text = "You can put maximum 4 itms in car trunk at a time.";
                break;
            case 15:
                text = "Buy this house for $50,000.";
                break;
            case 16:
                text = "Police is wandering around. Be careful and quite.";
                break;
            case 17:
                text = "Break the glass to enter in shop.";
                break;
            case 18:
                text = "Put item in the trunk or drop before Pick or Drop up the Bag.";
                break;
            case 19:
                text = "Pick the bag from car to steal things.";
                break;
            case 20:
                text = "Drop your existing bag on empty seat in the car and pick empty one.";
                break;
            case 21:
                text = "You don't have something to drop.";
                break;
            case 22:
                text = "Sell items in your bag in the pawn shop.";
                break;
            case 23:
                text = "Sell items in your bag in the pawnshop first. Then pick an empty bag to steal more items.";
                break;
            case 24:
                text = "You can't drop items in the pawn shop.";
                break;
            case 25:
                text = "Bag is Empty.";
                break;
            case 26:
                text = "Pick the bag first to move items from the box.";
                break;
            case 27:
                text = "You need a hacking device to unlock the garage gate.";
                break;
            case 28:
                text = "Place Box in the car to select the weapon.";
                break;
            case 29:
                text = "Place Box in the car to pick Large items.";
                break;
            case 30:
                text = "Pick your storage box, bags and trunk items from your old car. And place everything in your new car.";
                break;
            // Unknown ids fall back to a generic message.
            default:
                text = "Let's do fun stuff!";
                break;
        }
        // Stored so the message can be shown again after an ad countdown.
        currentInstruction = i;
        isInstructionShowing = true;
        Singleton<ReferanceManager>.instance.InstructionPannel.transform.GetChild(0).GetComponent<Text>().text = text;
        Singleton<ReferanceManager>.instance.InstructionPannel.SetActive(true);
        Invoke("hideInstructionPanel",8);
    }
    private void hideInstructionPanel()
    {

       Singleton<ReferanceManager>.instance.InstructionPannel.SetActive(false);
        // Clearing this flag lets startTimer hide the panel again when the player is out of range.
        isInstructionShowing = false;

    }

    public void AddCash(int amount)
    {
        totalMoney += amount;
        UpdateMoney();
        currentCash += amount;
    }

    public void PauseBtnClick()
    {
        // A timeScale of 0 also stops every Invoke and WaitForSeconds timer in this class until
        // ResumeBtnClick.
        Time.timeScale = 0;
    }
    public void ResumeBtnClick()
    {
        Time.timeScale = 1;
    }
    public void ReStartbtnClick()
    {
        // timeScale persists across scene loads, so it is reset first. An isloadGame of 0 makes
        // the reloaded level play the intro instead of loading the save.
        Time.timeScale = 1;
        PlayerPrefs.SetInt("isloadGame", 0);
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
    }
    public void HomebtnClick()
    {
        Time.timeScale = 1;
        // Loads the scene at build index 0.
        SceneManager.LoadScene(0);
    }

    #endregion

    public void PlayerGetInTheCar(RCC_CarControllerV3 CurrentCar)
    {
        // Starts the 30-second window after which Update ends a chase while the player drives.
        policeSoundOfTime = Time.time + 30;
        isPlayerInCar = true;
        CurrentDrivenCar = CurrentCar;
        CurrentDrivenCar.canControl = true;
        Singleton<ReferanceManager>.instance.ThirdPersonViewCam.GetComponent<RCC_Camera>().SetPlayerCar(CurrentDrivenCar.gameObject);
        Singleton<ReferanceManager>.instance.playerControles.SetActive(false);

        // The car must have a carAssories child, which closes the doors and shows the seated
        // player model.
        carAssories carAssories = CurrentDrivenCar.transform.GetComponentInChildren<carAssories>();
        carAssories.MakeTheDoorClose();
        carAssories.player.SetActive(true);
        Singleton<ReferanceManager>.instance.CarControles.SetActive(true);
        Singleton<ReferanceManager>.instance.crossHair.GetComponent<Image>().enabled = false;
        Singleton<ReferanceManager>.instance.CarOutButton.SetActive(true);
        // The car's own minimap icon is made transparent while the minimap follows the car.
        CurrentDrivenCar.transform.GetComponentInChildren<bl_MiniMapItem>().cacheItem.GetComponent<Image>().color = new Color(1, 1, 1, 0);
        Singleton<ReferanceManager>.instance.ThirdPersonViewCam.SetActive(true);
        Singleton<ReferanceManager>.instance.minimapParent.transform.GetChild(0).GetComponent<bl_MiniMap>().SetTarget(CurrentDrivenCar.gameObject);
        Singleton<ReferanceManager>.instance.FPSplayer.SetActive(false);
        Singleton<ReferanceManager>.instance.WeaponCamera.GetComponent<Camera>().enabled = false;
        Singleton<ReferanceManager>.instance.infoPanelCamera.GetComponent<Camera>().enabled = false;
        // With the first-person player off, a far plane of 0.23 and a solid clear mean the FPS
        // camera draws almost nothing.
        Singleton<ReferanceManager>.instance.FPSCam.farClipPlane = 0.23f;
        Singleton<ReferanceManager>.instance.FPSCam.clearFlags = CameraClearFlags.SolidColor;
        // The listeners are swapped so that sound is heard from the drive camera.
        Singleton<ReferanceManager>.instance.FPSCam.GetComponent<AudioListener>().enabled = false;
        Singleton<ReferanceManager>.instance.DriveCarCam.GetComponent<AudioListener>().enabled = true;
        // Parenting carries the player with the car, so the player leaves the car wherever it
        // stopped.
        Singleton<ReferanceManager>.instance.FPSplayer.transform.SetParent(CurrentDrivenCar.transform);
        CurrentDrivenCar.KillOrStartEngine(true);
        if (isPoliceFollowing)
        {
            ShowInstruction(9);
        }
        // Instruction 30 appears when carAssories reports that nothing has been moved into this
        // car. It replaces instruction 9 when both apply, because each ShowInstruction hides the
        // previous one.
        if (!carAssories.isWeMoveSomeThing())
        {
            ShowInstruction(30);
        }

        // Only a car whose GameObject is named exactly OffroadTruck logs event 20.
        CheckToSendNewCarEvent(CurrentDrivenCar.name);
    }

   


    public void PlayerGetOutFromCar()
    {
        // Reverses PlayerGetInTheCar and needs CurrentDrivenCar to be set; the reference stays set
        // after exit.
        isPlayerInCar = false;
        CurrentDrivenCar.canControl = false;
        CurrentDrivenCar.KillOrStartEngine(false);
        carAssories CarAssories = CurrentDrivenCar.transform.GetComponentInChildren<carAssories>();
        Singleton<ReferanceManager>.instance.ThirdPersonViewCam.SetActive(false);
        Singleton<ReferanceManager>.instance.playerControles.SetActive(true);
        Singleton<ReferanceManager>.instance.CarControles.SetActive(false);
        Singleton<ReferanceManager>.instance.crossHair.GetComponent<Image>().enabled = true;
        Singleton<ReferanceManager>.instance.CarOutButton.SetActive(false);
        CarAssories.player.SetActive(false);
        CarAssories.OpenFirstDoor();
        // SetParent keeps the world position, so the player appears where the car stopped.
        Singleton<ReferanceManager>.instance.FPSplayer.transform.SetParent(CurrentDrivenCar.transform.parent);
        
        CurrentDrivenCar.transform.GetComponentInChildren<bl_MiniMapItem>().cacheItem.GetComponent<Image>().color = new Color(1, 1, 1, 1);
        Singleton<ReferanceManager>.instance.FPSplayer.SetActive(true);
        Singleton<ReferanceManager>.instance.WeaponCamera.GetComponent<Camera>().enabled = true;
        Singleton<ReferanceManager>.instance.FPSCam.farClipPlane = 150;
        Singleton<ReferanceManager>.instance.FPSCam.clearFlags = CameraClearFlags.Skybox;
        Singleton<ReferanceManager>.instance.FPSCam.GetComponent<AudioListener>().enabled = true;
        Singleton<ReferanceManager>.instance.DriveCarCam.GetComponent<AudioListener>().enabled = false;
        Singleton<ReferanceManager>.instance.minimapParent.transform.GetChild(0).GetComponent<bl_MiniMap>().SetTarget(Singleton<ReferanceManager>.instance.FPSplayer);
    }

    #region policeMenFollowingUserAndSound

    void OffPoliceSound()
    {
        // Ends a chase: the siren stops, the police icon is hidden, currentCash is reset, the
        // policeman is turned off and instruction 6 is shown.
        isPoliceFollowing = false;
        Singleton<ReferanceManager>.instance.policeSound.Stop();
        if (Singleton<ReferanceManager>.instance.policeMan.GetComponent<bl_MiniMapItem>().cacheItem != null)
        {
            Singleton<ReferanceManager>.instance.policeMan.GetComponent<bl_MiniMapItem>().cacheItem.GetComponent<Image>().color = new Color (1, 0, 0, 0);
        }
        currentCash = 0;
        Singleton<ReferanceManager>.instance.policeMan.SetActive(false);
        ShowInstruction(6);
    }

    public void OnPointerDownForLOckOpen()
    {
        // CurrentDoor must hold a Door. Pressing starts opening it and releasing ends that.
        CurrentDoor.GetComponent<Door>().StartOpenDoor();
    }

    public void OnPointerUpForLOckOpen()
    {
        CurrentDoor.GetComponent<Door>().EndOpenDoor();
    }

    public void CallTheCop(Vector3 pos,bool iscalbyPedestrains = false,bool isKilled = false)
    {
        // Police are sent after a random 100 to 200 seconds when the crime is not a kill, or when
        // a pedestrian reports a kill while the player is near the body. Any other kill call
        // starts a proximity watch instead. For example, isKilled true with iscalbyPedestrains
        // false goes to checkPlayerIsNear.
        if ((iscalbyPedestrains && isPlayerNearThedeadBody) || !isKilled)
        {
            // No new dispatch is queued while the policeman is active.
            if (!Singleton<ReferanceManager>.instance.policeMan.activeSelf)
            {
                StartCoroutine(startPolice(pos,UnityEngine.Random.Range(100f, 200f)));
            }
        }
        else
        {
            StartCoroutine(checkPlayerIsNear(pos));
        }
        
    }

    IEnumerator checkPlayerIsNear(Vector3 pos)
    {
        // Checks once a second while the player is within 15 units of pos, keeping the flag true.
        // The flag clears as soon as the player is farther away, including on the very first
        // check.
        while (Vector3.Distance(Singleton<ReferanceManager>.instance.FPSplayer.transform.position, pos) <= 15)
        {
            isPlayerNearThedeadBody = true;
            yield return new WaitForSeconds(1f);
              
        }

        isPlayerNearThedeadBody = false;

    }

    IEnumerator startPolice(Vector3 pos,float wait)
    {
        // wait is 100 to 200 seconds when called from CallTheCop and 0.1 seconds when called from
        // startTimer.
        yield return new WaitForSeconds(wait);
        isPoliceFollowing = true;
        // The policeman starts at policeCarDestination and looks toward pos, while both police
        // cars take pos as the crime position.
        Singleton<ReferanceManager>.instance.policeMan.transform.position = Singleton<ReferanceManager>.instance.policeCarDestination.transform.position;
        Singleton<ReferanceManager>.instance.policeMan.GetComponent<PoliceMan>().lookUpPos = pos;
        Singleton<ReferanceManager>.Instance.PoliceCar.GetComponent<PoliceCar>().CrimePos = pos;
        Singleton<ReferanceManager>.Instance.PoliceCar.GetComponent<PoliceCar>().FollowPlayer(false);
        Singleton<ReferanceManager>.Instance.PoliceCar2.GetComponent<PoliceCar>().CrimePos = pos;
        Singleton<ReferanceManager>.Instance.PoliceCar2.GetComponent<PoliceCar>().FollowPlayer(false);
    }
    #endregion

    #region StoreAlarmSound
    public void SendPoliceCallForMarkeet(Vector3 position, int TotalTime)
    {
        // A call with the running alarm's TotalTime is ignored. A different value stops the
        // running timer and starts a new countdown.
        if (isalarmRunning)
        {
            if(lastSendTimeForAlarmTimmer == TotalTime)
            {
                return;
            }
            StopCoroutine(coroutine);
        }
        lastSendTimeForAlarmTimmer = TotalTime;
        float policeWait;
        // policeWait is the nearer police car's distance divided by PoliceCar2's NavMeshAgent
        // speed. For example, a car 240 units away at speed 8 gives 30 seconds.
        float policeCarDistance = Vector3.Distance(position, Singleton<ReferanceManager>.Instance.PoliceCar.transform.position);
        float policeCar2Distance = Vector3.Distance(position, Singleton<ReferanceManager>.Instance.PoliceCar2.transform.position);
        if (policeCarDistance > policeCar2Distance)
        {
            policeWait = policeCar2Distance / Singleton<ReferanceManager>.Instance.PoliceCar2.GetComponent<NavMeshAgent>().speed;
        }
        else
        {
            policeWait = policeCarDistance / Singleton<ReferanceManager>.Instance.PoliceCar2.GetComponent<NavMeshAgent>().speed;
        }
        coroutine =startTimer(policeWait, position,TotalTime);
        StartCoroutine(coroutine);
    }
    private IEnumerator startTimer(float policeWait , Vector3 pos,int totalTime)
    {
        // t counts the ticks left before police are dispatched, so they are sent policeWait
        // seconds before the count ends. For example, totalTime 90 and policeWait 30 give t = 60,
        // and the police start when the display reads 30.
        float t = totalTime-policeWait;
        isalarmRunning = true;
        Singleton<ReferanceManager>.instance.Alarm.Play();
        Singleton<ReferanceManager>.instance.InstructionPannel.SetActive(true);
        int alarmtimer = 0;
        // Each pass lasts one second of scaled time, with i counting down from totalTime to 1.
        for (int i = totalTime; i > 0; i--)
        {
            // The countdown text shows only while the player is in range of a place where they are
            // suspected. Otherwise the panel is hidden unless an instruction is on screen.
            if ((isPlayerInRangeOfGarage && isPlayerSuspectForGarage) || (isPlayerInRangeOfSupperMarkeet && isPlayerSuspectForSuperMarkeet))
            {
                Singleton<ReferanceManager>.instance.InstructionPannel.transform.GetChild(0).GetComponent<Text>().text = "Police will arive in " + i + " sec.";
                if (!Singleton<ReferanceManager>.instance.InstructionPannel.activeSelf)
                {
                    Singleton<ReferanceManager>.instance.InstructionPannel.SetActive(true);
                }
            }
            else
            {
                Singleton<ReferanceManager>.instance.InstructionPannel.SetActive(false);
            }
            if (isInstructionShowing)
            {
                Singleton<ReferanceManager>.instance.InstructionPannel.SetActive(true);
            }
            // While more than 31 seconds remain, the alarm object switches on or off at ticks 0,
            // 15, 30 and so on.
            if (alarmtimer % 15 == 0 && i > 31)
            {
                Singleton<ReferanceManager>.instance.Alarm.gameObject.SetActive(!Singleton<ReferanceManager>.instance.Alarm.gameObject.activeSelf);
            }

            // In the last 30 seconds the alarm stays on and Play is called every tick, and near
            // the supermarket the light animation can start.
            if (i < 31)
            {
                if (isPlayerInRangeOfSupperMarkeet)
                {
                    canPlayLightanimation = true;
                    PlayLightAnimation(true);
                }
                Singleton<ReferanceManager>.instance.Alarm.gameObject.SetActive(true);
                Singleton<ReferanceManager>.instance.Alarm.Play();
            }

            if (t < 1)
            {
                StartCoroutine(startPolice(pos, 0.1f));
                // After a dispatch, t is set to 799, so a further dispatch could come only 799
                // ticks later.
                t = 799f;
            }
            t -= 1;
            alarmtimer++;
            yield return new WaitForSeconds(1f);
        }
        // When the count finishes, the panel, alarm and light are turned off and both suspect
        // flags are reset before the next alarm.
        Singleton<ReferanceManager>.instance.InstructionPannel.SetActive(false);
        Singleton<ReferanceManager>.instance.Alarm.Stop();
        isalarmRunning = false;
        PlayLightAnimation(false);
        isPlayerSuspectForSuperMarkeet = false;
        isPlayerSuspectForGarage = false;
    }


    public void PlayLightAnimation(bool value)
    {
        // Turning the light off always goes through; turning it on needs canPlayLightanimation and
        // the player inside the market.
        if ((canPlayLightanimation && isPlayerInMarkeet) || !value)
        {
            Singleton<ReferanceManager>.instance.camLigt.SetActive(value);
        }
    }
    #endregion

    public void ProgressPannelOkBtnClick()
    {
        // Restores the control set that matches whether the player is driving, then removes the
        // children of inventoryButtonParent.
        if (isPlayerInCar)
        {
            Singleton<ReferanceManager>.instance.CarControles.SetActive(true);
            Singleton<ReferanceManager>.instance.playerControles.SetActive(false);
        }
        else
        {
            Singleton<ReferanceManager>.instance.CarControles.SetActive(false);
            Singleton<ReferanceManager>.instance.playerControles.SetActive(true);
        }
        Singleton<StealManager>.instance.DeleteChilds(Singleton<ReferanceManager>.instance.inventoryButtonParent.transform);
    }

    #region houseBuyingFunctions
    public void ShowBuyHouseBtn(bool value)
    {
        Singleton<ReferanceManager>.instance.HouseBuyBtn.SetActive(value);
    }

    public void BuyBtnPannel()
    {
        // The house costs 50,000. With exactly 50,000 the purchase succeeds and leaves 0. Either
        // way, HouseInfo shows the result.
        if (totalMoney >= 50000)
        {
            Singleton<ReferanceManager>.instance.HouseInfo.GetComponentInChildren<Text>().text = "You Bought The House";
            Singleton<ReferanceManager>.instance.HouseBuyBanner.SetActive(false);
            IshouseBaught = true;
            totalMoney -= 50000;
            UpdateMoney();
            // The house doors are tagged Usable; MakeFpsVisibal repeats this when IshouseBaught is
            // true.
            Door[] doors = Singleton<ReferanceManager>.instance.PlayerHouse.transform.GetComponentsInChildren<Door>();
            for (int i = 0; i < doors.Length; i++)
            {
                doors[i].transform.tag = "Usable";
            }
            SendEvent(19);
            Singleton<ReferanceManager>.instance.HouseBuyBtn.SetActive(false);
        }
        else
        {
            Singleton<ReferanceManager>.instance.HouseInfo.GetComponentInChildren<Text>().text = "insufficient money";
        }
        Singleton<ReferanceManager>.instance.HouseInfo.SetActive(true);
    }
    #endregion

    public void PressedCarButtonDown()
    {
        // Needs CurrentDrivenCar. Records the earliest valid release time and the car's position.
        timeToPressCarButton = Time.time + 3f;
        carPos = CurrentDrivenCar.transform.position;
    }
    public void PressedCarButtonUp()
    {
        // The car is reset only after a hold of at least 3 seconds during which it moved less than
        // 5 units. For example, a press at 10 s and a release at 13.5 s after moving 2 units
        // resets it; a release at 12 s does nothing.
        if (timeToPressCarButton <= Time.time && Vector3.Distance(carPos,CurrentDrivenCar.transform.position) < 5)
        {
            ReSetPos();
        }
    }

    /// <summary>
    /// The car being driven moves to the police wander point nearest it, 1 unit above it. If no
    /// point lies within 1000 units, the car moves to its own position plus 1. The rigidbody is kinematic
    /// during the move so physics does not fight the teleport.
    /// </summary>
    private void ReSetPos()
    {
        GameObject closest = CurrentDrivenCar.gameObject;
        // Ties keep the first point found, because only a strictly shorter distance replaces the
        // current one.
        float closestDistance = 1000;
        // Only children of PoliceCar's carWonderPointParent are considered.
        for (int i = 0; i < Singleton<ReferanceManager>.instance.PoliceCar.GetComponent<PoliceCar>().carWonderPointParent.transform.childCount; i++)
        {
            float distance = Vector3.Distance(CurrentDrivenCar.transform.position,Singleton<ReferanceManager>.instance.PoliceCar.GetComponent<PoliceCar>().carWonderPointParent.transform.GetChild(i).position);
            if (closestDistance > distance)
            {
                closestDistance = distance;
                closest = Singleton<ReferanceManager>.instance.PoliceCar.GetComponent<PoliceCar>().carWonderPointParent.transform.GetChild(i).gameObject;
            }
        }
        CurrentDrivenCar.GetComponent<Rigidbody>().isKinematic = true;
        CurrentDrivenCar.transform.position = new Vector3(closest.transform.position.x, closest.transform.position.y+1, closest.transform.position.z);
        CurrentDrivenCar.GetComponent<Rigidbody>().isKinematic = false;
    }
    
    #region AdManager
    public void showAd()
    {
        print("gameOverAd");
        // The next game-over ad is requested right after the current one is shown.
        gameOverPlace.ShowAd();
        gameOverPlace.LoadAd();
    }

    public void CheckToSendNewCarEvent(string name)
    {
        if ( name == "OffroadTruck")
        {
            SendEvent(20);
        }     
    }
    public void SendEvent(int s)
    {
        // Event names are event_ followed by the number, for example event_17.
        FirebaseAnalytics.LogEvent("event_" + s);
        // Event 18 ends the ad countdown of AdTimer.
        if (s == 18)
        {
            ShowAdInGame();
        }
    }
    #endregion

    public void CurrentActionOnCar(GameObject obj, bool canPutItems)
    {
        // Stores the car slot that the pick and drop methods below act on; they rely on this
        // having been called first.
        currentActionObject = obj;
        if (canPutItems)
        {
            Singleton<ReferanceManager>.instance.pickPannel.SetActive(true);
        }
        else
        {
            Singleton<ReferanceManager>.instance.DropPannel.SetActive(true);
        }
    }
    public GameObject currentActionObject;
    public void DropBag()
    {
        SendEvent(25);
        // Child 0 of the slot is the bag shown in the car. The slot takes the player's current bag
        // number, and its textures are updated to match.
        currentActionObject.transform.GetChild(0).gameObject.SetActive(true);
        currentActionObject.GetComponent<CarBag>().bagNumber = Singleton<StealManager>.Instance.currentBag;
        currentActionObject.GetComponent<CarBag>().changeTextures();
        Singleton<StealManager>.Instance.isPlayerHaveBag = false;
        currentActionObject.GetComponent<AudioSource>().Play();
        currentActionObject.GetComponent<CarBag>().isBag = true;
        currentActionObject.GetComponent<CarBag>().isPlaceEmpty = false;
    }

    public void DropBox()
    {
        // Index 0 is selected and the box hands are hidden, then the normal arms return after 0.5
        // seconds.
        Singleton<ReferanceManager>.instance.playerWeapon.GetComponent<PlayerWeapons>().selectWeaponLocal(0);
        Singleton<ReferanceManager>.instance.handsWithBox.SetActive(false);
        Invoke("ShowHands",0.5f);
        // Child 1 of the slot is the box shown in the car.
        currentActionObject.transform.GetChild(1).gameObject.SetActive(true);
        Singleton<StealManager>.Instance.isPlayerHoldCarBox = false;
        currentActionObject.GetComponent<AudioSource>().Play();
        currentActionObject.GetComponent<CarBag>().isBag = false;
        currentActionObject.GetComponent<CarBag>().isPlaceEmpty = false;
        // A slot whose root is named OffroadTruck also logs event 21.
        if (currentActionObject.transform.root.name == "OffroadTruck")
        {
            SendEvent(21);
        }
        
    }
    public void pickBox()
    {
        Singleton<ReferanceManager>.instance.playerWeapon.GetComponent<PlayerWeapons>().selectWeaponLocal(0);
        Singleton<ReferanceManager>.Instance.playerArms.SetActive(false);
        Singleton<ReferanceManager>.instance.handsWithBox.SetActive(true);
        currentActionObject.transform.GetChild(1).gameObject.SetActive(false);
        // While this is true, SelectWeapon refuses to change weapon.
        Singleton<StealManager>.Instance.isPlayerHoldCarBox = true;
        currentActionObject.GetComponent<AudioSource>().Play();
        // isBag keeps its previous value; only the slot is marked empty.
        currentActionObject.GetComponent<CarBag>().isPlaceEmpty = true;
    }

    public void pickBag()
    {
        SendEvent(24);
        currentActionObject.transform.GetChild(0).gameObject.SetActive(false);
        // The player's current bag becomes the one stored in the slot.
        Singleton<StealManager>.Instance.currentBag = currentActionObject.GetComponent<CarBag>().bagNumber;
        Singleton<StealManager>.Instance.isPlayerHaveBag = true;
        currentActionObject.GetComponent<AudioSource>().Play();
        currentActionObject.GetComponent<CarBag>().isPlaceEmpty = true;
    }

    public void PutItemsInBox()
    {
        Singleton<StealManager>.instance.StorageBtnClick();
    }

    public void LoadAd()
    {
        print("LOAD LEVEL");
        inGamePlace.LoadAd();
    }
    public void ShowAdInGame()
    {
       
        inGamePlace.ShowAd();
        // The next in-game ad is requested 3 seconds later through LoadAd. Invoke uses scaled
        // time, so a timeScale of 0 holds that request back.
        Invoke("LoadAd",3);
        print("show in game");
    }
}
