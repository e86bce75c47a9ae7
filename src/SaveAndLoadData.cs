/*
 * Saves and restores the game as one JSON string in PlayerPrefs. SaveData turns each item
 * container into a flat list of StealableItem.uniqueKey strings and copies them, with the other
 * passed state, into a SaveableItems1. It then writes that under the given key and sets the global
 * isGameSave and version_1 flags. LoadData reads a stored string as the older SaveableItems shape
 * and LoadData_1 reads it as SaveableItems1; each returns null when the key is absent. The static
 * constructor registers LitJson converters so float, Vector3 and Quaternion fields are written as
 * plain numbers and objects and come back as floats.
 */
using System.Collections.Generic;
using LitJson;
using UnityEngine;

/// <summary>
/// A save of the older format: no trunk 1, seats 4 to 6, box markers, truck or carried box.
/// </summary>
public class SaveableItems
{
    /// <summary>
    /// The item lists hold one uniqueKey per stolen object, not per stack, so a stack of quantity 3
    /// becomes three entries.
    /// </summary>
    public List<string> itemsInBag0 = new List<string>();
    public List<string> itemsInBag1 = new List<string>();
    public List<string> itemsInBag2 = new List<string>();
    public List<string> itemsCarBox = new List<string>();
    public List<string> itemsCarTrunk = new List<string>();
    public List<string> allStoleCash = new List<string>();
    /// <summary>
    /// SaveData puts the caller's own list here, not a copy.
    /// </summary>
    public List<string> allSoldItems = new List<string>();
    public Vector3 playerPosition;
    public Vector3 playerCarPosition;
    public Quaternion playerCarPRotation;
    public int cash;
    public bool isHouseBaught;
    public int currentBag;
    public int bg1Number;
    public int bg2Number;
    public int bg3Number;
    public bool isBg0NumberOn;
    public bool isBg1NumberOn;
    public bool isBg2NumberOn;
    public bool isPlayerHaveBag;
}

/// <summary>
/// A save of the version_1 format.
/// </summary>
public class SaveableItems1 : SaveableItems
{
    public List<string> itemsCarTrunk1 = new List<string>();
    public int bg4Number;
    public int bg5Number;
    public int bg6Number;
    public bool isBg3NumberOn;
    public bool isBg4NumberOn;
    public bool isBg5NumberOn;
    public bool isBox0NumberOn;
    public bool isBox1NumberOn;
    public bool isBox2NumberOn;
    public bool isBox3NumberOn;
    public bool isBox4NumberOn;
    public bool isBox5NumberOn;
    public Vector3 offroadTruckPosition;
    public Quaternion offroadTruckRotation;
    public bool isPlayerHoldCarBox;
}

/// <summary>
/// Stores the game as JSON in PlayerPrefs under the given key. Each container's items are kept as
/// lists of their uniqueKey.
/// </summary>
public class SaveAndLoadData : MonoBehaviour
{
    /// <summary>
    /// Runs once before the class is first used, so the converters are in place before SaveData or
    /// either load method calls JsonMapper. They are registered on LitJson's static JsonMapper, so
    /// they also apply to every other JsonMapper call in the program.
    /// </summary>
    static SaveAndLoadData()
    {
        // Positions and rotations are written as their components alone.
        JsonMapper.RegisterExporter<float>((value, writer) => writer.Write(value));
        JsonMapper.RegisterExporter<Vector3>((value, writer) => WriteObject(writer, "x", value.x, "y", value.y, "z", value.z));
        JsonMapper.RegisterExporter<Quaternion>((value, writer) => WriteObject(writer, "x", value.x, "y", value.y, "z", value.z, "w", value.w));
        // JSON numbers are read back as double, or as int when they have no fraction. Both
        // importers are needed for float fields: a stored 0.5 and a stored 2 both load as floats.
        JsonMapper.RegisterImporter<double, float>(value => (float)value);
        JsonMapper.RegisterImporter<int, float>(value => value);
    }

    /// <summary>
    /// namesAndValues must alternate a string name and a boxed float. An odd count reads past the
    /// end, and a boxed double or int fails the float unbox. For a Vector3 (1, 2, 3) it writes one
    /// object with x, y and z in that order.
    /// </summary>
    static void WriteObject(JsonWriter writer, params object[] namesAndValues)
    {
        writer.WriteObjectStart();
        for (int i = 0; i < namesAndValues.Length; i += 2)
        {
            writer.WritePropertyName((string)namesAndValues[i]);
            writer.Write((float)namesAndValues[i + 1]);
        }
        writer.WriteObjectEnd();
    }

