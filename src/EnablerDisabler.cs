/*
 * When a Player-tagged collider enters, it deactivates each listed GameObject that is still
 * active. Nothing here reactivates them.
 */
using UnityEngine;

public class EnablerDisabler : MonoBehaviour
{
    public GameObject[] disableGO;

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.CompareTag("Player"))
        {
            if (disableGO.Length > 0)
            {
                foreach (GameObject g in disableGO)
                {
                    if (g.activeSelf)
                    {
                        g.SetActive(false);
                    }
                }
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
    }
}
