using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One stack of stolen items of the same key in a bag, the box or a trunk. quantity is kept equal
/// to items.Count.
/// </summary>
public class Item
{
    public List<GameObject> items = new List<GameObject>();
    public int quantity;
    public Sprite itemIcon;
    public int price;
    public string itemName;

    public Item(GameObject item, int quantity, Sprite itemIcon, int price, string itemName)
    {
        items.Add(item);
        this.quantity = quantity;
        this.itemIcon = itemIcon;
        this.price = price;
        this.itemName = itemName;
    }
}

/// <summary>
/// An item sold since the player last left the pawn shop.
/// </summary>
public class CurrentSoldItems
{
    public Sprite image;
    public string name;
}

/// <summary>
/// A cross-promotion banner entry with its downloaded image.
/// </summary>
public class Ad
{
    public string id;
    public string name;
    public Sprite image;
    public string value;
    public string desc;
}
