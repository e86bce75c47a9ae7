/*
 * Handles the game-start interstitial, where the first priority entry picks AdMob, through
 * adManager, or Unity Ads. It defines no Awake. Its Unity path keeps polling until the placement
 * is ready instead of falling back to AdMob. ShowAd supplies AdMob defaults when no priority list
 * has arrived.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Monetization;
using UnityEngine.UI;
using GoogleMobileAds.Api;

public class AdManager_StartGame : MonoBehaviour
{
    private bool unity_TestMode = false;
    private InterstitialAd interstitial;
    public List<string> adsPriority = new List<string>();

    private string unity_GameId = "YOUR_UNITY_GAME_ID";
    public string Unity_placementId = "GameStart";
    public static AdManager_StartGame Instance
    {
        get; set;
    }
    // Start is called before the first frame update
    void Start()
    {
        Monetization.Initialize(unity_GameId, unity_TestMode);
        adManager.Instance.LoadAd_GameStart();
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

    public void ShowUnityAd()
    {
        StartCoroutine(ShowAdWhenReady());
    }

    /// <summary>
    /// Polls every quarter second with no time limit. If the placement never becomes ready, the
    /// coroutine runs until it is stopped or its object is destroyed.
    /// </summary>
    public IEnumerator ShowAdWhenReady()
    {
        while (!Monetization.IsReady(Unity_placementId))
        {
            yield return new WaitForSeconds(0.25f);
        }

        ShowAdPlacementContent ad = Monetization.GetPlacementContent(Unity_placementId) as ShowAdPlacementContent;

        if (ad != null)
        {
            ad.Show();
        }
    }




    public void LoadAdMobAds()
    {
      

        string adUnitId = "YOUR_ADMOB_TEST_INTERSTITIAL_ID";



        interstitial = new InterstitialAd(adUnitId);
        AdRequest req = new AdRequest.Builder().Build();
        interstitial.LoadAd(req);
    }


    public void ShowAd()
    {
       
        print(adsPriority.Count);
        // Covers a call made before JasonDateFromServer has delivered priorities, by adding two
        // "admob" entries so the check below picks AdMob. Priorities that arrive later are
        // appended behind these two, so the remote order no longer takes effect.
        if (adsPriority.Count <= 0)
        {
            for (int i = 0; i < 2; i++)
            {
                adsPriority.Add("admob");

            }
        }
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
