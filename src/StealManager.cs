/*
 * Tracks stolen items in three bags, a carried car box and two car trunks, and drives the
 * inventory, storage, progress and pawn-shop screens from those collections. Each collection maps
 * an item key to an Item that holds a quantity, the list of GameObjects for that key, and an icon,
 * price and name. Pickups enter the current bag through StealItem; a showable pickup is held in
 * the hand instead, and from there it is placed in a trunk, dropped, or put on the pawn table.
 * OnMoveBtnClick moves one unit at a time between bag and box while both weights follow, and
 * saleFromPanal removes sold units, adds cash and records each unique key in the sold list.
 * SaveData writes these collections out, and LoadData rebuilds them by replaying the saved entries
 * through the same fill methods, so the hand state, weights and counts come out the same way as in
 * play.
 */
using LitJson;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Other scripts, and this class itself, reach the single instance through
/// Singleton&lt;StealManager&gt;.instance or .Instance.
/// </summary>
public class StealManager : Singleton<StealManager>
{
    /// <summary>
    /// Some members read scene objects through this field and others through
    /// Singleton&lt;ReferanceManager&gt;.instance, so both must be available before the first
    /// pickup.
    /// </summary>
    public ReferanceManager referanceManager;
    /// <summary>
    /// Capacity for each of the three bags, indexed by currentBag. It is the divisor in every fill
    /// ratio; a zero entry gives an infinite or NaN ratio, not an exception, because the division
    /// is done in float.
    /// </summary>
    public int[] maxBagWeight = new int[3];
    /// <summary>
    /// Box capacity. OnMoveBtnClick refuses a bag-to-box move once currentBoxWeight has reached
    /// this value, and storageFillUps turns the box gauge red only when the two are exactly equal.
    /// </summary>
    public int maxBoxWeight = 30;
    /// <summary>
    /// Running sum of item weights in each bag. StealItem adds to it only for non-showable pickups,
    /// OnMoveBtnClick moves weight between this and currentBoxWeight, and drops and sales subtract
    /// the weight read from the stack's first object.
    /// </summary>
    public int[] currentBagWeight = new int[3];
    [Header("price               Weight")]
    public Vector2[] itemSpecs      ;      

    /// <summary>
    /// Trunk capacities, set to 4 in Awake. They count items, not weight: currentCarTrunkWaight
    /// goes up by exactly one for each placed item, whatever that item weighs.
    /// </summary>
    private int[] carTunkMaxWaight = new int[2];
    /// <summary>
    /// Number of items in each trunk. It also sets the depth of the next placed item: the z offset
    /// is -7 + (count - 1) * 2.
    /// </summary>
    private int[] currentCarTrunkWaight = new int[2];
    /// <summary>
    /// Running weight of the car box, changed by OnMoveBtnClick, DiractFillCarBox and box sales.
    /// </summary>
    public int currentBoxWeight;

    /// <summary>
    /// Box contents by item key. Entries are only created with quantity 1 and grow one unit at a
    /// time, so quantity tracks the length of the items list.
    /// </summary>
    private Dictionary<int, Item> itemsCarBox;
    /// <summary>
    /// One dictionary per bag, indexed by currentBag. A showable pickup is stored here as a
    /// one-object entry under shownItemKey while it sits in the hand.
    /// </summary>
    private Dictionary<int, Item>[] itemsInBag = new Dictionary<int,Item>[3];
    /// <summary>
    /// Trunk contents by key for trunks 0 and 1. SaveData writes them as two separate arguments,
    /// and LoadData replays each one into its own trunk.
    /// </summary>
    private Dictionary<int, Item>[] itemsCarTrunk = new Dictionary<int,Item>[2];
    /// <summary>
    /// Handed to SaveData together with the sold list. LoadData hides the items listed under the
    /// saved cash entries.
    /// </summary>
    public List<GameObject> allStoleCash = new List<GameObject>();

    /// <summary>
    /// Unique keys of every item sold in the pawn shop. Its Count is written to PlayerPrefs after
    /// each sale, and LoadData adds the saved keys back so the count carries over between sessions.
    /// </summary>
    private List<string>allSold =new List<string>();

    /// <summary>
    /// Index 0 to 2 selecting the active bag in itemsInBag, currentBagWeight and maxBagWeight.
    /// LoadData changes it while replaying each bag and then sets it to the saved value.
    /// </summary>
    public int currentBag;
    /// <summary>
    /// Key of the showable item in the hand. DropAndPlaceItemInCar, DropItemWithCrowbarbtn and
    /// PlaceShowAbleItemInPawnShop all use it to find that item in the current bag.
    /// </summary>
    public int shownItemKey;

    /// <summary>
    /// False while a showable item is held. LateUpdate shows the drop button only while it is
    /// false, and ShowProgress runs only while it is true.
    /// </summary>
    public bool isShownItemPlaceEmpty = true;
    /// <summary>
    /// Set while an item preview is open; Update spins the preview parent for as long as it stays
    /// set.
    /// </summary>
    private bool canRotateinfoObjectParent;
    /// <summary>
    /// Key of the item last opened for sale. onBackBtnClick rebuilds the sale list unless this is
    /// 0, 11 or 37; the starting value 99999 and the reset value 999 are neither of those.
    /// </summary>
    private int currentSellId = 99999;
    /// <summary>
    /// Denominator of the progress bar in playAnimation. For example, a totalMoney of 13500 gives
    /// 13500 / 67500 = 0.2 of the bar.
    /// </summary>
    private int totalCashWeHave = 67500;
    

    /// <summary>
    /// The object on the pawn table. SaleBtnclick previews it and saleFromPanal sells it for keys
    /// 0, 11 and 37, instead of looking those keys up in a bag or the box.
    /// </summary>
    private GameObject showableItemInPawn;
    /// <summary>
    /// Lets OnMoveBtnClick send event 12 on a bag-to-box move. StorageBtnClick sets it again every
    /// time it shows the panel, and that includes the refresh that OnMoveBtnClick itself triggers
    /// after each move.
    /// </summary>
    private bool canSendStorageDrop;

    /// <summary>
    /// While set, the pawn-shop sale list also offers the car box contents. It is saved, and
    /// LoadData restores it together with the hands-with-box model.
    /// </summary>
    public bool isPlayerHoldCarBox;
    /// <summary>
    /// Gates the bag counts, the bag gauge and storage moves; with no bag, ItemsInBage and
    /// TotalItemsInCarBox return 0.
    /// </summary>
    public bool isPlayerHaveBag = true;
    /// <summary>
    /// Found in Start; LoadAd and ShowAd forward their calls to it.
    /// </summary>
    public AdManager_InGame inGamePlace;
    
    /// <summary>
    /// One entry of icon and name for each unit sold, appended by saleFromPanal.
    /// </summary>
    public List<CurrentSoldItems> itemList = new List<CurrentSoldItems>();

    /// <summary>
    /// Every collection is created here, before any Start runs, because StealItem, the fill methods
    /// and the UI builders index these dictionaries directly and would fail on a null entry. Both
    /// trunks start empty with room for four items.
    /// </summary>
    void Awake()
    {
        carTunkMaxWaight[0] = 4;
        carTunkMaxWaight[1] = 4;

        currentCarTrunkWaight[0] = 0;
        currentCarTrunkWaight[1] = 0;

        itemsInBag[0] = new Dictionary<int, Item>();
        itemsInBag[1] = new Dictionary<int, Item>();
        itemsInBag[2] = new Dictionary<int, Item>();
        itemsCarBox = new Dictionary<int, Item>();

        itemsCarTrunk[0] = new Dictionary<int, Item>();
        itemsCarTrunk[1] = new Dictionary<int, Item>();

    }
    /// <summary>
    /// FindObjectOfType returns null when the scene has no AdManager_InGame, and in that case
    /// LoadAd and ShowAd fail when they dereference the field.
    /// </summary>
    void Start()
    {
        inGamePlace = FindObjectOfType<AdManager_InGame>();
    }
    /// <summary>
    /// Counts distinct keys in the current bag, not units: three objects of the same key form one
    /// entry with quantity 3, so the result is 1. Returns 0 when the player has no bag.
    /// </summary>
    public int ItemsInBage()
    {
        if (isPlayerHaveBag)
        {
            return itemsInBag[currentBag].Count;
        }
        else
        {
            return 0;
        }
    }
    /// <summary>
    /// Distinct keys in the car box. The gate is isPlayerHaveBag, not isPlayerHoldCarBox, so
    /// without a bag this returns 0 even if the box holds items.
    /// </summary>
    public int TotalItemsInCarBox()
    {
        if (isPlayerHaveBag)
        {
            return itemsCarBox.Count;
        }
        else
        {
            return 0;
        }

    }
    /// <summary>
    /// While a preview is open the parent turns 3 degrees every frame, so the spin speed follows
    /// the frame rate.
    /// </summary>
    void Update()
    {
        if(canRotateinfoObjectParent)
        {
            Singleton<ReferanceManager>.instance.InfoObjectParent.transform.Rotate(Singleton<ReferanceManager>.instance.InfoObjectParent.transform.up, 3);
        }    
    }
    /// <summary>
    /// The drop button's visibility is set again every frame here, after all Update calls. Any
    /// SetActive on dropShownItemBtn made elsewhere during the frame is therefore replaced by this
    /// test.
    /// </summary>
    void LateUpdate()
    {
        
        if(!isShownItemPlaceEmpty && Singleton<LevelManager>.instance.showDropImidiateIcon)
        {
            Singleton<ReferanceManager>.instance.dropShownItemBtn.SetActive(true);
        }
        else
        {
            Singleton<ReferanceManager>.instance.dropShownItemBtn.SetActive(false);
        }
    }
    
