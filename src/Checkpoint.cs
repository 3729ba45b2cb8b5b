/*
 * When a Player-tagged collider enters, it marks itself triggered and deactivates, tells its
 * parent, and makes its transform the GameController's reset point.
 */
using UnityEngine;

public class Checkpoint : MonoBehaviour {

	public bool isTriggered;
	void OnTriggerEnter (Collider other){
		if(other.gameObject.CompareTag("Player")){
			isTriggered = true;
			gameObject.SetActive(false);
			transform.parent.SendMessage("CheckpointTriggered");
			GameObject.FindGameObjectWithTag("MAIN").GetComponent<GameController>().SetResetPoint(transform);
		}
	}
}
