/*
 * Shows one level object and forwards checkpoint triggers to that level's Checkpoints child.
 */
using UnityEngine;

public class CpController : MonoBehaviour
{
	public GameObject[] levels;
	public int indexCurrentLevel;
	private GameObject checkpoints;
	
	public void SetLevel (int _indexCurrentLevel)
	{
		indexCurrentLevel = _indexCurrentLevel;
		foreach(GameObject g in levels)
		{
			g.SetActive(false);
		}
		levels[indexCurrentLevel].SetActive(true);

		// Iterating a Transform visits its direct children, so every child of this object is
		// hidden too.
		foreach (Transform t in this.transform) 
		{
			t.gameObject.SetActive(false);
		}
		// CheckpointTriggered uses this reference, so SetLevel has to run first.
		checkpoints = levels[indexCurrentLevel].transform.FindChild("Checkpoints").gameObject;
	}

	void CheckpointTriggered () 
	{
		checkpoints.SendMessage("CheckpointTriggered");
	}
}
