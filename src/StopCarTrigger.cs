using UnityEngine;

/// <summary>
/// Trigger of the mission marker and of the car service: sends StopCar to the parent once while
/// the player's car is inside, and Untriggered when it leaves. A parent without these is fine.
/// </summary>
public class StopCarTrigger : MonoBehaviour
{
    private bool triggered;

    /// <summary>
    /// Missions turn the marker off and on at each move, so the next place triggers afresh.
    /// </summary>
    void OnDisable()
    {
        triggered = false;
    }

    void OnTriggerStay(Collider other)
    {
        if(triggered || !IsPlayerCar(other))
        {
            return;
        }
        triggered = true;
        transform.parent.SendMessage("StopCar", SendMessageOptions.DontRequireReceiver);
    }

    void OnTriggerExit(Collider other)
    {
        if(!IsPlayerCar(other))
        {
            return;
        }
        triggered = false;
        transform.parent.SendMessage("Untriggered", SendMessageOptions.DontRequireReceiver);
    }

    /// <summary>
    /// The rule Checkpoint2 uses: the car's MeshCollider, with the Player tag on its root.
    /// </summary>
    bool IsPlayerCar(Collider other)
    {
        return other.GetType() == typeof(MeshCollider) && other.transform.root.CompareTag(Constants.PLAYER_TAG);
    }
}
