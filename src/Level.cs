/*
 * Drives a level-select button. A level marked locked unlocks once the pref named openingLevelName
 * plus "Complete" holds 1. While it is locked, a child named "Lock" is shown and the button is
 * disabled. Pressing the button sends this object to the MAIN-tagged object's OnBtnLevelPressed.
 */
using UnityEngine;
using UnityEngine.UI;

public class Level : MonoBehaviour 
{
    public string  levelName;
    public bool isLocked;
    public string openingLevelName;
    
	// Use this for initialization	
	void Start () 
    {        
        // Only levels locked in the Inspector check progress; a level left unlocked stays open.
        if(isLocked)
	    {
            int levelComplete = 0;	        
           
	        if(PlayerPrefs.HasKey(openingLevelName + "Complete"))
	        {
	            levelComplete = PlayerPrefs.GetInt(openingLevelName + "Complete");
	        }
	        
	        if(levelComplete == 1)
	        {
	            isLocked = false;
	        }
	        else
	        {
	            isLocked = true;        
	        }
	    }
	    
	    foreach(Transform child in transform)
	    {
	        if(child.gameObject.name == "Lock")
	        {
	            child.gameObject.SetActive(isLocked);
	        }
	    }
	    
	    GetComponent<Button>().interactable = !isLocked;
	}
        	
	public void OnBtnLevel()
	{   
	    GameObject mainMenuController = GameObject.FindGameObjectWithTag("MAIN");    
        mainMenuController.SendMessage("OnBtnLevelPressed", gameObject);
	}
}
