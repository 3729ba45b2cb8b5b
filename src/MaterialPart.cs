/*
 * Puts its material on materialModel's renderer when selected; deselecting changes nothing.
 */
using UnityEngine;

public class MaterialPart : MonoBehaviour
{
	public Material material;
	public Transform materialModel;
	
	void OnBtnPart (bool selected) 
	{
		if(selected)
			materialModel.GetComponent<Renderer>().material = material;
	}
}
