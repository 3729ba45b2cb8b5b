using UnityEngine;

/// <summary>
/// The car service door: shown while a car is being repainted inside, hidden otherwise.
/// </summary>
public class ServiceDoor : MonoBehaviour
{
	public GameObject door;

	public void CloseServiceDoor()
	{
		door.SetActive(true);
	}

	public void OpenServiceDoor()
	{
		door.SetActive(false);
	}
}
