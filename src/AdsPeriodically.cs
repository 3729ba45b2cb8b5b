/*
 * Counts down a timer and then asks the shared AdsManager for an interstitial at a fixed location,
 * repeating every period.
 */
using UnityEngine;

public class AdsPeriodically : MonoBehaviour {

    public bool showImmediate;
    public float timeToShowAds;
    public Location loc;
    private float initTimeToShowAds;
    
    void Start () {
        initTimeToShowAds = timeToShowAds;
        if (showImmediate)
        {
            // showImmediate only shortens the first wait to 5 seconds; later waits use the saved
            // inspector value.
            timeToShowAds = 5;
        }
	}

    void Update()
    {
        timeToShowAds -= Time.deltaTime;
        if (timeToShowAds < 0)
        {
            
            if (AdsManager.Instance)
            {
                // A GameController2 on the same object can veto the ad through CanShowAds.
                if (GetComponent<GameController2>())
                {
                    if (GetComponent<GameController2>().CanShowAds())
                    {
                        AdsManager.Instance.ShowAds(loc);
                    }
                }
                else
                {
                    AdsManager.Instance.ShowAds(loc);
                }
            }
            // Restarts even when no ad was asked for; AdsManager applies its own delay on top.
            timeToShowAds = initTimeToShowAds;
        }
    }

    
}
