/*
 * Adds a tuning part to the car. On the first selection it instantiates tuningPart at mountPoint
 * under chassis, registers its meshes with the car for deformation, and tints it. Later selections
 * reactivate that same instance, and deselection hides it. PaintPart also runs when
 * TuningController.OnBtnColor sends it to the part's GameObject.
 */
using UnityEngine;

public class ReplaceablePart : MonoBehaviour
{
	public Transform tuningPart;
	public Transform mountPoint;
	public Transform chassis;
	public ColorSetting colorSetting;

	private Transform installedPart;
	private Transform car;

	void OnEnable()
	{
		car = transform.parent.parent.parent;
	}

	void OnBtnPart (bool selected) 
	{
		if (selected) 
		{
			ShowTuningPart();
		} 
		else 
		{
			HideTuningPart();
		}
	}

	void HideTuningPart () 
	{
		if (installedPart != null) 
		{
			installedPart.gameObject.SetActive (false);
		}
	}

	void ShowTuningPart () 
	{
		if (tuningPart) {
			if (installedPart != null) {
				installedPart.gameObject.SetActive (true);
			}else 
			{
				installedPart = Instantiate (tuningPart, mountPoint.position, mountPoint.rotation);
				installedPart.SetParent (chassis); 
				// Layer 9 goes on the part and its direct children only; deeper descendants keep
				// their layer.
				installedPart.gameObject.layer = 9;

				if (installedPart.transform.childCount > 0) 
				{
					foreach (Transform child in installedPart) 
					{
						child.gameObject.layer = 9;
					}
				}

				// Each MeshFilter on the part or a direct child is sent to the car as
				// SetDeformMeshes; DontRequireReceiver means no error if the car lacks that
				// method.
				SetDeformation(installedPart);
			}

			PaintPart();
		}
	}

	void PaintPart () 
	{
		if(installedPart != null)
		{
			Renderer r = null;

			try
			{
				r = installedPart.GetComponent<Renderer>();
			}catch{}

			// Only renderers without a main texture take carColor, so textured parts keep their
			// look.
			if(r && !r.material.mainTexture)
			{
				r.material.SetColor("_Color", colorSetting.carColor);
			}

			foreach (Transform child in installedPart) 
			{
				Renderer r2 = null;
				
				try
				{
					r2 = child.GetComponent<Renderer>();
				}catch{}

				if(r2 && !r2.material.mainTexture)
				{
					r2.material.SetColor("_Color", colorSetting.carColor);
				}
			}
		}
	}

	void SetDeformation(Transform part)
	{
		if(part.GetComponent<MeshFilter>())
		{
			car.SendMessage ("SetDeformMeshes", part.GetComponent<MeshFilter>(), SendMessageOptions.DontRequireReceiver);
		}

		//check for children
		if (part.transform.childCount > 0) 
		{
			foreach (Transform child in part) 
			{
				if(child.GetComponent<MeshFilter>())
				{
					car.SendMessage ("SetDeformMeshes", child.GetComponent<MeshFilter>(), SendMessageOptions.DontRequireReceiver);
				}
			}
		}
	}
}
