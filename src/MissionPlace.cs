/*
 * At start, moves each mission point to a randomly chosen place child, removing each place once
 * used so no two points share it. This needs at least as many places as points.
 */
using UnityEngine;
using System.Collections.Generic;

public class MissionPlace : MonoBehaviour 
{
    public Transform missionPointsContainer;
    
    private List<Transform> missionPlaces = new List<Transform>();
    private List<Transform> missionPoints = new List<Transform>(); 
    
	// Use this for initialization
	void Start () 
    {
	    foreach(Transform pnt in transform)
        {
            missionPlaces.Add(pnt);
        }
        
        foreach(Transform pnt in missionPointsContainer)
        {
            missionPoints.Add(pnt);
        }
        
        for(int i=0;i<missionPoints.Count;i++)
        {
            int num = Random.Range(0,missionPlaces.Count);                
            missionPoints[i].position = missionPlaces[num].position;
            missionPoints[i].rotation = missionPlaces[num].rotation;
            // With three places and two points, the second point picks from the two places left.
            missionPlaces.Remove(missionPlaces[num]);              
        }
	}	
}
