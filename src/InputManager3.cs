/*
 * Holds the player's driving input for other components to read. Accelerate, Brake and the two
 * steer buttons are set from outside, and Update writes Steer each frame from the chosen control
 * mode. Start hides every control GUI, disables the SteeringWheel component and sets ControlType
 * to -1, so nothing steers until OnBtnControlType picks a mode. The ControlType setter then shows
 * that mode's GUI and prepares it. Mode 0 smooths accelerometer tilt, mode 1 ramps a button-driven
 * value in ArrowLerper, and mode 2 copies the steering wheel value. ShiftGear and the
 * ManualTransmission setter drive the gear GUI.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class InputManager3 : MonoBehaviour 
{    
    public bool Accelerate {get;set;}
    public bool Brake {get;set;}
    public float Steer {get;set;}
    public bool LeftSteerBtn {get;set;}
    public bool RightSteerBtn {get;set;}
  
    /// <summary>
    /// Indexed by control type: SetControlType activates controlGui[ControlType], so every type
    /// passed in needs an entry here.
    /// </summary>
    public GameObject[] controlGui;  
    
    public int ControlType
    {
        get {return controlType;}
        set
        {
            controlType = value;
            // Assigning the property is what applies a mode; writing controlType alone would skip
            // the GUI and filter setup.
            SetControlType();
        }
    }
    
    public bool ManualTransmission 
    { 
        get { return manualTransmission; }
        set
        {
            manualTransmission = value;
            EnableManualTransmission();
        }
    }    
    
    public int TransmissionInput {get;set;} 
    public Sprite[] transmissionPic;
    public GameObject transmissionGui;
    public float deltaSteer = 0.05f;
    public float deltaSteerReturn = 0.5f;
    
    private SteeringWheel steeringWheel;
    
    private float AccelerometerUpdateInterval = 1.0f / 60.0f;
    private float LowPassKernelWidthInSeconds = 0.1f;
    private float lowPassValue;
    private float LowPassFilterFactor;
    
    private int controlType = -1;
    private bool manualTransmission;
    private float steerAccum;   
    private float wheelInput; 
 
    void Start () 
    {
        foreach(GameObject gui in controlGui)
        {
            gui.SetActive(false);
        }   
        
        steeringWheel = GetComponent<SteeringWheel>();
        steeringWheel.enabled = false;   

        ControlType = -1;          
    }
    
    void SetControlType()
    {
        if(ControlType == -1)
        {
            return;
        }
        
        controlGui[ControlType].SetActive(true);
  
        if(ControlType == 0)
        {            
            // With the defaults the factor is (1/60)/0.1 ≈ 0.167, so each frame the filtered value
            // moves a sixth of the way to the raw reading. For example, from 0 toward a tilt of
            // 0.6 it becomes 0.1.
            LowPassFilterFactor = AccelerometerUpdateInterval /LowPassKernelWidthInSeconds;    
            // Seeding with the current tilt keeps Steer from jumping when tilt mode starts.
            lowPassValue = Input.acceleration.x;
        }
        else if(ControlType == 2)
        {
            steeringWheel.enabled = true;
        }        
    }
    
    /// <summary>
    /// Handler of the control-selection buttons. The SendMessage also reaches SetControlType()
    /// here again, which only repeats the same settings.
    /// </summary>
    public void OnBtnControlType(int type)
    {
        ControlType = type;
        SendMessage("SetControlType", type);
    }
    
    void EnableManualTransmission()
    {
        transmissionGui.SetActive(manualTransmission);
    }
    
    void Update()
    {
        // Until a mode is chosen, Steer keeps its last value; types other than 0–2 fall through
        // the switch and also leave it unchanged.
        if(controlType == -1)
        {
            return;
        }
        
        switch(controlType)
        {
            case 0:
                lowPassValue = Mathf.Lerp(lowPassValue, Input.acceleration.x, LowPassFilterFactor);
                Steer = lowPassValue;
            break;
            
            case 1:
                Steer = ArrowLerper();
            break;
            
            case 2:
                Steer = steeringWheel.SteeringWheelValue;
            break;
        }
    }
    
    /// <summary>
    /// Called once per frame in mode 1. The value moves by deltaSteer per frame while a button is
    /// held, and returns toward 0 by deltaSteerReturn per frame when none is held.
    /// </summary>
    private float ArrowLerper()
    {
        if(LeftSteerBtn)
        {
            if(steerAccum > -1)
            {
                steerAccum -= deltaSteer; 
                // The clamp to [-1, 0] means pressing left while steering right drops straight to
                // 0: from 0.3 it becomes 0.25, then clamps to 0.
                steerAccum = Mathf.Clamp(steerAccum, -1, 0);
            }
        } 
        
        if(RightSteerBtn)
        {
            if(steerAccum < 1)
            { 
                steerAccum += deltaSteer;
                // Clamping to [0, 1] also means that with both buttons held, the left step is
                // undone and any negative value is pulled up to 0.
                steerAccum = Mathf.Clamp(steerAccum, 0, 1);
            }
        }
        
        if(!LeftSteerBtn && !RightSteerBtn)
        {    
            if(steerAccum == 0) return steerAccum;
            // Values within deltaSteerReturn snap to 0, and larger ones step toward it. With the
            // default 0.5, a full lock of 1 becomes 0.5 on the first released frame and 0 on the
            // next.
            if(-deltaSteerReturn <= steerAccum && steerAccum <= deltaSteerReturn)
            {
                steerAccum = 0;
                return steerAccum;
            }
            if(steerAccum > deltaSteerReturn)
            {
                steerAccum -= deltaSteerReturn;
            }
            if(steerAccum < -deltaSteerReturn)
            {
                steerAccum += deltaSteerReturn;
            }
        }
        
        return steerAccum;
    }
    
    public void ShiftGear()  
    {
        // Toggles between 0 and 2, and any value other than 0 goes back to 0. Sprite 1 is shown
        // for 2 and sprite 0 for 0.
        if(TransmissionInput == 0)
        {
            TransmissionInput = 2;
            transmissionGui.GetComponent<Image>().sprite = transmissionPic[1];
        }
        else
        {
            TransmissionInput = 0;
            transmissionGui.GetComponent<Image>().sprite = transmissionPic[0];
        }
    }
    
    public void Reset()
    {
        // Steer is left alone here; in modes 0–2, Update rewrites it on the next frame.
        Accelerate = false;
        Brake = false;
        LeftSteerBtn = false;
        RightSteerBtn = false;
    } 
    
} 
