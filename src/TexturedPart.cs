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
	/// The tuning texture becomes the main map and the illumination texture the _EmissionMap.
	/// Deselecting leaves them in place.
	/// </summary>
	void OnBtnPart (bool selected) 
	{
		if(selected)
		{
			texturingModel.GetComponent<Renderer>().material.mainTexture = tuningTexture;
			texturingModel.GetComponent<Renderer>().material.SetTexture("_EmissionMap", tuningIlluminTexture);
		}
	}
}
