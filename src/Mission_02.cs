/*
 * A taxi mission. The player's car is made a taxi and drives to a marker at a random points1
 * entry. After the horn, a passenger spawned at the matching points2 entry walks to the marker. A
 * second pick from the remaining pairs gives the drop-off, and the second stage shows the
 * passenger at that pair's points2 spot and completes the mission. OnBtnAction is a two-stage
 * coroutine switched by passengerSeated. StopCar stops the car and shows the action button, and
 * MissionEnded restores the car's material.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Mission_02 : Mission 
{
    public Sprite hornBtnPic;
    public Sprite doorBtnPic;
    
    public string[] passengersRes;    
    public RuntimeAnimatorController animatorController;
    
    public float passengerWalkSpeed = 1.0f;
    
    private GameObject passengerGO; 
 
    bool passengerSeated;
    private bool passengerWalk;
    
    public void MissionEnded()
    {
        gameCtrl.SetCarMaterial();
    }
    
    private void MissionStarted()
    {  
        InitPoints();
        
        gameCtrl.SetCarAsTaxi();
        guiCtrl.actionBtn.image.sprite = hornBtnPic;
        passengerSeated = false;

        // points1 and points2 are paired by index, so points2 needs at least as many entries.
        // Removing the pair from both lists keeps the rest paired and stops the drop-off from
        // repeating the pickup.
        int num = Random.Range(0,points1.Count);
        curPoint1 = points1[num];
        curPoint2 = points2[num];        
        
        points1.Remove(curPoint1);
        points2.Remove(curPoint2);
        
        if(!carPointGO)
        {
            InstantiateCarPointGO();
        }
        
        SetCarPointTransform(curPoint1);
        carPointGO.transform.SetParent(transform);

        // Only one passenger exists at a time; one left from an earlier run is destroyed first.
        if(passengerGO)
        {
            Destroy(passengerGO);
        }
        
        passengerGO = Instantiate(Resources.Load(passengersRes[Random.Range(0, passengersRes.Length)]), curPoint2.position, curPoint2.rotation) as GameObject;
        passengerGO.transform.SetParent(transform);
        
        passengerGO.GetComponent<Animator>().runtimeAnimatorController = animatorController;
        
        gameCtrl.navigator.SetActive(true);
        gameCtrl.navigator.GetComponent<Navigator>().target = carPointGO.transform;
    } 
    
    private void StopCar()
    {
        gameCtrl.StopCar();  
        guiCtrl.actionBtn.gameObject.SetActive(true);
    }
    
    void Update()
    {
        if(passengerWalk)
        {
            // Moves at passengerWalkSpeed units per second toward the marker, at the passenger's
            // own height. At 1 unit/s and 60 frames a second, that is about 0.017 per frame.
            float mStep = passengerWalkSpeed * Time.deltaTime;
            passengerGO.transform.position = Vector3.MoveTowards(
                                                        passengerGO.transform.position , 
                                                        new Vector3(carPointGO.transform.position.x, passengerGO.transform.position.y, carPointGO.transform.position.z),
                                                        mStep);
        }
    }
    
    IEnumerator OnBtnAction()
    {        
        if(!passengerSeated)
        {
            carStuffs.Horn();
            passengerGO.GetComponent<Animator>().SetFloat("speed", 0.012f);
            // The passenger walks for the two seconds until the door clap and is then hidden,
            // after which the walk flag is cleared.
            passengerWalk = true;
            yield return new WaitForSeconds(1.0f);
            guiCtrl.fade.SetActive(true);
            yield return new WaitForSeconds(1.0f);
            carStuffs.DoorClap(); 
            passengerGO.SetActive(false);
            guiCtrl.actionBtn.gameObject.SetActive(false);
            guiCtrl.actionBtn.image.sprite = doorBtnPic;
            gameCtrl.EnableCar();
            // Needs an entry left after the pickup was removed, so points1 needs at least two
            // pairs.
            int curPoint1Num = Random.Range(0,points1.Count);
            curPoint1 = points1[curPoint1Num];
            curPoint2 = points2[curPoint1Num];  
            SetCarPointTransform(curPoint1);
            passengerSeated = true;
            passengerWalk = false;
        }
        else
        {
            yield return new WaitForSeconds(0.12f);
            guiCtrl.fade.SetActive(true);
            yield return new WaitForSeconds(0.5f);
            carStuffs.DoorClap();
            yield return new WaitForSeconds(0.5f);
            DoFinish();
            yield return new WaitForSeconds(1.0f);
            gameCtrl.MissionCompleted(5);
        }
    }
    
    public void DoFinish()
    {
        passengerGO.SetActive(true);
        passengerGO.transform.position = curPoint2.position;
        passengerGO.transform.rotation = curPoint2.rotation;
        carPointGO.SetActive(false);
        guiCtrl.actionBtn.gameObject.SetActive(false);
        gameCtrl.navigator.SetActive(false);
    }
}
