/*
 * Builds one race level from its name. MAIN gets the game, GUI, timer, money, input and steering
 * components, plus a RaceCamera that holds the follow controller of a separate camera. Every car
 * in Constants.carName and every track with its checkpoints are created inactive and handed to
 * GameController and its CpController. The level's index in Scenes.RaceLevels sets the time limit,
 * the win reward and the sideways pattern of the checkpoints. The canvas part wires the HUD,
 * controls, pause and game-over panels into GUIController fields. Two message labels become
 * prefabs for rewards and announcements.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A race level (race1, race2): MAIN runs a checkpoint race with the selected car on the saved
/// track; the levels differ in time, win reward and where the checkpoints lie.
/// </summary>
public static class RaceScene
{
	/// <summary>
	/// Two tracks of five checkpoints each; the fifth checkpoint of each track is named Finish.
	/// </summary>
	public const int Tracks = 2, CheckpointsPerTrack = 5;

	public static void Build(string level)
	{
		// Index of the level in Scenes.RaceLevels: race1 gives 0 and race2 gives 1. A name not in
		// the list gives -1, which makes the time limit 30 and the win reward 0.
		int n = System.Array.IndexOf(Scenes.RaceLevels, level);
		GameObject main = Editor.Obj("MAIN");
		main.tag = Constants.MAIN_TAG;
		GameController game = Editor.Add<GameController>(main);
		GUIController gui = Editor.Add<GUIController>(main);
		Editor.Add<Timer>(main);
		Editor.Add<PlayerMoney>(main);
		InputManager3 input = Editor.Add<InputManager3>(main);
		SteeringWheel wheel = Editor.Add<SteeringWheel>(main);
		GameObject camera = Editor.Obj("MainCamera");
		Editor.Add<Camera>(camera);
		EVP.VehicleCameraController follow = Editor.Add<EVP.VehicleCameraController>(camera);
		Editor.Add<RaceCamera>(main, r => r.cam = follow);

		game.startPoint = Editor.Obj("Start").transform;
		// race1 allows 60 and race2 allows 90.
		game.timeToWin = 60 + 30 * n;
		game.rewardForCheckpoint = 100;
		// race1 pays 1000 and race2 pays 2000.
		game.rewardForWin = 1000 * (n + 1);
		// Matches the length of cpController.levels set below.
		game.levelsCount = Tracks;
		game.cars = new GameObject[Constants.carName.Length];
		for (int i = 0; i < game.cars.Length; i++)
		{
			// Cars stand 10 apart along x at z -20, each painted its own colour: car 0 gets (0,
			// 0.2, 0.8) and car 1 gets (0.3, 0.2, 0.5).
			GameObject car = game.cars[i] = Editor.Obj(Constants.carName[i], null, 10 * i, 0, -20);
			car.tag = Constants.PLAYER_TAG;
			Editor.Mesh("Body", car.transform, Editor.Paint("Body" + i, new Color(0.3f * i, 0.2f, 0.8f - 0.3f * i)));
			Editor.Add<Rigidbody>(car);
			Editor.Add<MeshCollider>(car);
			// Every car starts inactive, as do every track and every checkpoint below.
			car.SetActive(false);
		}

		game.cpController = Editor.Add<CpController>(Editor.Obj("CpController"));
		game.cpController.levels = new GameObject[Tracks];
		for (int t = 0; t < Tracks; t++)
		{
			GameObject track = game.cpController.levels[t] = Editor.Obj("Track" + (t + 1));
			GameObject list = Editor.Obj("Checkpoints", track.transform);
			Transform[] points = new Transform[CheckpointsPerTrack];
			for (int k = 0; k < points.Length; k++)
			{
				// x follows (k + t + n) % 3 and is one of -60, 0 or 60; z steps by 150. For race1,
				// track 1, x runs -60, 0, 60, -60, 0 and z runs 150 to 750. Each next level or
				// track shifts the x pattern by one.
				GameObject cp = Editor.Obj(k < points.Length - 1 ? "CP" + (k + 1) : "Finish", list.transform, 60 * ((k + t + n) % 3 - 1), 0, 150 * (k + 1));
				// Yaw cycles -30, 0, 30 with the checkpoint index.
				cp.transform.rotation = Quaternion.Euler(0, 30 * (k % 3 - 1), 0);
				Editor.Add<Checkpoint>(cp);
				Editor.Trigger<MeshCollider>(cp, 5);
				cp.SetActive(false);
				points[k] = cp.transform;
			}
			// The checkpoints are passed in creation order, CP1 first and Finish last.
			Editor.Add<Checkpoints>(list, c => c.checkpoints = points);
			track.SetActive(false);
		}

		Transform canvas = Editor.Ui("Canvas", null).transform;
		// One HUD object serves as both hudGUI and hudRace.
		gui.hudGUI = gui.hudRace = Editor.Ui("Hud", canvas);
		gui.cpCounter = Editor.Label("CpCounter", gui.hudGUI.transform).gameObject;
		gui.timer = Editor.Label("Timer", gui.hudGUI.transform).gameObject;
		gui.money = Editor.Label("Money", gui.hudGUI.transform).gameObject;
		gui.messagesGUI = Editor.Ui("Messages", canvas);
		gui.messages = Editor.Label("Message", gui.messagesGUI.transform, "", false).gameObject;

		Transform common = (gui.controlGUICommon = Editor.Ui("Controls", canvas)).transform;
		Editor.Pedals(common, input);
		Editor.Button("Pause", common, game.SetPause);
		Editor.Button("Camera", common, game.ChangeCamera);
		Editor.Button("Reset", common, game.ResetCar);
		gui.toggleConfigGO = Editor.Toggle("Config", common, false, on => gui.OnToggleConfig()).gameObject;
		gui.toggleAbsGO = Editor.Toggle("ABS", common, true).gameObject;
		gui.toggleTcGO = Editor.Toggle("TC", common, true).gameObject;
		gui.toggleEspGO = Editor.Toggle("ESP", common, true).gameObject;

		gui.selectControl = Editor.Ui("SelectControl", canvas);
		// The three panels come back in order and fill controlGUI1 to controlGUI3.
		GameObject[] panels = Editor.Controls(canvas, gui.selectControl, input, wheel);
		gui.controlGUI1 = panels[0];
		gui.controlGUI2 = panels[1];
		gui.controlGUI3 = panels[2];
		Editor.Label("Hint", gui.controlGUI1.transform, "Tilt to steer");

		gui.pauseGUI = Editor.Ui("PausePanel", canvas, false);
		// Continue calls the same SetPause as the Pause button.
		Editor.Button("Continue", gui.pauseGUI.transform, game.SetPause);
		Editor.Button("Restart", gui.pauseGUI.transform, game.OnBtnRestart);
		Editor.Button("Menu", gui.pauseGUI.transform, game.OnBtnMenu);
		gui.gameOverGUI = Editor.Ui("GameOverPanel", canvas, false);
		gui.restartBtn = Editor.Button("Restart", gui.gameOverGUI.transform, game.OnBtnRestart).gameObject;
		Editor.Button("Menu", gui.gameOverGUI.transform, game.OnBtnMenu);
		Editor.Add<ExitByEscBtn>(gui.gameOverGUI, e => e.exitLevel = Constants.MENU_SCENE);

		// These labels are built without a parent and then turned into prefabs, which
		// GUIController keeps for reward and announcement messages.
		Text floating = Editor.Label("Reward", null);
		Editor.Add<FloatingMessages>(floating.gameObject);
		gui.floatingMessages = Editor.Prefab(floating.gameObject);
		Text expanding = Editor.Label("Announce", null);
		Editor.Add<ExpandingMessages>(expanding.gameObject, e => e.color = Color.yellow);
		gui.expandingMessages = Editor.Prefab(expanding.gameObject);
	}
}
