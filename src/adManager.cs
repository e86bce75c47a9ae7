/*
 * Holds the single AdMob interstitial shared by the three placement managers, with one load method
 * per placement and ShowAd to display whatever is loaded. The allowLoading flag lets only one load
 * proceed at a time. Each load closes it, and it reopens only when an ad is shown or a load fails.
 * After a successful load, later load calls for any placement return early, and the loaded ad
 * stays until shown, whichever placement requested it.
 */
using GoogleMobileAds.Api;
using UnityEngine;

public class adManager : MonoBehaviour
{
    public InterstitialAd interstitial;
    private string adUnitIdIOS = "YOUR_ADMOB_INTERSTITIAL_ID_IOS"; 
    private string adUnitIdAndriod = "YOUR_ADMOB_INTERSTITIAL_ID_ANDROID";
    /// <summary>
    /// Starts true so the first load request is accepted.
    /// </summary>
    public bool allowLoading=true;
    

   public static adManager Instance
    {
        get; set;
    }

    /// <summary>
    /// MobileAds.Initialize comes after the singleton check, so a duplicate instance also calls it
    /// before its deferred destruction at the end of the frame.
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
   
        string _AppId = "YOUR_ADMOB_APP_ID";

       

        MobileAds.Initialize(_AppId);

    }

    void Start()
    {
        

    }

    /// <summary>
    /// Returns false when no ad exists or it has not finished loading, and that false is what lets
    /// the placement managers fall back to Unity Ads. Showing reopens the load gate, so the next
    /// LoadAd_ call replaces this ad.
    /// </summary>
    public bool ShowAd()
    {
        if (interstitial == null)
        {
            print("AdMob Interstitial does not exit" + interstitial);
            return false;
        }
        else
        {
            print("AdMob There is interstitial" + interstitial + "ad mob is loaded " + interstitial.IsLoaded());
            if (interstitial.IsLoaded())
            {
                allowLoading = true;
                print("AdMob Ad show  Allowloading=" + allowLoading);
                interstitial.Show();
                return true;
            }
            else
            {
                print("AdMob ad Not Loaded");
                return false;
            }

        }



    }





    public void LoadAd_GameStart()
    {

        print("AdMob Ad request Allowloading=" + allowLoading);
        if (allowLoading == false)
        {

            return;
        }
        else
        {


            allowLoading = false;
            if (interstitial != null)
            {
                // Detach from the ad being replaced so its failure event cannot reopen the gate
                // during the new request, and release it.
                interstitial.OnAdFailedToLoad -= interstitial_OnAdFailedToLoad;
                interstitial.Destroy();
            }
            string adUnitId = "YOUR_ADMOB_INTERSTITIAL_ID_GAME_START";



            interstitial = new InterstitialAd(adUnitId);
          


            AdRequest req = new AdRequest.Builder().Build();
            interstitial.LoadAd(req);
            // The handler only reopens the gate, so a later request can retry.
            interstitial.OnAdFailedToLoad += interstitial_OnAdFailedToLoad;
        }
    }


    public void LoadAd_GameOver()
    {
        print("AdMob Ad request Allowloading=" + allowLoading);
        if (allowLoading == false)
        {
            return;

        }

        else
        {


            allowLoading = false;
            if (interstitial != null)
            {
                interstitial.OnAdFailedToLoad -= interstitial_OnAdFailedToLoad;
                interstitial.Destroy();
            }
            string adUnitId = "YOUR_ADMOB_INTERSTITIAL_ID_GAME_OVER";



            interstitial = new InterstitialAd(adUnitId);
            AdRequest req = new AdRequest.Builder().Build();
            interstitial.LoadAd(req);
            interstitial.OnAdFailedToLoad += interstitial_OnAdFailedToLoad;
        }
    }



    public void LoadAd_InGame()
    {
        print("AdMob Ad request Allowloading=" + allowLoading);
        if (allowLoading == false)
        {

            return;
        }
        else
        {


            allowLoading = false;
            if (interstitial != null)
            {
                interstitial.OnAdFailedToLoad -= interstitial_OnAdFailedToLoad;
                interstitial.Destroy();
            }
            string adUnitId = "YOUR_ADMOB_INTERSTITIAL_ID_IN_GAME";



            interstitial = new InterstitialAd(adUnitId);
            AdRequest req = new AdRequest.Builder().Build();
            interstitial.LoadAd(req);
            interstitial.OnAdFailedToLoad += interstitial_OnAdFailedToLoad;
        }
    }



    /// <summary>
    /// The failed ad stays in the interstitial field, so ShowAd reports it as not loaded until
    /// another LoadAd_ call replaces it.
    /// </summary>
    private void interstitial_OnAdFailedToLoad(object sender, AdFailedToLoadEventArgs e)
    {

        
        allowLoading = true;
        print("AdMob Add Failed to load " + e.Message +"Allowloading="+ allowLoading);

    }




}