    /// <summary>
    /// Puts a picked-up object into the current bag. A non-showable object is stacked by key, its
    /// weight is added and the object is hidden. A showable object goes into the player's hand as a
    /// one-object entry and is removed from whichever trunk list still holds it. Every path ends by
    /// refreshing the bag gauge.
    /// </summary>
    public void StealItem(int key,GameObject go,int weight,bool isShowable,Sprite itemIcon,int price,string ItemName)
    {
        // Objects with keys 9, 12, 13 and 15 are moved under this object's grandparent and given
        // unit scale before they are stored.
        if(key == 9 || key == 12 || key == 13 || key == 15)
        {
            go.transform.SetParent(this.transform.parent.parent);
            go.transform.localScale = new Vector3(1, 1, 1);
        }
        // A repeat key adds one unit and appends the object, so quantity keeps pace with the items
        // list; a new key starts a stack of one.
        if (!isShowable)
        {
            if (itemsInBag[currentBag].ContainsKey(key))
            {
                itemsInBag[currentBag][key].quantity++;
                itemsInBag[currentBag][key].items.Add(go);
            }
            else
            {
                itemsInBag[currentBag].Add(key, new Item(go, 1,itemIcon,price,ItemName));
            }
            // Weight is counted only on this path. Showable items never add bag weight, so the
            // drop and trunk paths for them subtract none.
            currentBagWeight[currentBag] += weight;
            go.SetActive(false);
        }
        else
        {
            // Collider off and kinematic on, so the held object does not collide or fall while it
            // is parented to the hand. The key must not already be in this bag, because
            // Dictionary.Add throws on a duplicate key.
            go.GetComponent<Rigidbody>().isKinematic = true;
            go.GetComponent<BoxCollider>().enabled = false;
            itemsInBag[currentBag].Add(key, new Item(go, 1, itemIcon, price, ItemName));
            go.transform.parent = referanceManager.parentOfShowableItem.transform;
            go.transform.localPosition = Vector3.zero;
            // Position, scale and rotation in the hand come from the object's own StealableItem
            // fields, so each item sets its own grip.
            go.transform.localPosition = go.GetComponent<StealableItem>().position;
            go.transform.localScale = go.GetComponent<StealableItem>().scale;
            go.transform.localRotation = Quaternion.Euler(go.GetComponent<StealableItem>().rotation);
            referanceManager.showableItemHand.SetActive(true);
            Singleton<ReferanceManager>.Instance.playerArms.SetActive(false);
            // Arms are hidden, the weapon is switched to slot 0 and the weapon-hold flag is
            // cleared, because the showable item takes the hands.
            referanceManager.playerWeapon.GetComponent<PlayerWeapons>().selectWeaponLocal(0);
            Singleton<ReferanceManager>.Instance.levelManager.isWeaponHold = false;
            shownItemKey = key;
            isShownItemPlaceEmpty = false;
            Singleton<ReferanceManager>.instance.dropShownItemBtn.SetActive(true);
            go.layer = LayerMask.NameToLayer("Gun");
            // Both trunk colliders are enabled while an item is held so it can be placed in either
            // trunk. Placing it, dropping it or setting it on the pawn table turns them off again.
            Singleton<ReferanceManager>.instance.CarDikiTrunkForPaceItem[0].GetComponent<BoxCollider>().enabled = true;
            Singleton<ReferanceManager>.instance.CarDikiTrunkForPaceItem[1].GetComponent<BoxCollider>().enabled = true;
            Singleton<LevelManager>.instance.ShowInstruction(8);
            // If the same object was taken back out of trunk 0, it is found by uniqueKey and
            // released there. For example, trunk 0 holding two objects under key 5 keeps one at
            // quantity 1, and the trunk count drops from 2 to 1. matchIndex is only read after a
            // match.
            if(itemsCarTrunk[0].ContainsKey(shownItemKey))
            {
                bool isMatch = false;
                int matchIndex = 999;
                for(int i = 0;i<itemsCarTrunk[0][shownItemKey].items.Count;i++)
                {
                    if(go.GetComponent<StealableItem>().uniqueKey == itemsCarTrunk[0][shownItemKey].items[i].GetComponent<StealableItem>().uniqueKey)
                    {
                        isMatch = true;
                        matchIndex = i;
                        break;
                    }
                }
                if(isMatch)
                {
                    if (itemsCarTrunk[0][shownItemKey].quantity > 1)
                    {
                        itemsCarTrunk[0][shownItemKey].quantity = itemsCarTrunk[0][shownItemKey].quantity - 1;
                        itemsCarTrunk[0][shownItemKey].items.RemoveAt(matchIndex);

                    }
                    else
                    {
                          // The last unit of a key removes the whole trunk entry instead of
                          // leaving quantity 0.
                          itemsCarTrunk[0].Remove(shownItemKey);
                    }
                    currentCarTrunkWaight[0] = currentCarTrunkWaight[0] - 1;
                }
            }
           
            // Trunk 1 is searched the same way, so an object is released from whichever trunk it
            // was in.
            if (itemsCarTrunk[1].ContainsKey(shownItemKey))
            {
                bool isMatch = false;
                int matchIndex = 999;
                for (int i = 0; i < itemsCarTrunk[1][shownItemKey].items.Count; i++)
                {
                    if (go.GetComponent<StealableItem>().uniqueKey == itemsCarTrunk[1][shownItemKey].items[i].GetComponent<StealableItem>().uniqueKey)
                    {
                        isMatch = true;
                        matchIndex = i;
                        break;
                    }
                }
                if (isMatch)
                {
                    if (itemsCarTrunk[1][shownItemKey].quantity > 1)
                    {
                        itemsCarTrunk[1][shownItemKey].quantity = itemsCarTrunk[1][shownItemKey].quantity - 1;
                        itemsCarTrunk[1][shownItemKey].items.RemoveAt(matchIndex);

                    }
                    else
                    {
                        itemsCarTrunk[1].Remove(shownItemKey);
                    }
                    currentCarTrunkWaight[1] = currentCarTrunkWaight[1] - 1;
                }
            }
        }
        // Refreshes the bag gauge and the fill checks after the pickup.
        CheckBagFilling();
    }
    
    /// <summary>
    /// Rebuilds the inventory list for the current bag and opens it, or closes it when the bag is
    /// empty. Existing rows are reused: with 5 rows and 3 entries, rows 3 and 4 are destroyed and
    /// rows 0 to 2 are rewritten. Destroy takes effect at the end of the frame, so childCount stays
    /// the same during this loop and GetChild(i) still reaches the reused rows.
    /// </summary>
    public void onInventoryBtnClick()
    {
        int i = 0;
        GameObject childLayout;
        for (int j = itemsInBag[currentBag].Count;j < referanceManager.inventoryButtonParent.transform.childCount;j++ )
        {
            Destroy(referanceManager.inventoryButtonParent.transform.GetChild(j).gameObject);
        }
        // Each lambda captures the current foreach variable, which C# creates fresh for every
        // iteration, so every row's buttons keep their own key.
        foreach (KeyValuePair<int, Item> item in itemsInBag[currentBag])
        {
            if (i < referanceManager.inventoryButtonParent.transform.childCount)
            {
                 childLayout= referanceManager.inventoryButtonParent.transform.GetChild(i).gameObject;
            }
            else
            {
                 childLayout =Instantiate(referanceManager.inventoryButtonLayout);
                childLayout.transform.SetParent(referanceManager.inventoryButtonParent.transform);
            }

            // OnSaleBtnClickPawnShop fills these same rows with the sale sprite, so the drop
            // sprite has to be set again every time this list is drawn.
            childLayout.transform.GetChild(3).GetComponent<Image>().sprite = Singleton<ReferanceManager>.instance.DropBtn;
           

            i++;
            childLayout.transform.localScale = new Vector3(1, 1, 1);
            childLayout.transform.GetChild(0).GetComponent<Image>().sprite = item.Value.itemIcon;
            // Listeners are cleared first because a reused row still carries the handlers from its
            // previous key; without this, one click would show or drop several items.
            childLayout.transform.GetChild(0).GetComponent<Button>().onClick.RemoveAllListeners();
            childLayout.transform.GetChild(0).GetComponent<Button>().onClick.AddListener(() =>
            {
                ShowItemInfo(item.Key);
            });
            childLayout.transform.GetChild(1).GetComponent<Text>().text = item.Value.itemName;
            childLayout.transform.GetChild(2).GetComponent<Text>().text = item.Value.quantity.ToString();
            childLayout.transform.GetChild(3).GetComponent<Button>().onClick.RemoveAllListeners();
            childLayout.transform.GetChild(3).GetComponent<Button>().onClick.AddListener(() =>
            {
                DropStoleItem(item.Key);
            });
        }
        // With entries, the game is paused and the controls, minimap and crosshair are hidden. An
        // empty bag reverses all of that and shows instruction 25, which is also what happens when
        // DropStoleItem removes the last entry and calls this method.
        if (itemsInBag[currentBag].Count > 0)
        {
            Singleton<ReferanceManager>.instance.levelManager.CallTogglePause(true);
            referanceManager.inventoryPanel.SetActive(true);
            Singleton<ReferanceManager>.instance.mniMap.SetActive(false);
            Singleton<ReferanceManager>.instance.playerControles.SetActive(false);
            Singleton<ReferanceManager>.instance.crossHair.GetComponent<Image>().enabled = false;
        }
        else
        {
            referanceManager.inventoryPanel.SetActive(false);
            Singleton<ReferanceManager>.instance.mniMap.SetActive(true);
            Singleton<ReferanceManager>.instance.playerControles.SetActive(true);
            Singleton<ReferanceManager>.instance.mniMap.SetActive(true);
            Singleton<ReferanceManager>.instance.crossHair.GetComponent<Image>().enabled = true;
            Singleton<ReferanceManager>.instance.levelManager.CallTogglePause(false);
            Singleton<LevelManager>.instance.ShowInstruction(25);
        }
       
    }
    /// <summary>
    /// Opens a spinning 3D preview of a bag item. The canvas is switched to world space and the
    /// info camera is turned on, and a clone of the stack's first object is placed under
    /// InfoObjectParent. The key must be in the current bag. onBackBtnClick later destroys the
    /// clone and reverses the canvas and camera changes.
    /// </summary>
    public void ShowItemInfo(int key)
    {
        Singleton<ReferanceManager>.instance.mainCanvas.GetComponent<Canvas>().renderMode = RenderMode.WorldSpace;
        Singleton<ReferanceManager>.instance.infoPanelCamera.GetComponent<Camera>().enabled = true;
        GameObject preview = Instantiate(itemsInBag[currentBag][key].items[0], Vector3.zero, Quaternion.identity, Singleton<ReferanceManager>.instance.InfoObjectParent.transform);
        preview.layer = LayerMask.NameToLayer("Default");
        preview.GetComponent<Rigidbody>().isKinematic = true;
        preview.transform.localPosition = preview.GetComponent<StealableItem>().infoPosition;
        preview.transform.localRotation = Quaternion.Euler(preview.GetComponent<StealableItem>().infoRotation);
        // Scale is applied to the shared parent, not to the clone, so each item's infoScale
        // replaces the previous preview's scale.
        Singleton<ReferanceManager>.instance.InfoObjectParent.transform.localScale = preview.GetComponent<StealableItem>().infoScale;
        Singleton<ReferanceManager>.instance.InfoPanel.transform.GetChild(0).GetComponent<Text>().text = preview.GetComponent<StealableItem>().ItemName;
        Singleton<ReferanceManager>.instance.InfoPanel.transform.GetChild(1).GetComponent<Text>().text = itemsInBag[currentBag][key].quantity.ToString();
        Singleton<ReferanceManager>.instance.InfoPanel.transform.GetChild(2).GetComponent<Text>().text = preview.GetComponent<StealableItem>().price.ToString() + "$";
        Singleton<ReferanceManager>.instance.saleButtonPawn.SetActive(false);
        Singleton<ReferanceManager>.instance.InfoPanel.SetActive(true);
        preview.SetActive(true);
        // Update starts spinning InfoObjectParent from the next frame.
        canRotateinfoObjectParent = true;
        
    }
    /// <summary>
    /// Closes the preview and info panel. If the panel was opened for a sale and the key was not
    /// one of the table keys 0, 11 and 37, the sale list is rebuilt first so its quantities match
    /// what is left. currentSellId is then set to 999.
    /// </summary>
    public void onBackBtnClick()
    {
        if(Singleton<ReferanceManager>.instance.saleButtonPawn.activeSelf)
        {
            if(currentSellId!=0 && currentSellId!=11 && currentSellId!=37)
            {
                OnSaleBtnClickPawnShop();
                print("*******");
            }
            currentSellId = 999;
        }
        print("*++++++*");
            // Restores the overlay canvas and turns the info camera off; these mirror the changes
            // made by ShowItemInfo and SaleBtnclick.
            Singleton<ReferanceManager>.instance.mainCanvas.GetComponent<Canvas>().renderMode = RenderMode.ScreenSpaceOverlay;
        Singleton<ReferanceManager>.instance.infoPanelCamera.GetComponent<Camera>().enabled = false;
        // The preview is always the first child of InfoObjectParent: each open adds one clone and
        // each close destroys one.
        Destroy(Singleton<ReferanceManager>.instance.InfoObjectParent.transform.GetChild(0).gameObject);
        canRotateinfoObjectParent = false;
        Singleton<ReferanceManager>.instance.InfoPanel.SetActive(false);
    }

