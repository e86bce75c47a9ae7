using UnityEngine;

/// <summary>
/// An item the player can steal. key groups items of one kind; uniqueKey is "name_index", where
/// index is the item's place in ReferanceManager.stealableItem, so a save can find it again.
/// </summary>
public class StealableItem : MonoBehaviour
{
    public int key;
    public string uniqueKey;
    public int itemWaight;
    public bool isShowable;
    public Sprite itemIcon;
    public int price;
    public string ItemName;

    [Header("Pose in hand")]
    public Vector3 position;
    public Vector3 rotation;
    public Vector3 scale = Vector3.one;
    [Header("Pose in the info panel")]
    public Vector3 infoPosition;
    public Vector3 infoRotation;
    public Vector3 infoScale = Vector3.one;
    [Header("Pose in the car trunk")]
    public Vector3 carPosition;
    public Vector3 carRotation;
    public Vector3 carScale = Vector3.one;
    [Header("Pose in the world")]
    public Vector3 currentScale = Vector3.one;

    void Awake()
    {
        if (string.IsNullOrEmpty(uniqueKey))
        {
            uniqueKey = name + "_" + System.Array.IndexOf(Singleton<ReferanceManager>.Instance.stealableItem, this);
        }
    }

    public void PickUpItem()
    {
        Singleton<StealManager>.Instance.StealItem(key, gameObject, itemWaight, isShowable, itemIcon, price, ItemName);
    }
}