    /// <summary>
    /// itemsInBag needs at least three dictionaries, and only entries 0 to 2 are saved. Every
    /// GameObject in these containers and in allStoleCash must have a StealableItem, since its
    /// uniqueKey is read without a null check.
    /// </summary>
    public void SaveData(Dictionary<int, Item>[] itemsInBag, Dictionary<int, Item> itemsCarBox, Dictionary<int, Item> itemsCarTrunk, List<GameObject> allStoleCash, List<string> allSold, Vector3 playerPosition, Vector3 playerCarPosition, Quaternion playerCarPRotation, int cash, bool isHouseBaught, string key, int currentBag, int bg1Number, int bg2Number, int bg3Number, bool isBg0NumberOn, bool isBg1NumberOn, bool isBg2NumberOn, bool isPlayerHaveBag,
        int bg4Number, int bg5Number, int bg6Number, bool isBg3NumberOn, bool isBg4NumberOn, bool isBg5NumberOn, bool isBox0NumberOn, bool isBox1NumberOn, bool isBox2NumberOn, bool isBox3NumberOn, bool isBox4NumberOn, bool isBox5NumberOn, Vector3 offroadTruckPosition, Quaternion offroadTruckRotation, bool isPlayerHoldCarBox, Dictionary<int, Item> itemsCarTrunk1)
    {
        SaveableItems1 data = new SaveableItems1();
        data.itemsInBag0 = UniqueKeys(itemsInBag[0]);
        data.itemsInBag1 = UniqueKeys(itemsInBag[1]);
        data.itemsInBag2 = UniqueKeys(itemsInBag[2]);
        data.itemsCarBox = UniqueKeys(itemsCarBox);
        data.itemsCarTrunk = UniqueKeys(itemsCarTrunk);
        data.itemsCarTrunk1 = UniqueKeys(itemsCarTrunk1);
        foreach (GameObject cash1 in allStoleCash)
        {
            data.allStoleCash.Add(cash1.GetComponent<StealableItem>().uniqueKey);
        }
        data.allSoldItems = allSold;
        data.playerPosition = playerPosition;
        data.playerCarPosition = playerCarPosition;
        data.playerCarPRotation = playerCarPRotation;
        data.cash = cash;
        data.isHouseBaught = isHouseBaught;
        data.currentBag = currentBag;
        data.bg1Number = bg1Number;
        data.bg2Number = bg2Number;
        data.bg3Number = bg3Number;
        data.bg4Number = bg4Number;
        data.bg5Number = bg5Number;
        data.bg6Number = bg6Number;
        data.isBg0NumberOn = isBg0NumberOn;
        data.isBg1NumberOn = isBg1NumberOn;
        data.isBg2NumberOn = isBg2NumberOn;
        data.isBg3NumberOn = isBg3NumberOn;
        data.isBg4NumberOn = isBg4NumberOn;
        data.isBg5NumberOn = isBg5NumberOn;
        data.isBox0NumberOn = isBox0NumberOn;
        data.isBox1NumberOn = isBox1NumberOn;
        data.isBox2NumberOn = isBox2NumberOn;
        data.isBox3NumberOn = isBox3NumberOn;
        data.isBox4NumberOn = isBox4NumberOn;
        data.isBox5NumberOn = isBox5NumberOn;
        data.isPlayerHaveBag = isPlayerHaveBag;
        data.offroadTruckPosition = offroadTruckPosition;
        data.offroadTruckRotation = offroadTruckRotation;
        data.isPlayerHoldCarBox = isPlayerHoldCarBox;
        // The new string replaces whatever was under key; nothing from an earlier save is merged.
        PlayerPrefs.SetString(key, JsonMapper.ToJson(data));
        // These two flags are stored under fixed names, so a save under any key sets them for
        // every key.
        PlayerPrefs.SetInt("isGameSave", 1);
        PlayerPrefs.SetInt("version_1", 1);
    }

    /// <summary>
    /// Flattens every stack into one key per GameObject in Item.items and drops the dictionary's
    /// int keys. A stack of two lamps and a stack of one vase give three strings, and an empty
    /// dictionary gives an empty list.
    /// </summary>
    List<string> UniqueKeys(Dictionary<int, Item> items)
    {
        List<string> keys = new List<string>();
        foreach (KeyValuePair<int, Item> item in items)
        {
            foreach (GameObject go in item.Value.items)
            {
                keys.Add(go.GetComponent<StealableItem>().uniqueKey);
            }
        }
        return keys;
    }

    public SaveableItems1 LoadData_1(string key)
    {
        if (!PlayerPrefs.HasKey(key))
            return null;
        return JsonMapper.ToObject<SaveableItems1>(PlayerPrefs.GetString(key));
    }

    /// <summary>
    /// Returns null when nothing is stored under key. Errors JsonMapper raises while parsing are
    /// not caught here and reach the caller.
    /// </summary>
    public SaveableItems LoadData(string key)
    {
        if (!PlayerPrefs.HasKey(key))
            return null;
        return JsonMapper.ToObject<SaveableItems>(PlayerPrefs.GetString(key));
    }
}