    /// <summary>
    /// Drops one unit of a bag item in front of the player. Dropping is blocked inside the pawn
    /// shop with instruction 24. With more than one unit, the last object is released; the last
    /// unit also removes the key and, if it was showable, clears the hand state.
    /// </summary>
    public void DropStoleItem(int key)
    {

        if(Singleton<LevelManager>.instance.isPlayerInPawnShop)
        {
            Singleton<LevelManager>.instance.ShowInstruction(24);
            return;
        }
        int remaining = itemsInBag[currentBag][key].quantity - 1;

        // Random.Range with int bounds excludes the upper bound, so it returns 0 or 1 and picks
        // one of the two drop sounds.
        if (Random.Range(0, 2) == 0)
        {
            Singleton<ReferanceManager>.instance.DropItemSound.Play();
        }
        else
        {
            Singleton<ReferanceManager>.instance.DropItemSound1.Play();
        }

        if (remaining > 0)
        {
            // The last object of the stack is released at the position of the player's first
            // child, with collider and physics turned back on. The subtracted weight is read from
            // the stack's first object.
            GameObject go = itemsInBag[currentBag][key].items[itemsInBag[currentBag][key].items.Count - 1];
            go.transform.position = Singleton<ReferanceManager>.instance.FPSplayer.transform.GetChild(0).position;
            go.layer = LayerMask.NameToLayer("Default");
            go.GetComponent<BoxCollider>().enabled = true;
            go.GetComponent<Rigidbody>().isKinematic = false;
            go.SetActive(true);
            currentBagWeight[currentBag] -= itemsInBag[currentBag][key].items[0].GetComponent<StealableItem>().itemWaight;
            itemsInBag[currentBag][key].quantity = remaining;
            itemsInBag[currentBag][key].items.RemoveAt(itemsInBag[currentBag][key].items.Count - 1);
        }
        else
        {
            // Last unit: the object is moved back under this object's grandparent and its saved
            // currentScale is restored, because StealItem may have parented and scaled it for the
            // hand.
            GameObject go = itemsInBag[currentBag][key].items[0];
            go.transform.parent = this.transform.parent.parent;
            go.transform.localScale = go.GetComponent<StealableItem>().currentScale;
            go.GetComponent<BoxCollider>().enabled = true;
            go.GetComponent<Rigidbody>().isKinematic = false;
            go.transform.position = referanceManager.FPSplayer.transform.GetChild(0).position;
            go.layer = LayerMask.NameToLayer("Default");
            go.SetActive(true);
            // Weight is subtracted only for non-showable items, matching StealItem, which added
            // weight only for those.
            if (itemsInBag[currentBag][key].items[0].GetComponent<StealableItem>().isShowable)
            {
                isShownItemPlaceEmpty = true;
                Singleton<ReferanceManager>.Instance.playerArms.SetActive(true);
                shownItemKey = 0;
                Singleton<ReferanceManager>.instance.dropShownItemBtn.SetActive(false);
                referanceManager.showableItemHand.SetActive(false);
                Singleton<ReferanceManager>.instance.CarDikiTrunkForPaceItem[0].GetComponent<BoxCollider>().enabled = false;
                Singleton<ReferanceManager>.instance.CarDikiTrunkForPaceItem[1].GetComponent<BoxCollider>().enabled = false;
            }
            else
            {
                currentBagWeight[currentBag] -= itemsInBag[currentBag][key].items[0].GetComponent<StealableItem>().itemWaight;
            }
            itemsInBag[currentBag].Remove(key);
        }
        // Refreshes the gauge, then redraws the inventory so the list shows the new quantity or
        // closes when the bag is empty.
        CheckBagFilling();
        onInventoryBtnClick();

    }
    /// <summary>
    /// Draws the bag gauge as the vertical fill weight / max. For example, 15 of 30 gives a Y scale
    /// of 0.5. The gauge turns red, shows instruction 4 and sends event 11 only when the weight
    /// equals the capacity exactly; any other value, including one above the capacity, stays green.
    /// </summary>
    public void CheckBagFilling()
    {
        if (isPlayerHaveBag)
        {
            Singleton<ReferanceManager>.instance.inventoryButton.SetActive(true);
            Singleton<ReferanceManager>.instance.InventoryBtnFromUi.SetActive(false);
            Singleton<ReferanceManager>.instance.inventoryButton.transform.GetChild(0).localScale = new Vector3(1, (float)currentBagWeight[currentBag]  / maxBagWeight[currentBag], 1);
            if (currentBagWeight[currentBag] == maxBagWeight[currentBag])
            {
                Singleton<ReferanceManager>.instance.inventoryButton.transform.GetChild(0).GetComponent<Image>().color = new Color(1, 0, 0, .5f);
                Singleton<LevelManager>.instance.ShowInstruction(4);
                
                Singleton<LevelManager>.instance.SendEvent(11);
            }
            else
            {
                Singleton<ReferanceManager>.instance.inventoryButton.transform.GetChild(0).GetComponent<Image>().color = new Color(0, 1, 0, .5f);
            }
        }
        else
        {
            // With no bag, the other inventory button is shown and the gauge is set to zero
            // height.
            Singleton<ReferanceManager>.instance.inventoryButton.SetActive(false);
            Singleton<ReferanceManager>.instance.InventoryBtnFromUi.SetActive(true);
            Singleton<ReferanceManager>.instance.inventoryButton.transform.GetChild(0).localScale = new Vector3(1, 0f / maxBagWeight[currentBag], 1);
        }
        // Passes true so the random hint in CheckAllFilling is skipped on this path.
        CheckAllFilling(true);
            
    }
    /// <summary>
    /// Shows instruction 22 when bags 0 and 1 are both more than 80 percent full; bag 2 is not
    /// considered. For example, 25/30 ≈ 0.83 and 20/24 ≈ 0.83 qualify. Otherwise an outside caller
    /// gets instruction 1 or 2 at random, because Random.Range(1, 3) never returns 3.
    /// </summary>
    public void CheckAllFilling(bool isinternal = false)
    {
        if((float)currentBagWeight[0] / maxBagWeight[0] >.8f && (float)currentBagWeight[1] / maxBagWeight[1]>.8f)
        {
            Singleton<LevelManager>.instance.ShowInstruction(22);
        }
        else if(!isinternal)
        {
            Singleton<LevelManager>.instance.ShowInstruction(Random.Range(1, 3));
        }
    }
    /// <summary>
    /// Same test as CheckAllFilling: true only when both bag 0 and bag 1 are over 80 percent, so
    /// one full bag alone returns false.
    /// </summary>
    public bool isBagFull()
    {
        if ((float)currentBagWeight[0] / maxBagWeight[0] > .8f && (float)currentBagWeight[1] / maxBagWeight[1] > .8f)
        {
            return true;
        }
        else
        {
            return false;
        }
    }
    /// <summary>
    /// Places the held showable item into a trunk and clears the hand. Nothing happens unless
    /// shownItemKey is still in the current bag. A full trunk shows instruction 14, sends event 23
    /// and returns with the item still held. Trunk 1 sends event 22 and ShowProgress is called in
    /// every case.
    /// </summary>
    public void DropAndPlaceItemInCar(GameObject parent,int trucnkNumber)
    {
        if (itemsInBag[currentBag].ContainsKey(shownItemKey))
        {
            // Capacity is counted in items: with the default of 4, the fifth placement is refused.
            if (currentCarTrunkWaight[trucnkNumber] >= carTunkMaxWaight[trucnkNumber])
            {
                
                Singleton<LevelManager>.instance.ShowInstruction(14);
                Singleton<LevelManager>.instance.SendEvent(23);
                return;
            }
            // An existing trunk entry gets the bag stack's last object appended. Otherwise the
            // bag's own Item instance is inserted into the trunk, and it stops being shared once
            // the bag entry is removed below.
            if (itemsCarTrunk[trucnkNumber].ContainsKey(shownItemKey))
            {
                itemsCarTrunk[trucnkNumber][shownItemKey].quantity = itemsCarTrunk[trucnkNumber][shownItemKey].quantity + 1;
                itemsCarTrunk[trucnkNumber][shownItemKey].items.Add(itemsInBag[currentBag][shownItemKey].items[itemsInBag[currentBag][shownItemKey].items.Count - 1]);
            }
            else
            {
                itemsCarTrunk[trucnkNumber].Add(shownItemKey, itemsInBag[currentBag][shownItemKey]);
            }
            // The new count sets the depth: the first item sits at z = -7, then -5, -3 and -1 for
            // the fourth.
            currentCarTrunkWaight[trucnkNumber] = currentCarTrunkWaight[trucnkNumber] + 1;
            // A held item's bag entry holds one object, because StealItem creates it with a single
            // object, so items[0] here is the same object appended above.
            GameObject go = itemsInBag[currentBag][shownItemKey].items[0];
            go.transform.parent = Singleton<ReferanceManager>.instance.CarDikiTrunkForPaceItem[trucnkNumber].transform;
            go.GetComponent<BoxCollider>().enabled = false;
            go.GetComponent<Rigidbody>().isKinematic = true;
            go.transform.position = referanceManager.FPSplayer.transform.GetChild(0).position;
            go.layer = LayerMask.NameToLayer("Default");
            go.transform.localPosition = new Vector3(go.GetComponent<StealableItem>().carPosition.x,
                go.GetComponent<StealableItem>().carPosition.y, -7 + (currentCarTrunkWaight[trucnkNumber]-1)*2);
            go.transform.localScale = go.GetComponent<StealableItem>().carScale;
            go.transform.localRotation = Quaternion.Euler(go.GetComponent<StealableItem>().carRotation);
            go.SetActive(true);
            // Hand state is reset in the same order as the other drop paths. No bag weight is
            // subtracted, because showable items never added any.
            isShownItemPlaceEmpty = true;
            Singleton<ReferanceManager>.Instance.playerArms.SetActive(true);
            referanceManager.showableItemHand.SetActive(false);
            itemsInBag[currentBag].Remove(shownItemKey);
            Singleton<ReferanceManager>.instance.dropShownItemBtn.SetActive(false);
            Singleton<ReferanceManager>.instance.CarDikiTrunkForPaceItem[0].GetComponent<BoxCollider>().enabled = false;
            Singleton<ReferanceManager>.instance.CarDikiTrunkForPaceItem[1].GetComponent<BoxCollider>().enabled = false;
            Singleton<LevelManager>.instance.SendEvent(14);
        }
        // Event 22 is sent for trunk 1 even when no item was held or the trunk was full.
        if(trucnkNumber == 1)
        {
            Singleton<LevelManager>.instance.SendEvent(22);
        }
        // ShowProgress only opens the panel when the hand is now empty.
        ShowProgress();
    }
    /// <summary>
    /// Drops the held item to the ground. Blocked in the pawn shop with instruction 24.
    /// shownItemKey must be in the current bag, because the dictionary indexer throws
    /// KeyNotFoundException otherwise. The whole key entry is removed whatever its quantity, and no
    /// weight is changed.
    /// </summary>
    public void DropItemWithCrowbarbtn()
    {
        if(Singleton<LevelManager>.instance.isPlayerInPawnShop)
        {
            Singleton<LevelManager>.instance.ShowInstruction(24);
            return;
        }
        GameObject go = itemsInBag[currentBag][shownItemKey].items[itemsInBag[currentBag][shownItemKey].items.Count - 1];
        // The object is moved under this object's grandparent with its saved scale and physics
        // turned on, the same as the last-unit case in DropStoleItem.
        go.transform.parent = this.transform.parent.parent;
        go.transform.localScale = go.GetComponent<StealableItem>().currentScale;
        go.GetComponent<BoxCollider>().enabled = true;
        go.GetComponent<Rigidbody>().isKinematic = false;
        go.transform.position = referanceManager.FPSplayer.transform.GetChild(0).position;
        go.layer = LayerMask.NameToLayer("Default");
        go.SetActive(true);
        // Arms, hand model and trunk colliders are reset only when the dropped object is showable.
        if (itemsInBag[currentBag][shownItemKey].items[0].GetComponent<StealableItem>().isShowable)
        {
            isShownItemPlaceEmpty = true;
            Singleton<ReferanceManager>.Instance.playerArms.SetActive(true);
            Singleton<ReferanceManager>.Instance.showableItemHand.SetActive(false);
            Singleton<ReferanceManager>.instance.CarDikiTrunkForPaceItem[0].GetComponent<BoxCollider>().enabled = false;
            Singleton<ReferanceManager>.instance.CarDikiTrunkForPaceItem[1].GetComponent<BoxCollider>().enabled = false;
        }
        itemsInBag[currentBag].Remove(shownItemKey);
        shownItemKey = 0;
        Singleton<ReferanceManager>.instance.dropShownItemBtn.SetActive(false);
        if (Random.Range(0, 2) == 0)
        {
            Singleton<ReferanceManager>.instance.DropItemSound.Play();
        }
        else
        {
            Singleton<ReferanceManager>.instance.DropItemSound1.Play();
        }
    }
    /// <summary>
    /// Opens the storage screen with one list for the current bag and one for the car box. When
    /// both are empty, only the empty dialog is shown and the game is not paused. Rows are reused
    /// and trimmed exactly as in onInventoryBtnClick, and each row's fourth button moves one unit
    /// to the other side.
    /// </summary>
    public void StorageBtnClick()
    {
        GameObject childLayout;
        if(itemsInBag[currentBag].Count <=0 && itemsCarBox.Count <=0)
        {
            Singleton<ReferanceManager>.instance.EmptyDiaLog.SetActive(true);
            return;
        }
        Singleton<ReferanceManager>.instance.levelManager.CallTogglePause(true);
        int i = 0;
        // Destroy is deferred until the end of the frame, so childCount does not shrink while
        // these loops run.
        for (int j = itemsInBag[currentBag].Count; j < Singleton<ReferanceManager>.instance.StoragebagbtnParent.transform.childCount; j++)
        {
            Destroy(Singleton<ReferanceManager>.instance.StoragebagbtnParent.transform.GetChild(j).gameObject);
        }
        for (int j = itemsCarBox.Count; j < Singleton<ReferanceManager>.instance.StorageBoxbtnParent.transform.childCount; j++)
        {
            Destroy(Singleton<ReferanceManager>.instance.StorageBoxbtnParent.transform.GetChild(j).gameObject);
        }
        foreach (KeyValuePair<int, Item> item in itemsInBag[currentBag])
        {
            if (i < Singleton<ReferanceManager>.instance.StoragebagbtnParent.transform.childCount)
            {
                childLayout = Singleton<ReferanceManager>.instance.StoragebagbtnParent.transform.GetChild(i).gameObject;
            }
            else
            {
                childLayout = Instantiate(Singleton<ReferanceManager>.instance.StorageBtnLayout);
                childLayout.transform.SetParent(Singleton<ReferanceManager>.instance.StoragebagbtnParent.transform);
                
            }

            i++;
            childLayout.transform.localScale = new Vector3(1, 1, 1);
            childLayout.transform.GetChild(0).GetComponent<Image>().sprite = item.Value.itemIcon;
            childLayout.transform.GetChild(1).GetComponent<Text>().text = item.Value.itemName;
            childLayout.transform.GetChild(2).GetComponent<Text>().text = item.Value.quantity.ToString();

            childLayout.transform.GetChild(3).GetComponent<Button>().onClick.RemoveAllListeners();
            childLayout.transform.GetChild(3).GetComponent<Button>().onClick.AddListener(() =>
            {
                // Bag rows pass true to move a unit into the box; box rows below pass false to
                // move one into the bag.
                OnMoveBtnClick(item.Key, childLayout, true);
            });
            // Showable items cannot go into the box, so their row is filled and then destroyed,
            // and they do not appear in the storage list.
            if(item.Value.items[0].GetComponent<StealableItem>().isShowable)
            {
                Destroy(childLayout);
            }
        }
        i = 0;
        foreach (KeyValuePair<int, Item> item in itemsCarBox)
        {
            if (i < Singleton<ReferanceManager>.instance.StorageBoxbtnParent.transform.childCount)
            {
                childLayout = Singleton<ReferanceManager>.instance.StorageBoxbtnParent.transform.GetChild(i).gameObject;
            }
            else
            {
                childLayout = Instantiate(Singleton<ReferanceManager>.instance.StorageBtnLayout);
                childLayout.transform.SetParent(Singleton<ReferanceManager>.instance.StorageBoxbtnParent.transform);
            }

            i++;
            childLayout.transform.localScale = new Vector3(1, 1, 1);
            childLayout.transform.GetChild(0).GetComponent<Image>().sprite = item.Value.itemIcon;
            childLayout.transform.GetChild(1).GetComponent<Text>().text = item.Value.itemName;
            childLayout.transform.GetChild(2).GetComponent<Text>().text = item.Value.quantity.ToString();

            childLayout.transform.GetChild(3).GetComponent<Button>().onClick.RemoveAllListeners();
            childLayout.transform.GetChild(3).GetComponent<Button>().onClick.AddListener(() =>
            {
                OnMoveBtnClick(item.Key, childLayout, false);
            });

        }
        if (itemsInBag[currentBag].Count > 0 || itemsCarBox.Count > 0)
        {
            // Re-arms the storage event, so the next bag-to-box move sends event 12 again.
            canSendStorageDrop = true;
            Singleton<ReferanceManager>.instance.StoragePannel.SetActive(true);
            Singleton<ReferanceManager>.instance.mniMap.SetActive(false);
            Singleton<ReferanceManager>.instance.playerControles.SetActive(false);
            Singleton<ReferanceManager>.instance.crossHair.GetComponent<Image>().enabled = false;
            // Updates both storage gauges once the lists are drawn.
            storageFillUps();      
        }
        else
        {
            Singleton<ReferanceManager>.instance.StoragePannel.SetActive(false);
            Singleton<ReferanceManager>.instance.playerControles.SetActive(true);
            Singleton<ReferanceManager>.instance.mniMap.SetActive(true);
            Singleton<ReferanceManager>.instance.crossHair.GetComponent<Image>().enabled = true;
        }
    }
    /// <summary>
    /// Sets the bag and box gauges in the storage panel to weight / capacity on Y. For example, a
    /// box at 12 of 30 gives 0.4. Each gauge turns red only when the weight equals the capacity
    /// exactly, and a full bag also sends event 13.
    /// </summary>
    void storageFillUps()
    {
        Singleton<ReferanceManager>.instance.storageBagFill.transform.localScale = new Vector3(1, (float)currentBagWeight[currentBag] / maxBagWeight[currentBag], 1);
        if (currentBagWeight[currentBag] == maxBagWeight[currentBag])
        {
            Singleton<ReferanceManager>.instance.storageBagFill.GetComponent<Image>().color = new Color(1, 0, 0, .5f);
            Singleton<LevelManager>.instance.SendEvent(13);
        }
        else
        {
            Singleton<ReferanceManager>.instance.storageBagFill.GetComponent<Image>().color = new Color(0, 1, 0, .5f);
        }
        Singleton<ReferanceManager>.instance.storageBoxFill.transform.localScale = new Vector3(1, (float)currentBoxWeight / maxBoxWeight, 1);
        if (currentBoxWeight == maxBoxWeight)
        {
            Singleton<ReferanceManager>.instance.storageBoxFill.GetComponent<Image>().color = new Color(1, 0, 0, .5f);
        }
        else
        {
            Singleton<ReferanceManager>.instance.storageBoxFill.GetComponent<Image>().color = new Color(0, 1, 0, .5f);
        }
    }

