/*
 * Shows the stock parts while selected and hides them otherwise.
 */
using UnityEngine;

public class OriginalPart : MonoBehaviour
{
	public Transform[] originalPart;

	void OnBtnPart (bool selected) 
	{
		foreach(Transform item in originalPart)
		{
			item.gameObject.SetActive(selected);
		} 
	}
}
