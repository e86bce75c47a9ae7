/*
 * Shows the game-over interstitial either from AdMob, through the shared adManager, or from Unity
 * Ads. The choice follows the first entry of a priority list that JasonDateFromServer fills
 * through SetPriority. Start initializes Unity Monetization and starts an AdMob load. ShowAd falls
 * back to the other network when the preferred one has nothing ready.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Monetization;
using UnityEngine.UI;
using GoogleMobileAds.Api;

public class AdManager_GameOver : MonoBehaviour
{
    private bool unity_TestMode = false;
    private InterstitialAd interstitial;
    public List<string> adsPriority = new List<string>();

    private string unity_GameId = "YOUR_UNITY_GAME_ID";
    public string Unity_placementId = "GameOver";
    public static AdManager_GameOver Instance
    {
        get; set;
    }

    /// <summary>
    /// Keeps the first instance across scene loads and destroys the GameObject of any later
    /// duplicate.
    /// </summary>
    public void Awake()
    {
        if (Instance == null)
        {
            DontDestroyOnLoad(gameObject);
            Instance = this;
        }
        else if (Instance != this)
        {
            Destroy(gameObject);

        }

       
    }
    void Start()
    {
        Monetization.Initialize(unity_GameId, unity_TestMode);
        adManager.Instance.LoadAd_GameOver();
    }

    // Update is called once per frame
    void Update()
    {

    }
    public void SetPriority(List<string> list)
    {
        for (int i = 0; i < list.Count; i++)
        {
            adsPriority.Add(list[i]);
        }

    }


    /// <summary>
    /// Waits one second at most before falling back to AdMob, and the false return of that fallback
    /// is ignored.
    /// </summary>
    public IEnumerator ShowAdWhenReady()
    {

        if (!Monetization.IsReady(Unity_placementId))
        {
            yield return new WaitForSeconds(1);
        }

        if (Monetization.IsReady(Unity_placementId))
        {
            ShowAdPlacementContent ad = Monetization.GetPlacementContent(Unity_placementId) as ShowAdPlacementContent;

            if (ad != null)
            {
                ad.Show();
            }
        }
        else
        {
            adManager.Instance.ShowAd();
        }
    }




    public void LoadAd()
    {
        adManager.Instance.LoadAd_GameOver();
    }



    public void ShowAd()
    {
        // Needs a filled list, since an empty one makes the index throw; any value other than the
        // two names shows nothing.
        if (adsPriority[0] == "admob")
        {
            if (!adManager.Instance.ShowAd())
            {
                StartCoroutine(ShowAdWhenReady());
            }


        }
        else if (adsPriority[0] == "unity")
        {


            StartCoroutine(ShowAdWhenReady());

        }
    }
}