    /// <summary>
    /// Moves one unit of a key between the current bag and the car box, then redraws the storage
    /// screen. Needs a bag, otherwise instruction 26 is shown. The unit moved is always the last
    /// object in the source stack. When it is the last unit, the source entry is removed; otherwise
    /// its quantity drops by one.
    /// </summary>
    public void OnMoveBtnClick(int key, GameObject sender, bool isBag)
    {
        if(!isPlayerHaveBag)
        {
            Singleton<LevelManager>.instance.ShowInstruction(26);
            return;
        }
        if (isBag)
        {
            // Bag to box is refused, with event 13, for showable items or when the box is already
            // at or over its cap. Only the current weight is compared, so a box at 28 of 30 still
            // accepts an item of weight 5 and ends at 33.
            if (itemsInBag[currentBag][key].items[0].GetComponent<StealableItem>().isShowable || currentBoxWeight>= maxBoxWeight)
            {
                Singleton<LevelManager>.instance.SendEvent(13);
                return;
            }
            if (canSendStorageDrop)
            {
                canSendStorageDrop = false;
                Singleton<LevelManager>.instance.SendEvent(12);
            }
            // The weight is read before the move, from the first object of the source stack,
            // because the last unit's entry is removed below.
            int weight = itemsInBag[currentBag][key].items[0].GetComponent<StealableItem>().itemWaight;
            if (itemsInBag[currentBag][key].quantity > 1)
            {
                if (itemsCarBox.ContainsKey(key))
                {
                    itemsCarBox[key].quantity += 1;
                    itemsCarBox[key].items.Add(itemsInBag[currentBag][key].items[itemsInBag[currentBag][key].items.Count - 1]);
                }
                else
                {
                    // A new box entry copies the icon, price and name from the bag entry and
                    // starts at quantity 1 with the moved object.
                    itemsCarBox.Add(key, new Item(itemsInBag[currentBag][key].items[itemsInBag[currentBag][key].items.Count - 1], 1, itemsInBag[currentBag][key].itemIcon, itemsInBag[currentBag][key].price, itemsInBag[currentBag][key].itemName));
                }
                itemsInBag[currentBag][key].quantity--;
                itemsInBag[currentBag][key].items.RemoveAt(itemsInBag[currentBag][key].items.Count - 1);
                
            }
            else
            {

                if (itemsCarBox.ContainsKey(key))
                {
                    itemsCarBox[key].quantity += 1;
                    itemsCarBox[key].items.Add(itemsInBag[currentBag][key].items[itemsInBag[currentBag][key].items.Count - 1]);
                }
                else
                {
                    itemsCarBox.Add(key, new Item(itemsInBag[currentBag][key].items[itemsInBag[currentBag][key].items.Count - 1], 1, itemsInBag[currentBag][key].itemIcon, itemsInBag[currentBag][key].price, itemsInBag[currentBag][key].itemName));
                }
                itemsInBag[currentBag].Remove(key);
                
            }
           // The weight leaves the bag and joins the box, so the total of the two stays the same.
           currentBagWeight[currentBag] -=weight;
           currentBoxWeight += weight;
        }
        else
        {
            // Box to bag is refused without any message once the current bag is at or over its
            // capacity; the same one-sided comparison applies.
            if (currentBagWeight[currentBag] >= maxBagWeight[currentBag])
            {
                return;
            }
            int weight = itemsCarBox[key].items[0].GetComponent<StealableItem>().itemWaight;
            if (itemsCarBox[key].quantity > 1)
            {
                if (itemsInBag[currentBag].ContainsKey(key))
                {
                    itemsInBag[currentBag][key].quantity += 1;
                    itemsInBag[currentBag][key].items.Add(itemsCarBox[key].items[itemsCarBox[key].items.Count - 1]);
                }
                else
                {
                    itemsInBag[currentBag].Add(key, new Item(itemsCarBox[key].items[itemsCarBox[key].items.Count - 1], 1, itemsCarBox[key].itemIcon, itemsCarBox[key].price, itemsCarBox[key].itemName));
                }
                itemsCarBox[key].quantity--;
                itemsCarBox[key].items.RemoveAt(itemsCarBox[key].items.Count - 1);

            }
            else
            {

                if (itemsInBag[currentBag].ContainsKey(key))
                {
                    itemsInBag[currentBag][key].quantity += 1;
                    itemsInBag[currentBag][key].items.Add(itemsCarBox[key].items[itemsCarBox[key].items.Count - 1]);
                }
                else
                {
                    itemsInBag[currentBag].Add(key, new Item(itemsCarBox[key].items[itemsCarBox[key].items.Count - 1], 1, itemsCarBox[key].itemIcon, itemsCarBox[key].price, itemsCarBox[key].itemName));
                }
                itemsCarBox.Remove(key);

            }
            currentBagWeight[currentBag] += weight;
            currentBoxWeight -=weight;
        }
        // StorageBtnClick redraws both lists, pauses again and re-arms canSendStorageDrop;
        // storageFillUps then refreshes the gauges.
        StorageBtnClick();
        storageFillUps();
    }
    /// <summary>
    /// Closes the storage screen, restores the controls, refreshes the bag gauge and releases the
    /// pause that StorageBtnClick set.
    /// </summary>
    public void OnStorageBackBtnclick()
    {
        Singleton<ReferanceManager>.instance.StoragePannel.SetActive(false);
        Singleton<ReferanceManager>.instance.playerControles.SetActive(true);
        Singleton<ReferanceManager>.instance.mniMap.SetActive(true);
        Singleton<ReferanceManager>.instance.crossHair.GetComponent<Image>().enabled = true;
        CheckBagFilling();
        Singleton<ReferanceManager>.instance.levelManager.CallTogglePause(false);
    }
    /// <summary>
    /// Because Destroy is deferred, childCount and the child indices stay fixed during the loop,
    /// and every child is gone at the end of the frame.
    /// </summary>
    public void DeleteChilds(Transform parent)
    {
        for (int i = 0; i < parent.childCount; i++ )
        {
            Destroy(parent.GetChild(i).gameObject);
        }
    }
    /// <summary>
    /// Runs only when the hand is empty, so DropAndPlaceItemInCar opens the panel only after a
    /// successful placement. It records in PlayerPrefs that the progress screen was shown and
    /// starts the row animation.
    /// </summary>
    public void ShowProgress()
    {
        if(isShownItemPlaceEmpty)
        {
            Singleton<ReferanceManager>.instance.progressPanel.SetActive(true);
            PlayerPrefs.SetInt("isShownProgress", 1);
            Singleton<ReferanceManager>.instance.minimapParent.SetActive(false);
            StartCoroutine(playAnimation());
        }
        
        
    }
    /// <summary>
    /// Coroutine that lists every stolen item from the box, the three bags and both trunks, in that
    /// order, slides the rows into two columns one every half second, and then fills the cash
    /// progress bar.
    /// </summary>
    private IEnumerator playAnimation()
    {
        Singleton<ReferanceManager>.instance.progressBarFill.transform.localScale = new Vector3(0, 1, 1);
        Singleton<ReferanceManager>.instance.minimapParent.SetActive(false);
        Singleton<ReferanceManager>.instance.playerControles.SetActive(false);
        Singleton<ReferanceManager>.instance.crossHair.SetActive(false);
        int i = 0;
        float posY = 16;
        // DestroyImmediate removes each child at once; walking from the end keeps the remaining
        // indices valid, and the list starts empty.
        for (int j = Singleton<ReferanceManager>.instance.progressContent.transform.childCount - 1; j >= 0; j--)
        {
            DestroyImmediate(Singleton<ReferanceManager>.instance.progressContent.transform.GetChild(j).gameObject);
        }
        GameObject childLayout;
        // Rows start off-screen at x 1600. posY drops by 145 on every even count, so the rows land
        // at 16, -129, -129, -274 and so on; the slide-in pass below sets the final positions.
        foreach (KeyValuePair<int, Item> item in itemsCarBox)
        {
            if (i < Singleton<ReferanceManager>.instance.progressContent.transform.childCount)
            {
                childLayout = Singleton<ReferanceManager>.instance.progressContent.transform.GetChild(i).gameObject;
            }
            else
            {
                childLayout = Instantiate(Singleton<ReferanceManager>.instance.progressItemLayout);
                childLayout.transform.SetParent(Singleton<ReferanceManager>.instance.progressContent.transform);
            }
            i = i + 1;
            childLayout.transform.localScale = new Vector3(.8f, .8f, 1);
            if(i%2 == 0)
            {
                posY = posY - 145;
            }
            childLayout.transform.localPosition = new Vector3(1600, posY, 0);
            childLayout.transform.GetChild(0).GetComponent<Image>().sprite = item.Value.itemIcon;
            childLayout.transform.GetChild(1).GetComponent<Text>().text = item.Value.itemName;
            childLayout.transform.GetChild(2).GetComponent<Text>().text = item.Value.quantity.ToString();
        }
        foreach (KeyValuePair<int, Item> item in itemsInBag[0])
        {
            if (i < Singleton<ReferanceManager>.instance.progressContent.transform.childCount)
            {
                childLayout = Singleton<ReferanceManager>.instance.progressContent.transform.GetChild(i).gameObject;
            }
            else
            {
                childLayout = Instantiate(Singleton<ReferanceManager>.instance.progressItemLayout);
                childLayout.transform.SetParent(Singleton<ReferanceManager>.instance.progressContent.transform);
            }
            i = i + 1;
            childLayout.transform.localScale = new Vector3(.8f, .8f, 1);
            if (i % 2 == 0)
            {
                posY = posY - 145;
            }
            childLayout.transform.localPosition = new Vector3(1600, posY, 0);
            childLayout.transform.GetChild(0).GetComponent<Image>().sprite = item.Value.itemIcon;
            childLayout.transform.GetChild(1).GetComponent<Text>().text = item.Value.itemName;
            childLayout.transform.GetChild(2).GetComponent<Text>().text = item.Value.quantity.ToString();
        }
        foreach (KeyValuePair<int, Item> item in itemsInBag[1])
        {
            if (i < Singleton<ReferanceManager>.instance.progressContent.transform.childCount)
            {
                childLayout = Singleton<ReferanceManager>.instance.progressContent.transform.GetChild(i).gameObject;
            }
            else
            {
                childLayout = Instantiate(Singleton<ReferanceManager>.instance.progressItemLayout);
                childLayout.transform.SetParent(Singleton<ReferanceManager>.instance.progressContent.transform);
            }
            i = i + 1;
            childLayout.transform.localScale = new Vector3(.8f, .8f, 1);
            if (i % 2 == 0)
            {
                posY = posY - 145;
            }
            childLayout.transform.localPosition = new Vector3(1600, posY, 0);
            childLayout.transform.GetChild(0).GetComponent<Image>().sprite = item.Value.itemIcon;
            childLayout.transform.GetChild(1).GetComponent<Text>().text = item.Value.itemName;
            childLayout.transform.GetChild(2).GetComponent<Text>().text = item.Value.quantity.ToString();
        }
        foreach (KeyValuePair<int, Item> item in itemsInBag[2])
        {
            if (i < Singleton<ReferanceManager>.instance.progressContent.transform.childCount)
            {
                childLayout = Singleton<ReferanceManager>.instance.progressContent.transform.GetChild(i).gameObject;
            }
            else
            {
                childLayout = Instantiate(Singleton<ReferanceManager>.instance.progressItemLayout);
                childLayout.transform.SetParent(Singleton<ReferanceManager>.instance.progressContent.transform);
            }
            i = i + 1;
            childLayout.transform.localScale = new Vector3(.8f, .8f, 1);
            if (i % 2 == 0)
            {
                posY = posY - 145;
            }
            childLayout.transform.localPosition = new Vector3(1600, posY, 0);
            childLayout.transform.GetChild(0).GetComponent<Image>().sprite = item.Value.itemIcon;
            childLayout.transform.GetChild(1).GetComponent<Text>().text = item.Value.itemName;
            childLayout.transform.GetChild(2).GetComponent<Text>().text = item.Value.quantity.ToString();
        }
        // Both trunks are listed after the bags, still in the same row sequence, so all six
        // sources share one row index.
        for (int k = 0; k < 2; k++)
        {


            foreach (KeyValuePair<int, Item> item in itemsCarTrunk[k])
            {
                if (i < Singleton<ReferanceManager>.instance.progressContent.transform.childCount)
                {
                    childLayout = Singleton<ReferanceManager>.instance.progressContent.transform.GetChild(i).gameObject;
                }
                else
                {
                    childLayout = Instantiate(Singleton<ReferanceManager>.instance.progressItemLayout);
                    childLayout.transform.SetParent(Singleton<ReferanceManager>.instance.progressContent.transform);
                }
                i = i + 1;
                childLayout.transform.localScale = new Vector3(.8f, .8f, 1);
                if (i % 2 == 0)
                {
                    posY = posY - 145;
                }
                childLayout.transform.localPosition = new Vector3(1600, posY, 0);
                childLayout.transform.GetChild(0).GetComponent<Image>().sprite = item.Value.itemIcon;
                childLayout.transform.GetChild(1).GetComponent<Text>().text = item.Value.itemName;
                childLayout.transform.GetChild(2).GetComponent<Text>().text = item.Value.quantity.ToString();
            }
        }
        // Even rows move down 145 and go to the left column at x -474; odd rows take the same y in
        // the right column at x 500. For example, row 0 goes to (-474, -129), row 1 to (500, -129)
        // and row 2 to (-474, -274). Each row waits 0.5 s, so six rows take three seconds.
        posY = 16;
        i = 0;
            while (i < Singleton<ReferanceManager>.instance.progressContent.transform.childCount)
            {
                if(i%2 == 0)
                {
                    posY = posY - 145;
                    iTween.MoveTo(Singleton<ReferanceManager>.instance.progressContent.transform.GetChild(i).gameObject, iTween.Hash("x", -474f, "y", posY, "time", .5f, "islocal",true, "easetype", iTween.EaseType.easeOutExpo));
                }
                else
                {
                    iTween.MoveTo(Singleton<ReferanceManager>.instance.progressContent.transform.GetChild(i).gameObject, iTween.Hash("x", 500f, "y", posY, "time", .5f, "islocal",true , "easetype", iTween.EaseType.easeOutExpo));
                }
                yield return new WaitForSeconds(.5f);
                i = i + 1;
            }
       
        
        // The grid layout is enabled only after the tweens finish, and from then on it controls
        // the row positions.
        Singleton<ReferanceManager>.instance.progressContent.GetComponent<GridLayoutGroup>().enabled = true;
        //progressFill
        float scale = (float)Singleton<LevelManager>.instance.totalMoney / totalCashWeHave;
        // The bar grows to totalMoney / 67500 over half a second; for example, 33750 cash gives
        // 0.5, and cash above 67500 gives a scale above 1.
        iTween.ScaleTo(Singleton<ReferanceManager>.instance.progressBarFill.gameObject, iTween.Hash("X", scale, "y", 1, "z", 1, "time", .5f, "islocal", true, "easetype", iTween.EaseType.linear));
        

    }
    /// <summary>
    /// Writes the whole game state under the "firstSave" slot. This includes the bags, box and both
    /// trunks, the cash and sold lists, the player, car and truck poses, and each of the six seats'
    /// bag number together with the active state of its children 0 and 1. The arguments are
    /// positional, so their order must match SaveAndLoadData.SaveData exactly, with trunk 0 near
    /// the front and trunk 1 last.
    /// </summary>
    public void SaveData()
    {
        Singleton<ReferanceManager>.instance.saveAndLoad.GetComponent<SaveAndLoadData>().SaveData(itemsInBag, itemsCarBox, itemsCarTrunk[0], allStoleCash, allSold, Singleton<ReferanceManager>.instance.FPSplayer.transform.position, Singleton<ReferanceManager>.instance.newCarok.transform.position, Singleton<ReferanceManager>.instance.newCarok.transform.rotation, Singleton<LevelManager>.instance.totalMoney, Singleton<LevelManager>.instance.IshouseBaught, "firstSave", currentBag, Singleton<ReferanceManager>.Instance.bag1.GetComponent<CarBag>().bagNumber, Singleton<ReferanceManager>.Instance.bag2.GetComponent<CarBag>().bagNumber, Singleton<ReferanceManager>.instance.bag3.GetComponent<CarBag>().bagNumber, Singleton<ReferanceManager>.instance.bag1.transform.GetChild(0).gameObject.activeSelf, Singleton<ReferanceManager>.instance.bag2.transform.GetChild(0).gameObject.activeSelf, Singleton<ReferanceManager>.instance.bag3.transform.GetChild(0).gameObject.activeSelf,isPlayerHaveBag,
        Singleton<ReferanceManager>.Instance.bag4.GetComponent<CarBag>().bagNumber, Singleton<ReferanceManager>.Instance.bag5.GetComponent<CarBag>().bagNumber, Singleton<ReferanceManager>.instance.bag6.GetComponent<CarBag>().bagNumber, Singleton<ReferanceManager>.instance.bag4.transform.GetChild(0).gameObject.activeSelf, Singleton<ReferanceManager>.instance.bag5.transform.GetChild(0).gameObject.activeSelf, Singleton<ReferanceManager>.instance.bag6.transform.GetChild(0).gameObject.activeSelf, Singleton<ReferanceManager>.instance.bag1.transform.GetChild(1).gameObject.activeSelf,
        Singleton<ReferanceManager>.instance.bag2.transform.GetChild(1).gameObject.activeSelf,
        Singleton<ReferanceManager>.instance.bag3.transform.GetChild(1).gameObject.activeSelf,
        Singleton<ReferanceManager>.instance.bag4.transform.GetChild(1).gameObject.activeSelf,
        Singleton<ReferanceManager>.instance.bag5.transform.GetChild(1).gameObject.activeSelf,
        Singleton<ReferanceManager>.instance.bag6.transform.GetChild(1).gameObject.activeSelf,Singleton<ReferanceManager>.instance.offroadTruck.transform.position, Singleton<ReferanceManager>.instance.offroadTruck.transform.rotation 
 ,isPlayerHoldCarBox,itemsCarTrunk[1]);
        // The saving panel is swapped for the saved panel once SaveData returns.
        Singleton<ReferanceManager>.instance.GameSavingPanel.SetActive(false);
        Singleton<ReferanceManager>.instance.GameSavedPanel.SetActive(true);
        
       
    }
    /// <summary>
    /// Rebuilds state from the "firstSave" slot. PlayerPrefs "version_1" set to 1 selects the newer
    /// format, which has both trunks, the truck, six seats and the box flags; otherwise the older
    /// format, with trunk 0 and three seats, is read. A null result returns and leaves everything
    /// unchanged. Replaying adds to the current counts and weights, so this expects the empty state
    /// created in Awake.
    /// </summary>
    public void LoadData()
    {
        if(PlayerPrefs.GetInt("version_1") == 1)
        {
            SaveableItems1 data = Singleton<ReferanceManager>.instance.saveAndLoad.GetComponent<SaveAndLoadData>().LoadData_1("firstSave");
            if (data == null)
            {
                return;
            }
            // Trunks are filled first: DiractFillCarTrunk empties the hand, and the bags replayed
            // after them put an item that was held at the save back in it.
            foreach (string content in data.itemsCarTrunk)
            {
                // Each saved entry is parsed from the text after its first underscore as an index
                // into stealableItem. When a string has no underscore, IndexOf returns -1 and the
                // whole string is parsed.
                int index = int.Parse(content.Substring(content.IndexOf('_') + 1));
                StealableItem item = Singleton<ReferanceManager>.instance.stealableItem[index];
                DiractFillCarTrunk(item.key, item.gameObject, item.itemWaight, item.isShowable, item.itemIcon, item.price, item.ItemName, 0);
            }
            foreach (string content in data.itemsCarTrunk1)
            {
                int index = int.Parse(content.Substring(content.IndexOf('_') + 1));
                StealableItem item = Singleton<ReferanceManager>.instance.stealableItem[index];
                DiractFillCarTrunk(item.key, item.gameObject, item.itemWaight, item.isShowable, item.itemIcon, item.price, item.ItemName, 1);
            }
            foreach (string content in data.itemsInBag0)
            {
                int index = int.Parse(content.Substring(content.IndexOf('_') + 1));
                // currentBag is set before each replay so StealItem files the item into that bag;
                // the bag weights are rebuilt by these calls and are not read from the save.
                currentBag = 0;
                StealableItem item = Singleton<ReferanceManager>.instance.stealableItem[index];
                StealItem(item.key, item.gameObject, item.itemWaight, item.isShowable, item.itemIcon, item.price, item.ItemName);

            }
            foreach (string content in data.itemsInBag1)
            {
                int index = int.Parse(content.Substring(content.IndexOf('_') + 1));
                currentBag = 1;
                StealableItem item = Singleton<ReferanceManager>.instance.stealableItem[index];
                StealItem(item.key, item.gameObject, item.itemWaight, item.isShowable, item.itemIcon, item.price, item.ItemName);
            }
            foreach (string content in data.itemsInBag2)
            {
                int index = int.Parse(content.Substring(content.IndexOf('_') + 1));
                currentBag = 2;
                StealableItem item = Singleton<ReferanceManager>.instance.stealableItem[index];
                StealItem(item.key, item.gameObject, item.itemWaight, item.isShowable, item.itemIcon, item.price, item.ItemName);
            }
            // Box contents are rebuilt directly and skip the pickup side effects.
            foreach (string content in data.itemsCarBox)
            {
                int index = int.Parse(content.Substring(content.IndexOf('_') + 1));
                StealableItem item = Singleton<ReferanceManager>.instance.stealableItem[index];
                DiractFillCarBox(item.key, item.gameObject, item.itemWaight, item.isShowable, item.itemIcon, item.price, item.ItemName);
            }
            // Cash that was already taken and items that were already sold are hidden, so they
            // cannot be picked up again. Sold items stay in the sold list.
            foreach (string content in data.allStoleCash)
            {
                int index = int.Parse(content.Substring(content.IndexOf('_') + 1));
                StealableItem item = Singleton<ReferanceManager>.instance.stealableItem[index];
                item.gameObject.SetActive(false);
            }
            foreach (string content in data.allSoldItems)
            {
                int index = int.Parse(content.Substring(content.IndexOf('_') + 1));
                StealableItem item = Singleton<ReferanceManager>.instance.stealableItem[index];
                item.gameObject.SetActive(false);
                allSold.Add(content);
            }
            // Cash and house state are written straight into LevelManager; carDrive and newCarok
            // both receive the same saved pose.
            Singleton<LevelManager>.instance.totalMoney = data.cash;
            Singleton<LevelManager>.instance.IshouseBaught = data.isHouseBaught;
            Singleton<ReferanceManager>.instance.carDrive.transform.position = data.playerCarPosition;
            Singleton<ReferanceManager>.instance.carDrive.transform.rotation = data.playerCarPRotation;
            Singleton<ReferanceManager>.instance.newCarok.transform.rotation = data.playerCarPRotation;
            Singleton<ReferanceManager>.instance.newCarok.transform.position = data.playerCarPosition;
            Singleton<ReferanceManager>.instance.FPSplayer.transform.position = data.playerPosition;
            Singleton<ReferanceManager>.instance.offroadTruck.transform.position = data.offroadTruckPosition;
        
            Singleton<ReferanceManager>.instance.offroadTruck.transform.rotation = data.offroadTruckRotation;
            // The saved active bag replaces the value the replay loops left behind.
            currentBag = data.currentBag;
            Singleton<ReferanceManager>.Instance.bag1.GetComponent<CarBag>().bagNumber = data.bg1Number;
            Singleton<ReferanceManager>.Instance.bag2.GetComponent<CarBag>().bagNumber = data.bg2Number;
            Singleton<ReferanceManager>.Instance.bag3.GetComponent<CarBag>().bagNumber = data.bg3Number;

            Singleton<ReferanceManager>.Instance.bag4.GetComponent<CarBag>().bagNumber = data.bg4Number;
            Singleton<ReferanceManager>.Instance.bag5.GetComponent<CarBag>().bagNumber = data.bg5Number;
            Singleton<ReferanceManager>.Instance.bag6.GetComponent<CarBag>().bagNumber = data.bg6Number;

            Singleton<ReferanceManager>.Instance.bag1.transform.GetChild(0).gameObject.SetActive(data.isBg0NumberOn);
            Singleton<ReferanceManager>.Instance.bag2.transform.GetChild(0).gameObject.SetActive(data.isBg1NumberOn);
            Singleton<ReferanceManager>.Instance.bag3.transform.GetChild(0).gameObject.SetActive(data.isBg2NumberOn);

            Singleton<ReferanceManager>.Instance.bag4.transform.GetChild(0).gameObject.SetActive(data.isBg3NumberOn);
            Singleton<ReferanceManager>.Instance.bag5.transform.GetChild(0).gameObject.SetActive(data.isBg4NumberOn);
            Singleton<ReferanceManager>.Instance.bag6.transform.GetChild(0).gameObject.SetActive(data.isBg5NumberOn);

            Singleton<ReferanceManager>.Instance.bag1.transform.GetChild(1).gameObject.SetActive(data.isBox0NumberOn);
            Singleton<ReferanceManager>.Instance.bag2.transform.GetChild(1).gameObject.SetActive(data.isBox1NumberOn);
            Singleton<ReferanceManager>.Instance.bag3.transform.GetChild(1).gameObject.SetActive(data.isBox2NumberOn);

            Singleton<ReferanceManager>.Instance.bag4.transform.GetChild(1).gameObject.SetActive(data.isBox3NumberOn);
            Singleton<ReferanceManager>.Instance.bag5.transform.GetChild(1).gameObject.SetActive(data.isBox4NumberOn);
            Singleton<ReferanceManager>.Instance.bag6.transform.GetChild(1).gameObject.SetActive(data.isBox5NumberOn);

            isPlayerHaveBag = data.isPlayerHaveBag;
            // A saved carry state shows the hands-with-box model in place of the arms.
            if (data.isPlayerHoldCarBox)
            {
                Singleton<ReferanceManager>.instance.playerArms.SetActive(false);
                Singleton<ReferanceManager>.instance.handsWithBox.SetActive(true);
                Singleton<StealManager>.instance.isPlayerHoldCarBox = true;

            }
        }
        else
        {
            // Older format: only trunk 0 exists, and only three seats and the player's pose are
            // restored.
            SaveableItems data = Singleton<ReferanceManager>.instance.saveAndLoad.GetComponent<SaveAndLoadData>().LoadData("firstSave");
            if (data == null)
            {
                return;
            }
            foreach (string content in data.itemsCarTrunk)
            {
                int index = int.Parse(content.Substring(content.IndexOf('_') + 1));
                StealableItem item = Singleton<ReferanceManager>.instance.stealableItem[index];
                DiractFillCarTrunk(item.key, item.gameObject, item.itemWaight, item.isShowable, item.itemIcon, item.price, item.ItemName, 0);
            }
            foreach (string content in data.itemsInBag0)
            {
                int index = int.Parse(content.Substring(content.IndexOf('_') + 1));
                currentBag = 0;
                StealableItem item = Singleton<ReferanceManager>.instance.stealableItem[index];
                StealItem(item.key, item.gameObject, item.itemWaight, item.isShowable, item.itemIcon, item.price, item.ItemName);

            }
            foreach (string content in data.itemsInBag1)
            {
                int index = int.Parse(content.Substring(content.IndexOf('_') + 1));
                currentBag = 1;
                StealableItem item = Singleton<ReferanceManager>.instance.stealableItem[index];
                StealItem(item.key, item.gameObject, item.itemWaight, item.isShowable, item.itemIcon, item.price, item.ItemName);
            }
            foreach (string content in data.itemsInBag2)
            {
                int index = int.Parse(content.Substring(content.IndexOf('_') + 1));
                currentBag = 2;
                StealableItem item = Singleton<ReferanceManager>.instance.stealableItem[index];
                StealItem(item.key, item.gameObject, item.itemWaight, item.isShowable, item.itemIcon, item.price, item.ItemName);
            }
            foreach (string content in data.itemsCarBox)
            {
                int index = int.Parse(content.Substring(content.IndexOf('_') + 1));
                StealableItem item = Singleton<ReferanceManager>.instance.stealableItem[index];
                DiractFillCarBox(item.key, item.gameObject, item.itemWaight, item.isShowable, item.itemIcon, item.price, item.ItemName);
            }
            foreach (string content in data.allStoleCash)
            {
                int index = int.Parse(content.Substring(content.IndexOf('_') + 1));
                StealableItem item = Singleton<ReferanceManager>.instance.stealableItem[index];
                item.gameObject.SetActive(false);
            }
            foreach (string content in data.allSoldItems)
            {
                int index = int.Parse(content.Substring(content.IndexOf('_') + 1));
                StealableItem item = Singleton<ReferanceManager>.instance.stealableItem[index];
                item.gameObject.SetActive(false);
                allSold.Add(content);
            }
            Singleton<LevelManager>.instance.totalMoney = data.cash;
            Singleton<LevelManager>.instance.IshouseBaught = data.isHouseBaught;
            Singleton<ReferanceManager>.instance.carDrive.transform.position = data.playerCarPosition;
            Singleton<ReferanceManager>.instance.carDrive.transform.rotation = data.playerCarPRotation;
            Singleton<ReferanceManager>.instance.newCarok.transform.rotation = data.playerCarPRotation;
            Singleton<ReferanceManager>.instance.newCarok.transform.position = data.playerCarPosition;
            Singleton<ReferanceManager>.instance.FPSplayer.transform.position = data.playerPosition;
            currentBag = data.currentBag;
            Singleton<ReferanceManager>.Instance.bag1.GetComponent<CarBag>().bagNumber = data.bg1Number;
            Singleton<ReferanceManager>.Instance.bag2.GetComponent<CarBag>().bagNumber = data.bg2Number;
            Singleton<ReferanceManager>.Instance.bag3.GetComponent<CarBag>().bagNumber = data.bg3Number;

            Singleton<ReferanceManager>.Instance.bag1.transform.GetChild(0).gameObject.SetActive(data.isBg0NumberOn);
            Singleton<ReferanceManager>.Instance.bag2.transform.GetChild(0).gameObject.SetActive(data.isBg1NumberOn);
            Singleton<ReferanceManager>.Instance.bag3.transform.GetChild(0).gameObject.SetActive(data.isBg2NumberOn);

            isPlayerHaveBag = data.isPlayerHaveBag;
        }
        
        
        
        // Each seat's state follows the bag or box it shows after the load.
        foreach (GameObject seat in new[] { referanceManager.bag1, referanceManager.bag2, referanceManager.bag3, referanceManager.bag4, referanceManager.bag5, referanceManager.bag6 })
        {
            CarBag carBag = seat.GetComponent<CarBag>();
            // A seat counts as empty only when neither its bag child 0 nor its box child 1 is
            // active. For example, child 0 off and child 1 on gives isBag false and isPlaceEmpty
            // false.
            carBag.isBag = seat.transform.GetChild(0).gameObject.activeSelf;
            carBag.isPlaceEmpty = !carBag.isBag && !seat.transform.GetChild(1).gameObject.activeSelf;
        }
    }
    /// <summary>
    /// Restores one object into the car box during a load without any pickup side effects: it is
    /// stacked by key, its weight is added to currentBoxWeight and the object is hidden. Keys 9,
    /// 12, 13 and 15 get the same reparenting as in StealItem.
    /// </summary>
    public void DiractFillCarBox(int key, GameObject go, int weight, bool isShowable, Sprite itemIcon, int price, string ItemName)
    {
        if (key == 9 || key == 12 || key == 13 || key == 15)
        {
            go.transform.SetParent(this.transform.parent.parent);
            go.transform.localScale = new Vector3(1, 1, 1);
        }
        if(itemsCarBox.ContainsKey(key))
        {
            itemsCarBox[key].quantity++;
            itemsCarBox[key].items.Add(go);
        }
        else
        {
            itemsCarBox.Add(key, new Item(go, 1, itemIcon, price, ItemName));
        }
        currentBoxWeight += weight;
        go.SetActive(false);
    }
    /// <summary>
    /// Restores one object into a trunk during a load. It stacks and places the object exactly as
    /// DropAndPlaceItemInCar does, but takes the object from the caller and does not check trunk
    /// capacity. For example, the third object loaded into a trunk sits at z = -7 + 2 * 2 = -3.
    /// </summary>
    public void DiractFillCarTrunk(int key, GameObject go, int weight, bool isShowable, Sprite itemIcon, int price, string ItemName, int trunkNumber)
    {
        if (key == 9 || key == 12 || key == 13 || key == 15)
        {
            go.transform.SetParent(this.transform.parent.parent);
            go.transform.localScale = new Vector3(1, 1, 1);
        }
        if (itemsCarTrunk[trunkNumber].ContainsKey(key))
        {
            itemsCarTrunk[trunkNumber][key].quantity = itemsCarTrunk[trunkNumber][key].quantity + 1;
            itemsCarTrunk[trunkNumber][key].items.Add(go);
        }
        else
        {
            itemsCarTrunk[trunkNumber].Add(key, new Item(go, 1, itemIcon, price, ItemName));
        }
        currentCarTrunkWaight[trunkNumber]++;
        // After the stacking above, the last object in the list is the one just added, so go
        // points to the same object.
        go = itemsCarTrunk[trunkNumber][key].items[itemsCarTrunk[trunkNumber][key].items.Count - 1];
        go.transform.parent = Singleton<ReferanceManager>.instance.CarDikiTrunkForPaceItem[trunkNumber].transform;
        go.GetComponent<BoxCollider>().enabled = false;
        go.GetComponent<Rigidbody>().isKinematic = true;
        go.transform.position = referanceManager.FPSplayer.transform.GetChild(0).position;
        go.layer = LayerMask.NameToLayer("Default");
        go.transform.localPosition = new Vector3(go.GetComponent<StealableItem>().carPosition.x,
            go.GetComponent<StealableItem>().carPosition.y, -7 + (currentCarTrunkWaight[trunkNumber] - 1) * 2);
        go.transform.localScale = go.GetComponent<StealableItem>().carScale;
        go.transform.localRotation = Quaternion.Euler(go.GetComponent<StealableItem>().carRotation);
        go.SetActive(true);
        isShownItemPlaceEmpty = true;
        Singleton<ReferanceManager>.Instance.playerArms.SetActive(true);
        referanceManager.showableItemHand.SetActive(false);
        // The hand state is cleared here too, so a load never leaves a trunk item marked as held;
        // LoadData fills the trunks before the bags for that reason.
        itemsInBag[currentBag].Remove(shownItemKey);
        Singleton<ReferanceManager>.instance.dropShownItemBtn.SetActive(false);
        Singleton<ReferanceManager>.instance.CarDikiTrunkForPaceItem[0].GetComponent<BoxCollider>().enabled = false;
        Singleton<ReferanceManager>.instance.CarDikiTrunkForPaceItem[1].GetComponent<BoxCollider>().enabled = false;
    }

