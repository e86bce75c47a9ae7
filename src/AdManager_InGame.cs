/*
 * Routes the in-game interstitial the same way as the game-over manager. The first priority entry
 * picks AdMob, through adManager, or Unity Ads, and each falls back to the other. Start
 * initializes Unity Monetization and asks adManager for the in-game AdMob interstitial.
 * LoadAdMobAds loads an interstitial into this class's own field rather than adManager's.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Monetization;
using UnityEngine.UI;
using GoogleMobileAds.Api;

public class AdManager_InGame : MonoBehaviour
{
    private bool unity_TestMode = false;
    private InterstitialAd interstitial;
    public List<string> adsPriority = new List<string>();

    private string unity_GameId = "YOUR_UNITY_GAME_ID";
    public string Unity_placementId = "InGamePlacement";
    public static AdManager_InGame Instance
    {
        get; set;
    }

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
        adManager.Instance.LoadAd_InGame();
    }

 
    void Update()
    {

    }
    /// <summary>
    /// Appends, so entries from an earlier call stay ahead of the new ones; the second loop prints
    /// the first list.Count entries of the combined list.
    /// </summary>
    public void SetPriority(List<string> list)
    {


        for (int i = 0; i < list.Count; i++)
        {
            adsPriority.Add(list[i]);
        }
        for (int i = 0; i < list.Count; i++)
        {
            print(adsPriority[i]);
        }
    }

    public void ShowUnityAd()
    {
        StartCoroutine(ShowAdWhenReady());
    }


    public void LoadAd()
    {
        adManager.Instance.LoadAd_InGame();
    }



    /// <summary>
    /// If the placement is not ready, waits one second once and checks again. If it is still not
    /// ready, AdMob gets a try through adManager, and that call's result is ignored.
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


    public void LoadAdMobAds()
    {
        //loadAdmob
        string adUnitId = "YOUR_ADMOB_TEST_INTERSTITIAL_ID";



        interstitial = new InterstitialAd(adUnitId);
        AdRequest req = new AdRequest.Builder().Build();
        interstitial.LoadAd(req);
    }

    public void ShowAd()
    {
        // JasonDateFromServer's defaults put "unity" first for this placement, so this branch runs
        // only when the remote list starts with "admob".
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
