/*
 * Raises wheels and lowers the car from heights captured in Awake in the garage, or moves carParts
 * relatively in the game.
 */
using UnityEngine;

public class LengthSetting : MonoBehaviour
{
	public float wheelDeltaPosY;
	public Transform[] wheels;

	private float carPosY;
	private float wheelPosY;

	public Transform car;
	public bool isGarage;

	public Transform[] carParts;

	void Awake()
	{
		car = transform.parent.parent.parent;
		
		if(wheels.Length > 0)
			wheelPosY = wheels[0].localPosition.y;
		
		carPosY = car.localPosition.y;
	}

	void OnBtnPart (bool selected) 
	{
		if(isGarage)
		{
			if(selected)
			{
				foreach(Transform item in wheels)
				{
					item.localPosition = new Vector3(item.localPosition.x, wheelPosY + wheelDeltaPosY, item.localPosition.z);
				}

				float dy = Mathf.Abs(wheelDeltaPosY * 0.5f);

				// Example: wheelDeltaPosY 0.2 and carPosY 1 give a car height of 1 - 0.2 - 0.1 =
				// 0.7.
				car.localPosition = new Vector3(car.localPosition.x, carPosY - wheelDeltaPosY - dy, car.localPosition.z);
			}
		}
		else
		{
			if(selected && carParts.Length > 0)
			{
				foreach(Transform part in carParts)
				{
					Vector3 pos = part.localPosition;
					// Relative move, so each selected call lowers carParts again; deselection does
					// nothing.
					pos.y -= wheelDeltaPosY;
					part.localPosition = pos;
				}
			}
		}
	}
}
