/*
 * Per-mission settings; MissionPoint reads the one-time flag, number, icon name, brief and reward.
 */
using UnityEngine;

public class MissionDefinition : MonoBehaviour 
{   
    public bool oneTimeMission;
    public int num; 
    public Sprite picture;
    public string pictureRes;
    public string brief;
    public int rewardMoney;
    public float timeToWin;
}
