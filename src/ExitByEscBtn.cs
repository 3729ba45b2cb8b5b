/*
 * Loads the scene named by exitLevel whenever Escape is pressed.
 */
using UnityEngine;

public class ExitByEscBtn : MonoBehaviour {

	public string exitLevel = "ads";

	void Update () {
		if(Input.GetKeyDown(KeyCode.Escape)) 
			Application.LoadLevel(exitLevel);
	}
}