    /// <summary>
    /// Moves the held item from the bag onto the pawn-shop table and opens its sale preview. Unlike
    /// a trunk placement, the object keeps a live collider and physics. It becomes
    /// showableItemInPawn and its bag entry is removed before SaleBtnclick runs; for keys 0, 11 and
    /// 37, SaleBtnclick previews showableItemInPawn.
    /// </summary>
    public void PlaceShowAbleItemInPawnShop()
    {
        if (itemsInBag[currentBag].ContainsKey(shownItemKey))
        {
            GameObject go = itemsInBag[currentBag][shownItemKey].items[itemsInBag[currentBag][shownItemKey].items.Count-1];
            go.transform.parent = Singleton<ReferanceManager>.instance.showableItemParentPawn.transform;
            go.GetComponent<BoxCollider>().enabled = true;
            go.GetComponent<Rigidbody>().isKinematic = false;
            go.transform.position = referanceManager.FPSplayer.transform.GetChild(0).position;
            go.layer = LayerMask.NameToLayer("Default");
            // Keys 0 and 37 each get their own table pose; every other key shares the third pose.
            if (shownItemKey == 0)
            {
                go.transform.localPosition = new Vector3(-.417f, -0.054f, 0f);
                go.transform.localScale = new Vector3(.7385901f, 0.7385901f, 0.7385901f);
                go.transform.localRotation = Quaternion.Euler(new Vector3(0f, 0f, 90f));
            }
            else if(shownItemKey == 37)
            {
                go.transform.localPosition = new Vector3(-0f, -0f, 1.5f);
                go.transform.localScale = new Vector3(.7385901f, 0.7385901f, 0.7385901f);
                go.transform.localRotation = Quaternion.Euler(new Vector3(270f, 0f, 0f));
            }
            else
            {
                go.transform.localPosition = new Vector3(0f, -.07f, 0.0811f);
                go.transform.localScale = new Vector3(0.2935227f, 0.2474905f, 0.090438f);
                go.transform.localRotation = Quaternion.Euler(new Vector3(90f, 90f, 0f));
            }
       
            go.SetActive(true);
            isShownItemPlaceEmpty = true;
            Singleton<ReferanceManager>.Instance.playerArms.SetActive(true);
            referanceManager.showableItemHand.SetActive(false);
            showableItemInPawn = go;
            itemsInBag[currentBag].Remove(shownItemKey);
            Singleton<ReferanceManager>.instance.dropShownItemBtn.SetActive(false);
            SaleBtnclick(shownItemKey, false);
            Singleton<ReferanceManager>.instance.CarDikiTrunkForPaceItem[0].GetComponent<BoxCollider>().enabled = false;
            Singleton<ReferanceManager>.instance.CarDikiTrunkForPaceItem[1].GetComponent<BoxCollider>().enabled = false;
        }
        
    }
    /// <summary>
    /// Entry point for an object set on the table from elsewhere: it becomes the table item and its
    /// sale preview opens.
    /// </summary>
    public void ThingPlacedOnTable(GameObject go, int key)
    {
        showableItemInPawn = go;
        SaleBtnclick(key, false);
    }
    /// <summary>
    /// Rebuilds the inventory rows as a sale list, with the fourth button selling instead of
    /// dropping, and sets the "IsplayerSell" flag in PlayerPrefs. Bag rows are reused and trimmed
    /// to the bag's entry count as in onInventoryBtnClick.
    /// </summary>
    public void OnSaleBtnClickPawnShop()
    {
        PlayerPrefs.SetInt("IsplayerSell", 1);
        int i = 0;
        print("okk");
        for (int j = itemsInBag[currentBag].Count; j < referanceManager.inventoryButtonParent.transform.childCount; j++)
        {
            Destroy(referanceManager.inventoryButtonParent.transform.GetChild(j).gameObject);
        }
        GameObject childLayout;
        foreach (KeyValuePair<int, Item> item in itemsInBag[currentBag])
        {
            if (i < referanceManager.inventoryButtonParent.transform.childCount)
            {
                childLayout = referanceManager.inventoryButtonParent.transform.GetChild(i).gameObject;
            }
            else
            {
                childLayout = Instantiate(referanceManager.inventoryButtonLayout);
                childLayout.transform.SetParent(referanceManager.inventoryButtonParent.transform);
            }

            childLayout.transform.GetChild(3).GetComponent<Image>().sprite = Singleton<ReferanceManager>.instance.saleBtn;


            i++;
            childLayout.transform.localScale = new Vector3(1, 1, 1);
            childLayout.transform.GetChild(0).GetComponent<Image>().sprite = item.Value.itemIcon;
            childLayout.transform.GetChild(0).GetComponent<Button>().onClick.RemoveAllListeners();
            childLayout.transform.GetChild(0).GetComponent<Button>().onClick.AddListener(() =>
            {
                ShowItemInfo(item.Key);
            });
            childLayout.transform.GetChild(1).GetComponent<Text>().text = item.Value.itemName;
            childLayout.transform.GetChild(2).GetComponent<Text>().text = item.Value.quantity.ToString();
            childLayout.transform.GetChild(3).GetComponent<Button>().onClick.RemoveAllListeners();
            childLayout.transform.GetChild(3).GetComponent<Button>().onClick.AddListener(() =>
            {
                SaleBtnclick(item.Key, false);
            });
            print("aaaaaaaa");
        }
        //itemsCarBox
        if (Singleton<StealManager>.Instance.TotalItemsInCarBox() > 0 && Singleton<StealManager>.Instance.isPlayerHoldCarBox)
        {
            print("o_k_k");
            foreach (KeyValuePair<int, Item> item in itemsCarBox)
            {


                childLayout = Instantiate(referanceManager.inventoryButtonLayout);
                childLayout.transform.SetParent(referanceManager.inventoryButtonParent.transform);
                // The new row's local z is reset to 0, keeping its x and y.
                childLayout.transform.localPosition = new Vector3(childLayout.transform.localPosition.x, childLayout.transform.localPosition.y, 0);


                childLayout.transform.GetChild(3).GetComponent<Image>().sprite = Singleton<ReferanceManager>.instance.saleBtn;


                i++;
                childLayout.transform.localScale = new Vector3(1, 1, 1);
                childLayout.transform.GetChild(0).GetComponent<Image>().sprite = item.Value.itemIcon;
                childLayout.transform.GetChild(0).GetComponent<Button>().onClick.RemoveAllListeners();
                childLayout.transform.GetChild(0).GetComponent<Button>().onClick.AddListener(() =>
                {
                    ShowItemInfo(item.Key);
                });
                childLayout.transform.GetChild(1).GetComponent<Text>().text = item.Value.itemName;
                childLayout.transform.GetChild(2).GetComponent<Text>().text = item.Value.quantity.ToString();
                childLayout.transform.GetChild(3).GetComponent<Button>().onClick.RemoveAllListeners();
                childLayout.transform.GetChild(3).GetComponent<Button>().onClick.AddListener(() =>
                {
                    SaleBtnclick(item.Key, true);
                });
                print("o_k_k_lll");
            }
        }
        
        // The panel opens and the game pauses when either list has something to sell; otherwise
        // the controls are restored and the pause is released.
        if (itemsInBag[currentBag].Count > 0 || (Singleton<StealManager>.Instance.TotalItemsInCarBox() > 0 && Singleton<StealManager>.Instance.isPlayerHoldCarBox))
        {
            Singleton<ReferanceManager>.instance.levelManager.CallTogglePause(true);
            referanceManager.inventoryPanel.SetActive(true);
            Singleton<ReferanceManager>.instance.mniMap.SetActive(false);
            Singleton<ReferanceManager>.instance.playerControles.SetActive(false);
            Singleton<ReferanceManager>.instance.crossHair.GetComponent<Image>().enabled = false;
        }
        else
        {
            referanceManager.inventoryPanel.SetActive(false);
            Singleton<ReferanceManager>.instance.mniMap.SetActive(true);
            Singleton<ReferanceManager>.instance.playerControles.SetActive(true);
            Singleton<ReferanceManager>.instance.mniMap.SetActive(true);
            Singleton<ReferanceManager>.instance.crossHair.GetComponent<Image>().enabled = true;
            Singleton<ReferanceManager>.instance.levelManager.CallTogglePause(false);
        }

    }

