/*
 * Keeps a single reachable instance that sets up the ads service on startup and shows an ad on
 * every Nth call to AdCheck. Initialization passes the Android game id and the test flag, and runs
 * only when the platform supports ads.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class AdManager : MonoBehaviour {

    public static AdManager instance;

    int gameCount;

    //Enter your game id here:
    public string androidGameID;
    public string iosGameID;

    public bool testmode;

    public int maxGameCountBeforeAds;

    void Awake()
    {
        instance = this;

        if (Advertisement.isSupported)
        {
            Advertisement.allowPrecache = true;
            // Initialize the Ads service:
            Advertisement.Initialize(androidGameID, testmode);
        }
    }

    void ShowAd()
    {
        // Check if UnityAds ready before calling Show method:
        if (Advertisement.isReady())
        {
            var options = new ShowOptions();
            options.pause = true;
            options.resultCallback = result =>
            {
                Debug.Log(result.ToString());
            };

            Advertisement.Show(null, options);
        }
    }

    public void AdCheck()
    {
        gameCount++;

        // maxGameCountBeforeAds must be positive; with 3, calls 3, 6 and 9 leave a remainder of
        // zero and show an ad.
        int modCount = gameCount % maxGameCountBeforeAds;

        if(modCount == 0)
        {
            ShowAd();
        }
    }

}
