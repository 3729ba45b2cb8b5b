/*
 * Manages interstitial and rewarded video ads from AdColony, Unity Ads and Chartboost through one
 * persistent instance. Start copies the selected store's ids from the inspector, initializes the
 * networks and wires AdColony callbacks that keep one loaded regular ad and one loaded reward ad.
 * Update counts down a delay, and only after it runs out does ShowAds display anything; each
 * display resets the timer and advances a rotating preferred network. ShowAdsReward tries the
 * networks in a rotating order with fallbacks, and each network's completion callback ends in
 * RewardUser. A PlayerPrefs value written by DisableAds keeps ads off across launches.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using ChartboostSDK;

/// <summary>
/// Chooses which store's ids Start copies and which link ShowMoreGames opens.
/// </summary>
public enum Market
{
    GooglePlay,
    Amazon,
    AppStore
}

public enum Location
{
    MainMenu,
    Garage,
    Loading,
    Pause,
    MissionEnd,
    InGame
}

/// <summary>
/// Declaration order matters, because ResetAdsTimer and ShowAdsReward advance these values with ++
/// and compare them against Chartboost as the last value.
/// </summary>
public enum Ads
{
    AdColony,
    UnityAds,
    Chartboost
}

public class AdsManager : MonoBehaviour
{
    public Market market;

    public string adcolonyAppId_GP;
    public string adcolonyZone_GP;
    public string adcolonyZoneV4VC_GP;
    public string adcolonyAppId_Amazon;
    public string adcolonyZone_Amazon;
    public string adcolonyZoneV4VC_Amazon;
    public string adcolonyAppId_AppStore;
    public string adcolonyZone_AppStore;
    public string adcolonyZoneV4VC_AppStore;

    [Space(5)]
    public string unityadsGameId_GP;
    public string unityadsGameId_AppStore;
    public string unityadsZoneV4VC;
    public string unityadsDefaultZone;

    [Space(5)]
    public bool adsInMainMenu;
    public bool adsInGarage;
    public bool adsInLoading;
    public bool adsAtPause;
    public bool adsAtMissionEnd;
    public bool adsInGame;
    /// <summary>
    /// Seconds the countdown is reset to after an interstitial; the first wait after Start is a
    /// fixed 9 seconds instead.
    /// </summary>
    public float delayBetweenAds;

    // Next Scene to Load
    public bool autoLoadNextScene;
    public string levelName;
    /// <summary>
    /// Set by the first AdsManager to wake; any later copy destroys its own GameObject.
    /// </summary>
    public static AdsManager Instance { get; private set; }

    /// <summary>
    /// Preferred network for the next interstitial. It starts at AdColony, the enum's default
    /// value, then goes UnityAds, Chartboost, UnityAds, Chartboost, so AdColony leads only on the
    /// first rotation.
    /// </summary>
    private Ads curAdsId;
    /// <summary>
    /// Same rotation for rewarded ads, advanced on every ShowAdsReward call.
    /// </summary>
    private Ads curAdsV4VCId;

    private string adcolonyAppId;
    private string adcolonyZone;
    private string adcolonyZoneV4VC;

    /// <summary>
    /// Filled by OnRequestInterstitial and cleared by OnExpiring; null means no AdColony ad is
    /// ready for that zone.
    /// </summary>
    private AdColony.InterstitialAd _adRegular;
    private AdColony.InterstitialAd _adReward;

    private string unityadsGameId;

    private string pubLinkGP = "https://publisher.example/games/googleplay";
    private string pubLinkAm = "https://publisher.example/games/amazon";
    private string pubLinkIOS = "https://publisher.example/games/appstore";

    /// <summary>
    /// Gate for interstitials: Update sets it when the countdown passes zero, and ResetAdsTimer
    /// clears it.
    /// </summary>
    private bool itsTimeToShowAds;
    private float timeToShowAdsDelay;

    private bool adsEnabled = true;

    void Awake()
    {
        // check if instance already exists
        if (Instance)
        {
            // The rest of Awake still runs on the duplicate before it is gone.
            DestroyImmediate(gameObject);
        }
        else
        {
            // save reference to current instance
            DontDestroyOnLoad(gameObject);
            Instance = this;
        }

        // Ads stay off for later sessions when the stored value matches what DisableAds writes.
        string str = PlayerPrefs.GetString("nY9Eo5l", string.Empty);
        if (str == "ssfo75fb")
        {
            adsEnabled = false;
        }
    }

    void OnEnable()
    {
        // Paired with the removal in OnDisable, so a disabled manager receives no Chartboost
        // reward callbacks.
        Chartboost.didCompleteRewardedVideo += didCompleteRewardedVideo;
    }

    void OnDisable()
    {
        Chartboost.didCompleteRewardedVideo -= didCompleteRewardedVideo;
    }

    void Start()
    {
        switch (market)
        {
            case Market.GooglePlay:
                adcolonyAppId = adcolonyAppId_GP;
                adcolonyZone = adcolonyZone_GP;
                adcolonyZoneV4VC = adcolonyZoneV4VC_GP;
                unityadsGameId = unityadsGameId_GP;
                break;
            // unityadsGameId is left unset here, but MarketUsingUnityAds returns false for Amazon,
            // so Unity Ads is never initialized or queried on that store.
            case Market.Amazon:
                adcolonyAppId = adcolonyAppId_Amazon;
                adcolonyZone = adcolonyZone_Amazon;
                adcolonyZoneV4VC = adcolonyZoneV4VC_Amazon;
                break;
            case Market.AppStore:
                adcolonyAppId = adcolonyAppId_AppStore;
                adcolonyZone = adcolonyZone_AppStore;
                adcolonyZoneV4VC = adcolonyZoneV4VC_AppStore;
                unityadsGameId = unityadsGameId_AppStore;
                break;
        }

        // UnityAds initialize
        if (MarketUsingUnityAds())
        {
			Advertisement.Initialize(unityadsGameId);
        }

        // AdColony initialize
        if (adcolonyAppId != null && !adcolonyAppId.Equals(string.Empty))
        {
            AdColony.Ads.Configure(adcolonyAppId, null, new string[] { adcolonyZone, adcolonyZoneV4VC });

            AdColony.Ads.OnRequestInterstitial += delegate(AdColony.InterstitialAd ad)
            {
                // Each loaded ad is sorted into the reward or regular slot by zone id; ads from
                // any other zone are ignored.
                if (ad.ZoneId == adcolonyZoneV4VC) { _adReward = ad; }
                else if (ad.ZoneId == adcolonyZone) { _adRegular = ad; }
            };

            AdColony.Ads.OnRewardGranted += delegate(string zoneId, bool success, string name, int amount)
            {
                OnV4VCResult(zoneId, success, name, amount);
            };

            AdColony.Ads.OnExpiring += delegate(AdColony.InterstitialAd ad)
            {
                if (ad.ZoneId == adcolonyZoneV4VC) { _adReward = null; }
                else if (ad.ZoneId == adcolonyZone) { _adRegular = null; }
            };
        }

        // Fixed first delay before the first interstitial may show.
        timeToShowAdsDelay = 9;

        if (autoLoadNextScene)
        {
            // Lets this object sit in a startup scene and move on to the named scene once the
            // networks are set up.
            Application.LoadLevel(levelName);
        }
    }

    void Update()
    {
        // The countdown stops once it fires and does not run at all while ads are disabled.
        if (!itsTimeToShowAds && adsEnabled)
        {
            timeToShowAdsDelay -= Time.deltaTime;
            if (timeToShowAdsDelay < 0)
            {
                itsTimeToShowAds = true;
            }
        }
    }

    // Interstitial ADS

    public void ShowAds(Location loc)
    {
        // Calls made before the timer expires are dropped, not queued.
        if (itsTimeToShowAds && adsEnabled)
        {
            switch (loc)
            {
                case Location.MainMenu:
                    if (adsInMainMenu)
                    {
						ShowThreeAdsType();
                    }
                    break;
                case Location.Garage:
                    if (adsInGarage)
                    {
						ShowThreeAdsType();
                    }
                    break;
                case Location.Loading:
                    if (adsInLoading)
                    {
						ShowThreeAdsType();
                    }
                    break;
                // Pause and InGame skip the rotation and go straight to Chartboost, but still
                // reset the timer and advance the rotation.
                case Location.Pause:
                    if (adsAtPause)
                    {
						Chartboost.showInterstitial(CBLocation.Default);
                        ResetAdsTimer();
                    }
                    break;
                case Location.MissionEnd:
                    if (adsAtMissionEnd)
                    {
						ShowThreeAdsType();
                    }
                    break;
                case Location.InGame:
                    if (adsInGame)
                    {
						Chartboost.showInterstitial(CBLocation.Default);
                        ResetAdsTimer();
                    }
                    break;
            }
        }
    }

	void ShowThreeAdsType()
	{
		// Preferred network first, then fallbacks, with Chartboost last and unchecked. Example: on
		// Amazon with curAdsId at UnityAds, MarketUsingUnityAds is false, so the loaded AdColony
		// ad shows, or Chartboost if none is loaded.
		switch (curAdsId)
		{
		case Ads.AdColony:
			if (_adRegular != null)
			{
				AdColony.Ads.ShowAd(_adRegular);
			}
			else if (MarketUsingUnityAds() && Advertisement.IsReady(unityadsDefaultZone))
			{
				Advertisement.Show(unityadsDefaultZone);
			}
			else
			{
				Chartboost.showInterstitial (CBLocation.Default);
			}
			break;
		case Ads.UnityAds:
			if (MarketUsingUnityAds() && Advertisement.IsReady(unityadsDefaultZone))
			{
				Advertisement.Show(unityadsDefaultZone);
			}
			else if (_adRegular != null)
			{
				AdColony.Ads.ShowAd(_adRegular);
			}
			else
			{
				Chartboost.showInterstitial (CBLocation.Default);
			}
			break;
		case Ads.Chartboost:
			Chartboost.showInterstitial (CBLocation.Default);
			break;
		}
		// Reset runs whichever branch was taken, so the delay restarts even when only the
		// Chartboost fallback was asked.
		ResetAdsTimer();
	}

    public void ShowMoreGames()
    {
        if (market == Market.GooglePlay)
        {
            Application.OpenURL(pubLinkGP);
        }
        else if (market == Market.Amazon)
        {
            Application.OpenURL(pubLinkAm);
        }
        else if (market == Market.AppStore)
        {
            Application.OpenURL(pubLinkIOS);
        }
    }

    // AD with reward callbacks
    public bool ShowAdsReward()
    {
        // True means some network was asked to show a rewarded ad; the reward itself comes later
        // through the callbacks.
        bool isShowin = false;
        switch (curAdsV4VCId)
        {
            case Ads.AdColony:
                if (_adReward != null)
                {
                    isShowin = true;
                    AdColony.Ads.ShowAd(_adReward);
                }
                else if (MarketUsingUnityAds() && Advertisement.IsReady(unityadsZoneV4VC))
                {
                    isShowin = true;
					Advertisement.Show(unityadsZoneV4VC, new ShowOptions { resultCallback = HandleShowResult });
                }
                else if (Chartboost.hasRewardedVideo(CBLocation.Default))
                {
                    isShowin = true;
                    Chartboost.showRewardedVideo(CBLocation.Default);
                }
                else
                {
                    isShowin = false;
                }
                break;
            case Ads.UnityAds:
                if (MarketUsingUnityAds() && Advertisement.IsReady(unityadsZoneV4VC))
                {
                    isShowin = true;
					Advertisement.Show(unityadsZoneV4VC, new ShowOptions { resultCallback = HandleShowResult });
                }
                else if (_adReward != null)
                {
                    isShowin = true;
                    AdColony.Ads.ShowAd(_adReward);
                }
                else if (Chartboost.hasRewardedVideo(CBLocation.Default))
                {
                    isShowin = true;
                    Chartboost.showRewardedVideo(CBLocation.Default);
                }
                else
                {
                    isShowin = false;
                }
                break;
            case Ads.Chartboost:
                if (Chartboost.hasRewardedVideo(CBLocation.Default))
                {
                    isShowin = true;
                    Chartboost.showRewardedVideo(CBLocation.Default);
                }
                else if (MarketUsingUnityAds() && Advertisement.IsReady(unityadsZoneV4VC))
                {
                    isShowin = true;
					Advertisement.Show(unityadsZoneV4VC, new ShowOptions { resultCallback = HandleShowResult });
                }
				else if (_adReward != null)
				{
					isShowin = true;
					AdColony.Ads.ShowAd(_adReward);
				}
				else
				{
					isShowin = false;
				}
                break;
        }
        // The rotation advances whether or not anything was shown, wrapping from Chartboost to
        // UnityAds.
        curAdsV4VCId++;
        if (curAdsV4VCId > Ads.Chartboost)
        {
            curAdsV4VCId = Ads.UnityAds;
        }

        // Preloads for the next call: caches a Chartboost rewarded video and requests an AdColony
        // reward ad when the slot is empty.
        if (!Chartboost.hasRewardedVideo(CBLocation.Default))
        {
            Chartboost.cacheRewardedVideo(CBLocation.Default);
        }
        if (_adReward == null)
        {
            AdColony.Ads.RequestInterstitialAd(adcolonyZoneV4VC);
        }

        return isShowin;
    }

    // callback a reward state

    private void OnV4VCResult(string zoneId, bool success, string name, int amount)
    {
        // Only a successful AdColony reward pays out.
        if (success)
        {
            RewardUser();
        }
    }

    void didCompleteRewardedVideo(CBLocation location, int reward)
    {
        RewardUser();
    }

    void RewardUser()
    {
		// FindObjectOfType returns null when no GarageController is in the loaded scene, and then
		// this call throws.
		FindObjectOfType<GarageController>().FreeCoinsReward();
    }

    // Another methods

    void ResetAdsTimer()
    {
        curAdsId++;
        if (curAdsId > Ads.Chartboost)
        {
            curAdsId = Ads.UnityAds;
        }
        itsTimeToShowAds = false;
        timeToShowAdsDelay = delayBetweenAds;

        // Requests a replacement regular ad so the AdColony slot can be filled before the next
        // interstitial.
        if (_adRegular == null)
        {
            AdColony.Ads.RequestInterstitialAd(adcolonyZone);
        }
    }

    bool MarketUsingUnityAds()
    {
        if (market == Market.GooglePlay || market == Market.AppStore)
        {
            return true;
        }
        return false;
    }

	void HandleShowResult (ShowResult result)
	{
		switch (result)
		{
		// Only a finished Unity Ads video pays out; a skipped or failed video is just logged.
		case ShowResult.Finished:
			Debug.Log ("The ad was successfully shown.");
			RewardUser();
			break;
		case ShowResult.Skipped:
			Debug.Log ("The ad was skipped before reaching the end.");
			break;
		case ShowResult.Failed:
			Debug.LogError ("The ad failed to be shown.");
			break;
		}
	}

    public void DisableAds()
    {
        adsEnabled = false;
        // Writes the value Awake checks, so the choice survives restarts.
        PlayerPrefs.SetString("nY9Eo5l", "ssfo75fb");
    }

    public bool GetAdsEnabled()
    {
        return adsEnabled;
    }

}
