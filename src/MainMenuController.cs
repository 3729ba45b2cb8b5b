/*
 * Handles the main menu buttons. Play, Garage and level buttons store the target scene under
 * Constants.SCENE_TO_LOAD_PREF, the key a LevelLoader with readLevelFromPrefs reads, and then open
 * Constants.LOAD_SCENE. Start and OnBtnQuality keep the quality labels in step with the "Quality"
 * pref. ShowAdsStatus and PurchaseComplete decide whether the disable-ads button is visible.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainMenuController : MonoBehaviour 
{   
    public GameObject exitDlg;
    public GameObject tryOurGamesBtn;
    public GameObject disableAdsBtn;
    public GameObject premiumLogo;

    public GameObject settingsPanel;
    public Text[] quality;
    
    // Use this for initialization
    void Start ()
    {
        ShowAdsStatus();
        // Defaults to 1 when nothing is saved. The value indexes quality, so it must be below
        // quality.Length.
        int QualitySetting = PlayerPrefs.GetInt("Quality", 1); 
        
        foreach(Text t in quality)
        {
            // Every label is greyed first, so only the saved one ends up green.
            t.color = new Color32(201, 201, 201, 255);
        }
        
        quality[QualitySetting].color = Color.green;
    }
    
    // Update is called once per frame  
    void Update ()
    {    
        // Escape, which Unity also reports for the Android back key, only opens the exit dialog;
        // quitting waits for OnBtnExitYes.
        if (Input.GetKeyDown(KeyCode.Escape)) 
        {
            OnBtnExit();
        }   
    }
    
    /// <summary>
    /// The button shows only when AdsManager exists, its market is GooglePlay and ads are still
    /// enabled; every other case hides it.
    /// </summary>
    public void ShowAdsStatus()
    {        
        if(AdsManager.Instance)
        {
            if(AdsManager.Instance.market == Market.GooglePlay)
            {
                if(AdsManager.Instance.GetAdsEnabled())
                {        
                    disableAdsBtn.SetActive(true);            
                }
                else
                {
                    disableAdsBtn.SetActive(false);
                }            
            }
            else
            {
                disableAdsBtn.SetActive(false);
            }            
        }
        else
        {
            disableAdsBtn.SetActive(false);
        }
    }        
  
    public void OnBtnPlay()
    {  
        PlayerPrefs.SetString(Constants.SCENE_TO_LOAD_PREF, Constants.GAME_SCENE);
        
        Application.LoadLevel(Constants.LOAD_SCENE);
    }
    
    public void OnBtnMore()
    {
        if(AdsManager.Instance)
        {
            AdsManager.Instance.ShowMoreGames();
        }
    }
    
    public void OnBtnRate()
    {
        if (Constants.RATE_LINK != string.Empty && !Constants.RATE_LINK.Equals(string.Empty))
        {
            Application.OpenURL(Constants.RATE_LINK);
        }
        else
        {
            Debug.Log("Google Play Game Link not defined");
        }
    }
    
    public void OnBtnGarage()
    {
        PlayerPrefs.SetString(Constants.SCENE_TO_LOAD_PREF, Constants.GARAGE_SCENE);
        
        Application.LoadLevel(Constants.LOAD_SCENE);
    } 
    
    /// <summary>
    /// Level sends this with its own object; its levelName is the scene the loading scene opens.
    /// </summary>
    public void OnBtnLevelPressed(GameObject level)
    {
        PlayerPrefs.SetString(Constants.SCENE_TO_LOAD_PREF, level.GetComponent<Level>().levelName);
        
        Application.LoadLevel(Constants.LOAD_SCENE);
    }
    
    public void OnBtnExit()
    {
        exitDlg.SetActive(true); 
    }
    
    public void OnBtnExitYes()
    {
        Application.Quit();
    }
    
    public void OnBtnFreeRide()
    {
        // Free ride stores and loads the same game scene as Play.
        OnBtnPlay();
    }
    
    public void OnBtnJoin()
    {
        Application.OpenURL(Constants.VK_LINK);
    }
    
    public void OnBtnJoin2()
    {
        Application.OpenURL(Constants.FB_LINK);
    }

    public void OnBtnSettings()
    {
        settingsPanel.SetActive(true);
    }
    
    public void OnBtnQuality(int num)
    {
        // Scheduled first, so the panel closes one second after the choice while the labels update
        // at once.
        Invoke("CloseSettingPanel", 1);
    
        // Saved so that Start highlights the same label the next time the menu opens.
        PlayerPrefs.SetInt("Quality", num);
        foreach(Text t in quality)
        {
            t.color = new Color32(201, 201, 201, 255);
        }
        quality[num].color = Color.green;
    }
    
    void CloseSettingPanel()
    {
        settingsPanel.SetActive(false);
    }

    public void PurchaseComplete(int moneyAmount)
    {
        // Money is added before ads are turned off, and the button is hidden even when no
        // AdsManager exists.
        GetComponent<PlayerMoney>().AddMoney(moneyAmount, false); 
        if (AdsManager.Instance)
        {
            AdsManager.Instance.DisableAds();
        }
        disableAdsBtn.SetActive(false);
    } 
}
