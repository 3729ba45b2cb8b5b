/*
 * Builds a random checkpoint route on each start. MissionStarted picks a start from points1 and
 * follows CheckpointNeighbour links, recording each step's direction and next point on the
 * checkpoint itself. The player's car is placed on the first checkpoint facing the second, and
 * that first checkpoint is then dropped. The marker moves through the rest as CheckpointCollected
 * is called, and passing the last one completes the mission.
 */
using UnityEngine;
using System.Collections.Generic;

public class Mission_01 : Mission 
{
    private int curCheckpointNum;   
    private bool trackBuilded;
    
    public List<Transform> curCheckpoints = new List<Transform>(); 
    
    private void MissionStarted()
    {        
        InitPoints();
    
        trackBuilded = false;
        curCheckpointNum = 0;
        curCheckpoints.Clear();
        curCheckpoints.Add(points1[Random.Range(0,points1.Count)]);
        
        BuildTrack(); 

        if(!carPointGO)
        {
           InstantiateCarPointGO(); 
        }
        
        SetCarPointTransform(curCheckpoints[curCheckpointNum]);          
        
        // Allows at most nine more steps, so the list holds up to 11 checkpoints, or 10 after the
        // start is removed; a dead end sets trackBuilded and stops early.
        for(int i=1;i<10;i++)
        {
            if(trackBuilded) 
            {
                break;
            }
            curCheckpointNum = i;
            BuildTrack(); 
        }
        
        // Reset to 0 because SetPlayerCar removes the start, making index 0 the first target.
        curCheckpointNum = 0;

        SetPlayerCar();
        SetCarPointTransform(curCheckpoints[curCheckpointNum]);
        SetSignDirection();
        
        carPointGO.transform.SetParent(transform);
    }
    
    private void BuildTrack()
    {
        CheckpointNeighbour cp = curCheckpoints[curCheckpointNum].GetComponent<CheckpointNeighbour>();
        List<CheckpointNeighbour.CpNeighbour> neighbours = new List<CheckpointNeighbour.CpNeighbour>();
        
        // The first step may go to any neighbour; later steps skip the previous checkpoint and any
        // checkpoint already on the route.
        foreach(CheckpointNeighbour.CpNeighbour cpn in cp.cpNeighbour)
        {
            if(curCheckpointNum == 0)
            {
                neighbours.Add(cpn);
            }
            else
            {
                if(cpn.point != curCheckpoints[curCheckpointNum-1] && !PointUsedInList(cpn.point))
                {
                    neighbours.Add(cpn);
                }
            }        
        }
        
       if(neighbours.Count == 0)
        {
            trackBuilded = true;
            return;
        }
        
        int num = Random.Range(0,neighbours.Count); 
        // These fields live on the scene checkpoint, so they keep the last route built through it.
        cp.nextDir = neighbours[num].dir;
        cp.nextPoint = neighbours[num].point;
        curCheckpoints.Add(cp.nextPoint);
    }
    
    private bool PointUsedInList(Transform point)
    {
        foreach(Transform cp in curCheckpoints)
        {
            if(cp == point)
            {
                return true;
            }
        }
        return false;
    }
    
    private void SetSignDirection()
    {
       Direction dir = curCheckpoints[curCheckpointNum].GetComponent<CheckpointNeighbour>().nextDir;
       carPointGO.transform.GetComponent<Checkpoint2>().SetSignDirection(dir);
    }

    private void SetPlayerCar()
    {
        Transform transf = gameCtrl.curCar.transform; 
        transf.position = curCheckpoints[0].position; 
        // Needs at least two checkpoints, so the start must have at least one neighbour.
        transf.LookAt(curCheckpoints[1].position);
        curCheckpoints.RemoveAt(0); 
        gameCtrl.StopCar();
    }
    
    public void CheckpointCollected()
    {
        curCheckpointNum++;
        
        // With 10 targets, the tenth collection raises the index to 10, which equals Count and
        // completes the mission.
        if(curCheckpointNum < curCheckpoints.Count)
        {
            SetCarPointTransform(curCheckpoints[curCheckpointNum]);            
            SetSignDirection();
        }
        else
        {
            gameCtrl.MissionCompleted(0);
        }
    }
}
