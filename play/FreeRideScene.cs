using UnityEngine;

public static class FreeRideScene
{
	public static void Build()
	{
	}
}
