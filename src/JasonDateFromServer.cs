/*
 * Fetches ad network priorities for the three placements from a JSON URL and hands each list to
 * its placement manager. Awake builds default lists, then Start downloads the JSON. On success
 * Processjson appends the remote entries and then the defaults before SendDataToAdManagers runs. A
 * failed download sends the defaults alone. The three manager GameObjects are set in the Inspector
 * and must each carry the matching manager component.
 */
using System.Collections;
using System.Collections.Generic;
using LitJson;
using UnityEngine;


/// <summary>
/// Holds one list per placement, built from the server response followed by the defaults, in order
/// of preference.
/// </summary>
[System.Serializable]
public class ADSPriority
{
    public List<string> gameStart_Placement = new List<string>();
    public List<string> inGame_Placement = new List<string>();
    public List<string> gameOver_Placement = new List<string>();
}



public class JasonDateFromServer : MonoBehaviour
{
    
    public GameObject AdManager_gameStart_Placement;

    public GameObject AdManager_inGame_Placement;

    public GameObject AdManager_gameOver_Placement;
    ADSPriority adsPriority = new ADSPriority();
    public string url = "https://ads-config.example/thiefRobbery/thiefRobbery.json";
    public List<string> gameStart_Placement1 = new List<string>();
    public List<string> inGame_Placement1 = new List<string>();
    public List<string> gameOver_Placement1 = new List<string>();

    /// <summary>
    /// Two entries per placement, so the defaults read admob, admob for game start, unity, unity in
    /// game, and admob, admob for game over.
    /// </summary>
    public void Awake()
    {
        for (int i = 0; i < 2; i++)
        {
            gameStart_Placement1.Add("admob");
            inGame_Placement1.Add("unity");
            gameOver_Placement1.Add("admob");

        }
        print(gameStart_Placement1.Count);

    }



    // Start is called before the first frame update

    IEnumerator Start()
    {

        // Yields until the download finishes; a non-null error selects the defaults path.
        WWW www = new WWW(url);
        yield return www;

        if (www.error == null)
        {
            print(www.text);
            Processjson(www.text);
        }
        else
        {
            Debug.Log("ERROR: " + www.error);
            SendDefaultsToAdManagers();
        }
        www.Dispose();
    }

    /// <summary>
    /// For example, a remote gameStart_Placement of ["unity"] becomes unity, admob, admob, so
    /// AdManager_StartGame prefers Unity Ads.
    /// </summary>
    void Processjson(string json)
    {
        // Expects the keys gameStart_Placement, inGame_Placement and gameOver_Placement, each an
        // array of network names. The defaults are appended after the remote entries, so the
        // managers, which read the first entry, follow the remote order.
        JsonData doc = JsonMapper.ToObject(json);

        for(int i=0;i<doc["gameStart_Placement"].Count;i++)
        {
            adsPriority.gameStart_Placement.Add(doc["gameStart_Placement"][i].ToString());
        }
        for (int i = 0; i < doc["inGame_Placement"].Count; i++)
        {
            adsPriority.inGame_Placement.Add(doc["inGame_Placement"][i].ToString());
        }
        for (int i = 0; i < doc["gameOver_Placement"].Count; i++)
        {
            adsPriority.gameOver_Placement.Add(doc["gameOver_Placement"][i].ToString());
        }
        // Copies the defaults into adsPriority; Awake has already filled them.
        ProcessjsonError();

        SendDataToAdManagers();

    }


    /// <summary>
    /// Appends, so calling it twice duplicates the defaults; it sends nothing itself.
    /// </summary>
    public void ProcessjsonError()
    {
       

        for (int i = 0; i < gameStart_Placement1.Count; i++)
        {
            adsPriority.gameStart_Placement.Add(gameStart_Placement1[i]);
        }
        for (int i = 0; i < inGame_Placement1.Count; i++)
        {
            adsPriority.inGame_Placement.Add(inGame_Placement1[i]);
        }
        for (int i = 0; i < gameOver_Placement1.Count; i++)
        {
            adsPriority.gameOver_Placement.Add(gameOver_Placement1[i]);
        }


    }
    /// <summary>
    /// Each manager's SetPriority appends, so these lists land behind anything a manager already
    /// holds.
    /// </summary>
    public void SendDataToAdManagers()
    {
       
        AdManager_gameStart_Placement.GetComponent<AdManager_StartGame>().SetPriority(adsPriority.gameStart_Placement);
        AdManager_inGame_Placement.GetComponent<AdManager_InGame>().SetPriority(adsPriority.inGame_Placement);
        AdManager_gameOver_Placement.GetComponent<AdManager_GameOver>().SetPriority(adsPriority.gameOver_Placement);

    }

    public void SendDefaultsToAdManagers()
    {
        AdManager_gameStart_Placement.GetComponent<AdManager_StartGame>().SetPriority(gameStart_Placement1);
        AdManager_inGame_Placement.GetComponent<AdManager_InGame>().SetPriority(inGame_Placement1);
        AdManager_gameOver_Placement.GetComponent<AdManager_GameOver>().SetPriority(gameOver_Placement1);

    }


    // Update is called once per frame
    void Update()
    {
       

    }
}
