/*
 * Switches the front lights and projector on or off together; the other light objects are not
 * touched here.
 */
using UnityEngine;

public class CarLights : MonoBehaviour {

    public GameObject frontLightL;
    public GameObject frontLightR;
    public GameObject projector;
    public GameObject brakeLightL;
    public GameObject brakeLightR;
    public GameObject reverseLightL;
    public GameObject reverseLightR;
    public GameObject flashLightL;
    public GameObject flashLightR;
    public bool defaultIsOn;

    void Start()
    {
        // Applies the inspector default when the car spawns.
        LightsOn(defaultIsOn);
    }

    public void LightsOn (bool on)
    {
        frontLightL.SetActive(on);
        frontLightR.SetActive(on);
        projector.SetActive(on);
    }
}
