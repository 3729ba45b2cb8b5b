/*
 * A car theft mission in three stages chosen by carHijacked and carPainted: reach the luxury car,
 * repaint it at the service point, then deliver it. MissionStarted spawns a random car from
 * carsForHijackRes at a points2 entry, with its lights and input off, and puts the marker at the
 * matching points1 entry. StopCar freezes whichever car is being driven and shows the action
 * button. OnBtnAction advances one stage per call, moving the marker and changing the button
 * picture and message. After delivery, DoFinish hands control back to the player's own car.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Mission_03 : Mission 
{   
    public Sprite doorBtnPic;
    public Sprite paintBtnPic; 
    public Transform carServicePoint;
    
    public string[] carsForHijackRes; 
    
    private GameObject carForHijack;
   
    bool carHijacked;    
    bool carPainted;
    
    private void MissionStarted()
    {   
        InitPoints();
        
        carHijacked = false;
        carPainted = false;
        
        int num = Random.Range(0,points1.Count);
        curPoint2 = points2[num];
        curPoint1 = points1[num];
        
        // Only the pickup leaves points1, so the later delivery point is a different entry;
        // points2 is not consumed.
        points1.Remove(curPoint1);
        
        if(!carPointGO)
        {
            InstantiateCarPointGO();
        }
        
        SetCarPointTransform(curPoint1);
        carPointGO.transform.SetParent(transform);
        
        carForHijack = Instantiate(Resources.Load(carsForHijackRes[Random.Range(0, carsForHijackRes.Length)]), curPoint2.position, curPoint2.rotation) as GameObject;
        // The car waits parked, with lights off and its driving input disabled until the player
        // takes it.
        carForHijack.GetComponent<CarLights>().LightsOn(false);
        carForHijack.GetComponent<EVP.VehicleStandardInput>().enabled = false;
        // SetColor is called here and again in the repaint stage.
        carForHijack.GetComponent<ColorSetting>().SetColor();
        
        guiCtrl.actionBtn.image.sprite = doorBtnPic;
        
        gameCtrl.navigator.SetActive(true);
        gameCtrl.navigator.GetComponent<Navigator>().target = carPointGO.transform;
        guiCtrl.ShowMessage("Find  luxury  car");
    } 
    
    private void StopCar()
    {  
        if(!carHijacked)
        {
            gameCtrl.StopCar();
            gameCtrl.curCar.GetComponent<CarLights>().LightsOn(false);
            gameCtrl.curCar.GetComponent<EVP.VehicleStandardInput>().enabled = false;
        }
        else
        {
	        Rigidbody body = carForHijack.GetComponent<Rigidbody>();
	        // The hijacked car is stopped and made kinematic, so physics no longer moves it while
	        // the action runs.
	        body.velocity = Vector3.zero;
	        body.angularVelocity = Vector3.zero;
	        body.isKinematic = true;
            carForHijack.GetComponent<CarLights>().LightsOn(false);
            carForHijack.GetComponent<EVP.VehicleStandardInput>().enabled = false;
        }
        guiCtrl.actionBtn.gameObject.SetActive(true);
    }
    
    IEnumerator OnBtnAction()
    {
        if(!carHijacked)
        {
            yield return new WaitForSeconds(0.12f);             
            guiCtrl.fade.SetActive(true);
            yield return new WaitForSeconds(1.0f);
            carStuffs.DoorClap();
            carForHijack.GetComponent<CarLights>().LightsOn(true);
            carForHijack.GetComponent<EVP.VehicleStandardInput>().enabled = true;
            carForHijack.GetComponent<Rigidbody>().isKinematic = false;
            // From here the camera and input follow the hijacked car; the player's car keeps its
            // lights and input off until DoFinish.
            gameCtrl.cam.GetComponent<EVP.VehicleCameraController>().target = carForHijack.transform;             
            SetCarPointTransform(carServicePoint);
            guiCtrl.actionBtn.gameObject.SetActive(false);
            guiCtrl.actionBtn.image.sprite = paintBtnPic;
            carHijacked = true; 
            guiCtrl.ShowMessage("Repaint  car");            
        }
        else if(!carPainted)
        {
            yield return new WaitForSeconds(0.12f); 
            // The car stays kinematic through the repaint and is freed only after the door opens.
            gameCtrl.CloseServiceDoor();
            yield return new WaitForSeconds(1.0f);
            carForHijack.GetComponent<ColorSetting>().SetColor();
            yield return new WaitForSeconds(1.0f);
            gameCtrl.OpenServiceDoor();
            carForHijack.GetComponent<Rigidbody>().isKinematic = false;
            carForHijack.GetComponent<CarLights>().LightsOn(true);
            carForHijack.GetComponent<EVP.VehicleStandardInput>().enabled = true;            
            // Needs points1 to have kept at least one entry after the pickup was removed.
            curPoint1 = points1[Random.Range(0,points1.Count)];
            SetCarPointTransform(curPoint1);
            guiCtrl.actionBtn.gameObject.SetActive(false);
            guiCtrl.actionBtn.image.sprite = doorBtnPic;
            carPainted = true;
            guiCtrl.ShowMessage("Deliver  car");
        }
        else
        {           
            yield return new WaitForSeconds(0.12f);           
            guiCtrl.fade.SetActive(true);
            yield return new WaitForSeconds(1.0f);
            DoFinish();
            yield return new WaitForSeconds(1.0f);
            gameCtrl.MissionCompleted(0);
        }        
    }
    
    public void DoFinish()
    {
        gameCtrl.curCar.GetComponent<CarLights>().LightsOn(true);
        gameCtrl.curCar.GetComponent<EVP.VehicleStandardInput>().enabled = true;
        gameCtrl.cam.GetComponent<EVP.VehicleCameraController>().target = gameCtrl.curCar.transform;
        gameCtrl.EnableCar();
        carStuffs.DoorClap();
        carPointGO.SetActive(false);
        guiCtrl.actionBtn.gameObject.SetActive(false);
        gameCtrl.navigator.SetActive(false); 
        // The stolen car is destroyed, so the next start spawns a fresh one.
        Destroy(carForHijack);
    }
}