    /// <summary>
    /// Opens the sale preview for one item. Keys 0, 11 and 37 preview showableItemInPawn with a
    /// quantity of "1"; other keys preview the first object of their box or bag stack with that
    /// stack's quantity. The sell button is rebound to saleFromPanal for this key, and
    /// currentSellId records the key for onBackBtnClick.
    /// </summary>
    public void SaleBtnclick(int key, bool isBox)
    {
        PlayerPrefs.SetInt("IsplayerSell", 1);
        Singleton<ReferanceManager>.instance.mainCanvas.GetComponent<Canvas>().renderMode = RenderMode.WorldSpace;
        Singleton<ReferanceManager>.instance.infoPanelCamera.GetComponent<Camera>().enabled = true;
        GameObject preview;
        if(key == 0 || key == 11 || key== 37)
        {
            preview = Instantiate(showableItemInPawn, Vector3.zero, Quaternion.identity, Singleton<ReferanceManager>.instance.InfoObjectParent.transform);
            Singleton<ReferanceManager>.instance.InfoPanel.transform.GetChild(1).GetComponent<Text>().text = "1";
            
        }
        else if (isBox)
        {
            preview = Instantiate(itemsCarBox[key].items[0], Vector3.zero, Quaternion.identity, Singleton<ReferanceManager>.instance.InfoObjectParent.transform);
            Singleton<ReferanceManager>.instance.InfoPanel.transform.GetChild(1).GetComponent<Text>().text = itemsCarBox[key].quantity.ToString();
        }
        else
        {
            preview = Instantiate(itemsInBag[currentBag][key].items[0], Vector3.zero, Quaternion.identity, Singleton<ReferanceManager>.instance.InfoObjectParent.transform);
           

            Singleton<ReferanceManager>.instance.InfoPanel.transform.GetChild(1).GetComponent<Text>().text = itemsInBag[currentBag][key].quantity.ToString();
        }
        preview.layer = LayerMask.NameToLayer("Default");
        preview.GetComponent<Rigidbody>().isKinematic = true;
        // Table items use fixed offsets and a parent scale of 5; all other items use their
        // StealableItem infoPosition and infoScale.
        if (key == 0 || key == 11 || key == 37)
        {
            if(key == 0)
            {
                preview.transform.localPosition = new Vector3(0,.42f,0);
            }
            else if (key == 37)
            {
                preview.transform.localPosition = new Vector3(0, -.61f, 0);
            }
            else
            {
                preview.transform.localPosition = Vector3.zero;
            }
            Singleton<ReferanceManager>.instance.InfoObjectParent.transform.localScale = new Vector3(5, 5, 5);
        }
        else
        {
            preview.transform.localPosition = preview.GetComponent<StealableItem>().infoPosition;
            Singleton<ReferanceManager>.instance.InfoObjectParent.transform.localScale = preview.GetComponent<StealableItem>().infoScale;
        }
        
        preview.transform.localRotation = Quaternion.Euler(preview.GetComponent<StealableItem>().infoRotation);
        Singleton<ReferanceManager>.instance.InfoPanel.transform.GetChild(0).GetComponent<Text>().text = preview.GetComponent<StealableItem>().ItemName;
        Singleton<ReferanceManager>.instance.InfoPanel.transform.GetChild(2).GetComponent<Text>().text = preview.GetComponent<StealableItem>().price.ToString() + "$";
        // Listeners are cleared first so the sell button only sells the key shown now, not every
        // key previewed before.
        Singleton<ReferanceManager>.instance.saleButtonPawn.GetComponent<Button>().onClick.RemoveAllListeners();
        Singleton<ReferanceManager>.instance.saleButtonPawn.GetComponent<Button>().onClick.AddListener(() =>
        {
            saleFromPanal(key, isBox);
        });
        currentSellId = key;
        Singleton<ReferanceManager>.instance.saleButtonPawn.SetActive(true);
        Singleton<ReferanceManager>.instance.InfoPanel.SetActive(true);
        preview.SetActive(true);
        canRotateinfoObjectParent = true;
        
    }
    /// <summary>
    /// Sells one unit of the previewed item and adds its price to the cash. Each sale records the
    /// sold object's uniqueKey in allSold and an icon-and-name entry in itemList. A table item, or
    /// the last unit of a stack, closes the preview; when more units remain, the panel stays open
    /// with the lower count.
    /// </summary>
    public void saleFromPanal(int key, bool isBox)
    {
        GameObject go;
        // Table keys 0, 11 and 37 sell showableItemInPawn itself; no bag or box weight changes for
        // these keys.
        if(key == 0 || key==11 || key==37)
        {
            allSold.Add(showableItemInPawn.GetComponent<StealableItem>().uniqueKey);
            GameObject item = showableItemInPawn;
            CurrentSoldItems soldItem = new CurrentSoldItems();
            soldItem.image = item.GetComponent<StealableItem>().itemIcon;
            soldItem.name = item.GetComponent<StealableItem>().ItemName;
            itemList.Add(soldItem);
            Singleton<LevelManager>.instance.AddCash(showableItemInPawn.GetComponent<StealableItem>().price);
            Destroy(showableItemInPawn);
            onBackBtnClick();
        }
        else
        {
            if (isBox)
            {
                if (itemsCarBox.ContainsKey(key))
                {
                    // With more than one unit, the quantity drops first and the object at the new
                    // quantity is removed from the list, which is the last one. For example,
                    // quantity 3 becomes 2 and RemoveAt(2) drops the third object. The object
                    // destroyed is the stealableItem found from the index after '_' in its
                    // uniqueKey.
                    if (itemsCarBox[key].quantity > 1)
                    {
                        Singleton<LevelManager>.instance.AddCash(itemsCarBox[key].items[0].GetComponent<StealableItem>().price);
                        allSold.Add(itemsCarBox[key].items[itemsCarBox[key].items.Count - 1].GetComponent<StealableItem>().uniqueKey);
                        string uKey = itemsCarBox[key].items[itemsCarBox[key].items.Count - 1].GetComponent<StealableItem>().uniqueKey;

                        GameObject item = itemsCarBox[key].items[itemsCarBox[key].items.Count - 1];
                        CurrentSoldItems soldItem = new CurrentSoldItems();
                        soldItem.image = item.GetComponent<StealableItem>().itemIcon;
                        soldItem.name = item.GetComponent<StealableItem>().ItemName;
                        itemList.Add(soldItem);

                        itemsCarBox[key].quantity = itemsCarBox[key].quantity - 1;
                        int itemIndex = int.Parse(uKey.Substring(uKey.IndexOf('_') + 1));
                        go = Singleton<ReferanceManager>.instance.stealableItem[itemIndex].gameObject;
                        itemsCarBox[key].items.RemoveAt(itemsCarBox[key].quantity);
                       
                        Singleton<ReferanceManager>.instance.InfoPanel.transform.GetChild(1).GetComponent<Text>().text = itemsCarBox[key].quantity.ToString();
                        DestroyImmediate(go);
                        // The subtracted weight is read from the stack's first object, which is
                        // still present after the removal.
                        currentBoxWeight = currentBoxWeight - itemsCarBox[key].items[0].GetComponent<StealableItem>().itemWaight;
                        
                    }
                    else
                    {
                        Singleton<LevelManager>.instance.AddCash(itemsCarBox[key].items[0].GetComponent<StealableItem>().price);
                        allSold.Add(itemsCarBox[key].items[itemsCarBox[key].items.Count - 1].GetComponent<StealableItem>().uniqueKey);

                        GameObject item = itemsCarBox[key].items[itemsCarBox[key].items.Count - 1];
                        CurrentSoldItems soldItem = new CurrentSoldItems();
                        soldItem.image = item.GetComponent<StealableItem>().itemIcon;
                        soldItem.name = item.GetComponent<StealableItem>().ItemName;
                        itemList.Add(soldItem);

                        currentBoxWeight = currentBoxWeight - itemsCarBox[key].items[0].GetComponent<StealableItem>().itemWaight;
                        Destroy(itemsCarBox[key].items[itemsCarBox[key].items.Count - 1]);
                        itemsCarBox.Remove(key);
                        OnSaleBtnClickPawnShop();
                        onBackBtnClick();


                    }
                }
            }
            else
            {
                // Bag sales follow the same steps as box sales, applied to the current bag and its
                // weight.
                if (itemsInBag[currentBag].ContainsKey(key))
                {
                    if (itemsInBag[currentBag][key].quantity > 1)
                    {
                        Singleton<LevelManager>.instance.AddCash(itemsInBag[currentBag][key].items[0].GetComponent<StealableItem>().price);
                        allSold.Add(itemsInBag[currentBag][key].items[itemsInBag[currentBag][key].items.Count - 1].GetComponent<StealableItem>().uniqueKey);
                        string uKey = itemsInBag[currentBag][key].items[itemsInBag[currentBag][key].items.Count - 1].GetComponent<StealableItem>().uniqueKey;

                        GameObject item = itemsInBag[currentBag][key].items[itemsInBag[currentBag][key].items.Count - 1];
                        CurrentSoldItems soldItem = new CurrentSoldItems();
                        soldItem.image = item.GetComponent<StealableItem>().itemIcon;
                        soldItem.name = item.GetComponent<StealableItem>().ItemName;
                        itemList.Add(soldItem);

                        itemsInBag[currentBag][key].quantity = itemsInBag[currentBag][key].quantity - 1;
                        int itemIndex = int.Parse(uKey.Substring(uKey.IndexOf('_') + 1));
                        go = Singleton<ReferanceManager>.instance.stealableItem[itemIndex].gameObject;
                        itemsInBag[currentBag][key].items.RemoveAt(itemsInBag[currentBag][key].quantity);
                        Singleton<ReferanceManager>.instance.InfoPanel.transform.GetChild(1).GetComponent<Text>().text = itemsInBag[currentBag][key].quantity.ToString();
                        DestroyImmediate(go);
                        currentBagWeight[currentBag] = currentBagWeight[currentBag] - itemsInBag[currentBag][key].items[0].GetComponent<StealableItem>().itemWaight;
                    }
                    else
                    {
                        Singleton<LevelManager>.instance.AddCash(itemsInBag[currentBag][key].items[0].GetComponent<StealableItem>().price);
                        allSold.Add(itemsInBag[currentBag][key].items[itemsInBag[currentBag][key].items.Count - 1].GetComponent<StealableItem>().uniqueKey);

                        GameObject item = itemsInBag[currentBag][key].items[itemsInBag[currentBag][key].items.Count - 1];
                        CurrentSoldItems soldItem = new CurrentSoldItems();
                        soldItem.image = item.GetComponent<StealableItem>().itemIcon;
                        soldItem.name = item.GetComponent<StealableItem>().ItemName;
                        itemList.Add(soldItem);

                        currentBagWeight[currentBag] = currentBagWeight[currentBag] - itemsInBag[currentBag][key].items[0].GetComponent<StealableItem>().itemWaight;
                        Destroy(itemsInBag[currentBag][key].items[itemsInBag[currentBag][key].items.Count - 1]);
                        itemsInBag[currentBag].Remove(key);
                        OnSaleBtnClickPawnShop();
                        onBackBtnClick();

                    }
                }
            }
        }
        // The pawn shop's progress bar reads the count of all items sold.
        PlayerPrefs.SetInt("totalSellItem", allSold.Count);
        // Refreshes the bag gauge after the weight change.
        CheckBagFilling();
    }

    

        /// <summary>
        /// Forwards to the AdManager_InGame found in Start.
        /// </summary>
        public void LoadAd()
        {
            inGamePlace.LoadAd();
        print("ssaf1");
        }
    /// <summary>
    /// Forwards to the AdManager_InGame found in Start.
    /// </summary>
    public void ShowAd()
    {
        inGamePlace.ShowAd();
        print("ssaf11");
    }
    }
