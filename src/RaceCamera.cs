using UnityEngine;

/// <summary>
/// On the race MAIN object: GameController sends SetCar (from its Awake, so cam is set in the
/// scene) and ChangeCam here.
/// </summary>
public class RaceCamera : MonoBehaviour
{
	public EVP.VehicleCameraController cam;

	void SetCar(GameObject car)
	{
		cam.target = car.transform;
	}

	void ChangeCam()
	{
		cam.NextCameraMode();
	}
}
