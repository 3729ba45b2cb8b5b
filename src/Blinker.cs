/*
 * Alternates a red and a blue light object at a set interval like a siren, with an AudioSource
 * playing while it is on.
 */
using UnityEngine;


public class Blinker : MonoBehaviour {

    public GameObject redBlink;
    public GameObject blueBlink;
    public float interval;
    private float time;
    private bool blink;
    private bool enable;


    void Start () {
        time = interval;
        // Starts switched off, with both lights hidden and the sound stopped.
        Stop();
    }

	void Update ()
    {
        if (enable)
        {

            time -= Time.deltaTime;
            if (time <= 0)
            {
                time = interval;
                // Flipping each interval keeps exactly one of the two lights visible while
                // blinking.
                blink = !blink;
                redBlink.SetActive(blink);
                blueBlink.SetActive(!blink);
            }
        }
    }

    /// <summary>
    /// Toggles the siren; turning it on starts only the sound, and the lights appear at the first
    /// interval tick.
    /// </summary>
    public void OnOff()
    {
        enable = !enable;

        if (enable)
        {
            Play();
        }
        else
        {
            Stop ();
        }
    }

    void Play()
    {
        GetComponent<AudioSource>().Play();
    }

    public void Stop()
    {
        enable = false;
        GetComponent<AudioSource>().Stop();
        redBlink.SetActive(false);
        blueBlink.SetActive(false);
    }
}
