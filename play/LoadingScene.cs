using UnityEngine;

/// <summary>loading: opens the scene the caller stored in prefs after a short delay.</summary>
public static class LoadingScene
{
	public static void Build()
	{
		GameObject main = Editor.Obj("Loader");
		Editor.Add<LevelLoader>(main, l => { l.readLevelFromPrefs = true; l.delay = 1.5f; });
		Editor.Add<AdsPeriodically>(main, a => { a.loc = Location.Loading; a.timeToShowAds = 1; });
		Editor.Label("Loading", Editor.Ui("Canvas", null).transform, "Loading...");
	}
}
