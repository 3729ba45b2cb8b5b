/*
 * Reveals the track's checkpoints one at a time: the first is shown at start, and each trigger
 * activates the next, tells the MAIN object its number and aims the look-at point there, until the
 * last reports the finish.
 */
using UnityEngine;

public class Checkpoints : MonoBehaviour {
	public Transform[] checkpoints;
	private GameObject main;
	private int countFindedCheckpoints = 0;

	void Start () {
		main = GameObject.FindGameObjectWithTag("MAIN");
		checkpoints[0].gameObject.SetActive(true);
		main.GetComponent<GameController>().SetLookAtPoint(checkpoints[0]);
	}

	void CheckpointTriggered () {
		NextCheckpoint();
	}

	void NextCheckpoint () {
		// Pre-increment: with three checkpoints, the first two triggers show the second and third,
		// and the third trigger raises the count to 3 and sends the finish.
		if (++countFindedCheckpoints < checkpoints.Length) {
			checkpoints[countFindedCheckpoints].gameObject.SetActive(true);
			main.SendMessage("CheckpointTriggered", countFindedCheckpoints.ToString());
			main.GetComponent<GameController>().SetLookAtPoint(checkpoints[countFindedCheckpoints]);
		}
		else 
			main.SendMessage("FinishLineTriggered", countFindedCheckpoints.ToString());
	}
}
