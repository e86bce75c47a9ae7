/*
 * Fetches a JSON list of cross-promotion entries, downloads the images for the first two, and
 * shows one of them on AdCanvas once both are ready. Awake picks the image suffix from the screen
 * size, and Start requests the list and hands it to Processjson. Processjson builds adData and
 * launches two image coroutines, which fill ad[0] and ad[1] and set their loaded flags. Update
 * polls those flags and calls ShowHouseAd once. currentAd, persisted in PlayerPrefs under
 * houseAdCounter, selects the slot shown, and ClickADBtn advances it after opening the store page.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using LitJson;

public class AdDateFromServer
{
    public string id;
    public string name;
    public string image_url;
    public string value;
    public string desc;
}

public class HouseAdServerData : MonoBehaviour 
{

    public List<AdDateFromServer> adData = new List<AdDateFromServer>();

    public Ad[] ad = new Ad[2];

    private string deviceInfo = "_p.jpg";

    public int currentAd;
    public string url = "https://promo.example/crosspromotion/CrossPromotion.json";
    /// <summary>
    /// Converts pixel size to inches by dividing by dpi and takes the diagonal with Pythagoras,
    /// e.g. 1080x1920 at 400 dpi gives 2.7 by 4.8 inches and a diagonal of about 5.5.
    /// </summary>
    public static float DeviceDiagonalSizeInInches()
    {
        float screenWidth = Screen.width / Screen.dpi;
        float screenHeight = Screen.height / Screen.dpi;
        float diagonalInches = Mathf.Sqrt(Mathf.Pow(screenWidth, 2) + Mathf.Pow(screenHeight, 2));

        Debug.Log("Getting device inches: " + diagonalInches);

        return diagonalInches;
    }

    void Awake()
    {
        // Android screens over 6.5 inches get the "_t.jpg" image variant and everything else gets
        // "_p.jpg"; this runs in Awake so the suffix is set before Processjson appends it.
        if(Application.platform == RuntimePlatform.Android && DeviceDiagonalSizeInInches() > 6.5)
        {
            deviceInfo = "_t.jpg";
        }
        else
        {
            deviceInfo = "_p.jpg";
        }
    }
        
    // Use this for initialization
    IEnumerator Start () 
    {

        // GetInt returns 0 when the key is missing, so the first launch shows ad slot 0.
        currentAd = PlayerPrefs.GetInt("houseAdCounter");

        WWW www = new WWW(url);

        yield return www;

        if(www.error == null)
        {
            print(www.text);
            Processjson(www.text);
        }
        else 
        {
            Debug.Log("ERROR: " + www.error);
        }
        www.Dispose();
    }

    private bool isLoaded;
    private bool isLoaded1;

    void Update()
    {
        // isShow limits the ad to one display per component lifetime, and only after both slots
        // have loaded.
        if(isLoaded && isLoaded1 && !isShow)
        {
            ShowHouseAd();
            isShow = true;
        }
    }

    void Processjson(string data)
    {
        // Expects a top-level JSON array whose elements each carry id, name, image_url, value and
        // desc.
        JsonData jsonData = JsonMapper.ToObject(data);

        print(jsonData.Count);

        for (int i = 0; i < jsonData.Count; i++)
        {
            AdDateFromServer tempData = new AdDateFromServer();

            tempData.id = jsonData[i]["id"].ToString();
            tempData.name = jsonData[i]["name"].ToString();
            // The size suffix is appended to the URL, e.g. a base URL ending in "/game1" becomes
            // "/game1_p.jpg".
            tempData.image_url = jsonData[i]["image_url"].ToString()+deviceInfo;
            tempData.value = jsonData[i]["value"].ToString();
            tempData.desc = jsonData[i]["desc"].ToString();

            adData.Add(tempData);
        }

        DownloadImages();
    }

    /// <summary>
    /// Only the first two entries are used, with one concurrent coroutine per ad slot; the list
    /// needs at least two entries or the index throws.
    /// </summary>
    void DownloadImages()
    {
        StartCoroutine (Start_Downloading (adData[0]));
        StartCoroutine(Start_Downloading1(adData[1]));
    }

    IEnumerator Start_Downloading1(AdDateFromServer obj)
    {
        print("ad image donwload");
        Texture2D texture = new Texture2D (1, 1);
        print(obj.image_url);


        WWW www = new WWW (obj.image_url);
        yield return www;

        if (www.error == null) {
            // LoadImageIntoTexture resizes the 1x1 placeholder texture to the downloaded image's
            // dimensions.
            www.LoadImageIntoTexture (texture);

            Ad tempAd = new Ad ();

            tempAd.id = obj.id;
            tempAd.name = obj.name;
            tempAd.image = Sprite.Create (texture, new Rect (0, 0, texture.width, texture.height), new Vector2 (0.5f, 0.5f));
            tempAd.value = obj.value;
            tempAd.desc = obj.desc;

            ad[1] = tempAd;

            // If either download fails, its flag stays false, so Update never shows the ad.
            isLoaded1 = true;
        }
        else 
        {
            print(www.error);
        }
        www.Dispose();
    }

    IEnumerator Start_Downloading(AdDateFromServer obj)
    {
        print("ad image donwload");
        Texture2D texture = new Texture2D (1, 1);
        print(obj.image_url);


        WWW www = new WWW (obj.image_url);

        yield return www;

        if (www.error == null) {
            www.LoadImageIntoTexture (texture);

            Ad tempAd = new Ad ();

            tempAd.id = obj.id;
            tempAd.name = obj.name;
            tempAd.image = Sprite.Create (texture, new Rect (0, 0, texture.width, texture.height), new Vector2 (0.5f, 0.5f));
            tempAd.value = obj.value;
            tempAd.desc = obj.desc;

            ad[0] = tempAd;

            isLoaded = true;
        }
        else 
        {
            print(www.error);
        }
        www.Dispose();
    }

    public GameObject AdCanvas;

    bool isShow;

    public void ShowHouseAd()
    {
        if (isLoaded && isLoaded1) 
        {
            print (currentAd);
            AdCanvas.transform.GetChild (0).GetComponent<Image> ().sprite = ad [currentAd].image;
            AdCanvas.SetActive (true);
        }
    }

    public void ClickADBtn()
    {
        print (currentAd);
        print(ad.Length);
        Application.OpenURL("market://details?id=" + ad[currentAd].id);

        print("market://details?id=" + ad[currentAd].id);

        // The advanced counter is saved so the next launch shows the next ad; it wraps to 0 at
        // the number of ads downloaded, ad.Length, e.g. 0, 1, 0.
        currentAd++;
        PlayerPrefs.SetInt ("houseAdCounter", currentAd);
        if (currentAd >= ad.Length)
        {
            currentAd = 0;
            PlayerPrefs.SetInt ("houseAdCounter", currentAd);
        }
    }
}
