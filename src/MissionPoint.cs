/*
 * A trigger that offers a mission. Entering it with the player's car hides the point and its
 * children and tells GameController2 the mission was triggered. It also shows a warning for
 * carType and opens the mission panel with the icon, brief and reward from MissionDefinition.
 * Leaving it during free ride shows the point again.
 */
using UnityEngine;

public class MissionPoint : MonoBehaviour 
{
    public GameObject mission;
    public CarTypeEnum carType;    
    
    MissionDefinition missionDefinition;
    GameController2 gameCtrl;
    GuiController2 guiCtrl;
    
    void Awake()
    {
        GameObject mGameObject = GameObject.FindGameObjectWithTag(Constants.MAIN_TAG);
        gameCtrl = mGameObject.GetComponent<GameController2>();
        guiCtrl = mGameObject.GetComponent<GuiController2>();        
        missionDefinition = mission.GetComponent<MissionDefinition>();
    }
    
    void OnEnable()
    {
        // A one-time mission whose "Mission<num>Complete" pref exists hides its point each time it
        // is enabled; the pref's value is not checked.
        if(missionDefinition.oneTimeMission && PlayerPrefs.HasKey("Mission" + missionDefinition.num + "Complete"))
        {
           gameObject.SetActive(false);
           return;
        }
        
        GetComponent<MeshRenderer>().enabled = true;    
        
        foreach(Transform t in transform)
        {
           t.gameObject.SetActive(true);
        }        
    }
   
    void OnTriggerEnter (Collider other)
    {
        // The exact-type check ignores any collider that is not precisely a MeshCollider, and the
        // root tag limits the trigger to the player.
        if(other.GetType() != typeof(MeshCollider) || !other.transform.root.CompareTag(Constants.PLAYER_TAG))
        {
            return;
        }
        GetComponent<MeshRenderer>().enabled = false;
        
        foreach(Transform t in transform)
        {
            t.gameObject.SetActive(false);
        }
        
        gameCtrl.OnMissionPointTriggered(mission);
    	gameCtrl.ShowWarning(carType);

        // The icon is loaded by name from Resources/NewMissionIcons; a missing asset passes null
        // to the panel.
        guiCtrl.ShowMissionPanel(Resources.Load("NewMissionIcons/" + missionDefinition.pictureRes, typeof(Sprite)) as Sprite, missionDefinition.brief, missionDefinition.rewardMoney);        
    }
    
    void OnTriggerExit (Collider other)
    {
        if(other.GetType() != typeof(MeshCollider)
            || !other.transform.root.CompareTag(Constants.PLAYER_TAG)
            || gameCtrl.gamestate != Gamestate.FreeRide)
        {
            return;
        }
    
        GetComponent<MeshRenderer>().enabled = true;
        
        foreach(Transform t in transform)
        {
            t.gameObject.SetActive(true);
        }
    }
}
