using UnityEngine;

public static class RaceScene
{
	public static void Build(string level)
	{
	}
}
