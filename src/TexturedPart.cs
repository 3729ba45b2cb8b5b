using UnityEngine;

public class TexturedPart : MonoBehaviour
{
	public Texture tuningTexture;
	public Texture tuningIlluminTexture;
	public Transform texturingModel;

	void Start()
	{
	}

	/// <summary>
	/// The same texture becomes both the main map and _EmissionMap. Deselecting leaves it in place.
	/// </summary>
	void OnBtnPart (bool selected) 
	{
		if(selected)
		{
			texturingModel.GetComponent<Renderer>().material.mainTexture = tuningTexture;
			texturingModel.GetComponent<Renderer>().material.SetTexture("_EmissionMap", tuningTexture);
		}
	}
}
