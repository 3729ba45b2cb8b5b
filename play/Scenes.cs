using UnityEngine;

/// <summary>The scenes of the build, each made by its builder when the game loads it.</summary>
public static class Scenes
{
	/// <summary>The race levels that the menu's Level buttons name.</summary>
	public static readonly string[] RaceLevels = { "race1", "race2" };

	public static void RegisterAll(Market market)
	{
		Engine.RegisterScene(Constants.INIT_SCENE, () => InitScene.Build(market));
		Engine.RegisterScene(Constants.MENU_SCENE, MenuScene.Build);
		Engine.RegisterScene(Constants.LOAD_SCENE, LoadingScene.Build);
		Engine.RegisterScene(Constants.GARAGE_SCENE, GarageScene.Build);
		Engine.RegisterScene(Constants.GAME_SCENE, FreeRideScene.Build);
		foreach (string level in RaceLevels)
		{
			string name = level;
			Engine.RegisterScene(name, () => RaceScene.Build(name));
		}
	}
}
