/*
 * Loads a scene after delay seconds: either levelName, or the name stored under
 * Constants.SCENE_TO_LOAD_PREF. WaitAds(true) cancels the pending load, and WaitAds(false) loads
 * at once.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LevelLoader : MonoBehaviour 
{
    public bool readLevelFromPrefs;
    public string levelName;    
    public float delay = 0;  
    
    private float time;
    private float emergencyTime = 30; 
    
	// Use this for initialization
	void Start () 
    {
	    Invoke("LoadLevel", delay);	    
	}
	
	void LoadLevel()
	{
	    if(!readLevelFromPrefs)
	    {
	        Application.LoadLevel(levelName);
        }
        else
        {
            levelName = PlayerPrefs.GetString(Constants.SCENE_TO_LOAD_PREF);
            Application.LoadLevel(levelName);
        }
	}
	
	public void WaitAds(bool wait)
	{
        if(wait)
        {
            CancelInvoke("LoadLevel");
        }
        else
        {
            LoadLevel();
        }
	}
	
	void Update()
	{
	    time += Time.deltaTime;
	    
	    // Once 30 seconds of frame time have passed, the load runs even if WaitAds cancelled it.
	    if(time > emergencyTime)
	    {
	        LoadLevel();
	    }
	}
}
