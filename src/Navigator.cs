using UnityEngine;

/// <summary>
/// Arrow that turns toward the current mission target each frame, keeping its own height so it
/// stays level.
/// </summary>
public class Navigator : MonoBehaviour
{
	public Transform target;

	void Update()
	{
		if(target)
			transform.LookAt(new Vector3(target.position.x, transform.position.y, target.position.z));
	}
}
