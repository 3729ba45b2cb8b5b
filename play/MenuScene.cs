/*
 * Builds the main menu scene. MAIN carries the menu controller, the player's money, a purchaser
 * with one 10000-coin product, and periodic ads. The canvas holds an animated logo, a sliding
 * column of buttons, link buttons, a settings panel and an exit dialog. Buttons call
 * MainMenuController methods directly. The controller is also handed the objects it works on: the
 * DisableAds button, the settings panel, the quality labels and the exit dialog. The loop adds one
 * Level button for each name in Scenes.RaceLevels, chained so that each level after the first
 * starts locked.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>menu2: the main menu on MAIN, its buttons, settings, exit dialog and the Level buttons.</summary>
public static class MenuScene
{
	public static void Build()
	{
		GameObject main = Editor.Obj("MAIN");
		main.tag = Constants.MAIN_TAG;
		MainMenuController menu = Editor.Add<MainMenuController>(main);
		Editor.Add<PlayerMoney>(main);
		Purchaser store = Editor.Add<Purchaser>(main, p => p.coins = new[] { 10000 });
		Editor.Add<AdsPeriodically>(main, a => { a.loc = Location.MainMenu; a.timeToShowAds = 25; a.showImmediate = true; });

		Transform canvas = Editor.Ui("Canvas", null).transform;
		Image logo = Editor.Picture("Logo", canvas);
		Editor.Add<MenuAnimator>(logo.gameObject, m => m.img = logo);
		Editor.Add<FadeColor>(Editor.Picture("Glow", logo.transform).gameObject);

		Transform buttons = Editor.Ui("Buttons", canvas).transform;
		Editor.Add<DoMoveX>(buttons.gameObject, d => { d.dir = Direction.Left; d.speed = 0.5f; });
		Editor.Add<DoScale>(Editor.Button("Play", buttons, menu.OnBtnPlay).gameObject);
		Editor.Button("FreeRide", buttons, menu.OnBtnFreeRide);
		Editor.Button("Garage", buttons, menu.OnBtnGarage);
		Editor.Button("Settings", buttons, menu.OnBtnSettings);
		for (int i = 0; i < Scenes.RaceLevels.Length; i++)
		{
			// level is declared before the button so the click handler can capture it; the handler
			// reads it only on a click, after Add below has set it.
			Level level = null;
			Button b = Editor.LockedButton("Level" + (i + 1), buttons, () => level.OnBtnLevel());
			// A copy for each iteration is needed because the for variable i is one variable
			// shared by every iteration, so a closure run later would otherwise see its final
			// value.
			int n = i;
			level = Editor.Add<Level>(b.gameObject, l =>
			{
				l.levelName = Scenes.RaceLevels[n];
				// Only the first level starts unlocked; each later one names the level before it
				// as openingLevelName, so race2 gets race1.
				l.isLocked = n > 0;
				l.openingLevelName = n > 0 ? Scenes.RaceLevels[n - 1] : null;
			});
		}

		Transform links = Editor.Ui("Links", canvas).transform;
		Editor.Button("Rate", links, menu.OnBtnRate);
		Editor.Button("More", links, menu.OnBtnMore);
		Editor.Button("Join", links, menu.OnBtnJoin);
		Editor.Button("Join2", links, menu.OnBtnJoin2);
		menu.disableAdsBtn = Editor.Button("DisableAds", links, () => store.BuyConsumable(0), false).gameObject;

		menu.settingsPanel = Editor.Ui("SettingsPanel", canvas, false);
		Transform quality = Editor.ValueButton("Quality", menu.settingsPanel.transform, menu.OnBtnQuality).transform;
		// The labels go Low, Medium, High, so index 0 is the lowest quality.
		menu.quality = new[] { Editor.Label("Low", quality, "Low"), Editor.Label("Medium", quality, "Medium"), Editor.Label("High", quality, "High") };

		menu.exitDlg = Editor.Ui("ExitDlg", canvas, false);
		Editor.Label("Question", menu.exitDlg.transform, "Exit the game?");
		Editor.Button("Yes", menu.exitDlg.transform, menu.OnBtnExitYes);
		// No only hides the dialog again and needs no controller method.
		Editor.Button("No", menu.exitDlg.transform, () => menu.exitDlg.SetActive(false));
	}
}
