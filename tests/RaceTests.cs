/*
 * Plays the race levels through player commands and checks the spawned car, the timer, checkpoint
 * rewards, winning, time-out and the pause menu. Race runs Start, loads a level directly, waits a
 * tenth of a second and, unless choose is false, picks the Arrows controls. The timer and rewards
 * start only once a control is chosen. Money reads the saved coins, Car the driven car and Game
 * the live GameController on each access.
 */
using UnityEngine;
using Xunit;

public class RaceTests : GameTest
{
	static int Money { get { return PlayerPrefs.GetInt(Constants.MONEY_PREF); } }
	static Transform Car { get { return Commands.DrivenCar(); } }
	static GameController Game { get { return Object.FindObjectOfType<GameController>(); } }

	/// <summary>Opens a race level straight after the start and chooses the button controls.</summary>
	void Race(string level, bool choose = true)
	{
		Start();
		Engine.LoadScene(level);
		Run("wait 0.1");
		if (choose) Run("click Arrows");
	}

	[Fact]
	public void R1_selected_car_saved_level_control_starts_timer()
	{
		Start();
		PlayerPrefs.SetInt(Constants.SELECTED_CAR_PREF, 2);
		PlayerPrefs.SetInt("CurrentLevel", 1);
		Run("click Level1", "wait 2");
		// Only the selected car 2 is spawned, at Start. With CurrentLevel 1, race1 shows Track2
		// and hides Track1.
		Assert.Equal("race1", Scene);
		Assert.Equal(Constants.carName[2], Car.name);
		Assert.Equal(Find("Start").transform.position, Car.position);
		Assert.Null(Find(Constants.carName[0]));
		Assert.Null(Find(Constants.carName[1]));
		Assert.False(Find("Track1").activeSelf);
		Assert.True(Find("Track2").transform.GetChild(0).GetChild(0).gameObject.activeSelf);
		// The timer holds at 1:00 until a control is chosen; two seconds after GO it reads 0:58.
		Run("wait 1");
		Assert.Contains("Timer: \"1:00\"", Screen);
		Assert.Contains("[Wheel]", Screen);
		Run("click Wheel");
		Assert.Contains("GO!", Screen);
		Assert.DoesNotContain("SelectControl", Screen);
		Run("wait 2");
		Assert.Contains("Timer: \"0:58\"", Screen);
	}

	[Fact]
	public void R2_checkpoints_pay_growing_rewards_add_time_and_reset_there()
	{
		Race("race1");
		// The timer reads 0:58 after two seconds; CP1 adds 15 seconds, giving 1:13.
		Run("wait 2", "drive CP1");
		Assert.Equal(200, Money);
		Assert.Contains("Timer: \"1:13\"", Screen);
		Assert.Contains("CpCounter: \"1\"", Screen);
		Assert.Contains("\"+200\"", Screen);
		// The car is tipped and driven away, yet Reset puts it back at the last checkpoint passed,
		// with that checkpoint's rotation.
		Car.rotation = Quaternion.Euler(0, 0, 90);
		Run("drive Start", "click Reset");
		Assert.Equal(Find("CP1").transform.position, Car.position);
		Assert.Equal(Find("CP1").transform.eulerAngles, Car.eulerAngles);
		Run("wait 1", "drive CP2");
		// Checkpoints pay 200, 400, 800 and then 925, for totals of 600, 1400 and 2325.
		Assert.Equal(600, Money);
		Run("wait 1", "drive CP3");
		Assert.Equal(1400, Money);
		Run("wait 1", "drive CP4");
		Assert.Equal(2325, Money);
		Assert.Contains("CpCounter: \"4\"", Screen);
	}

	[Fact]
	public void R3_finish_wins_pays_saves_next_level_and_marks_complete()
	{
		Start();
		PlayerPrefs.SetInt("CurrentLevel", 1);
		Run("click Level1", "wait 2", "click Tilt", "wait 8");
		foreach (string cp in new[] { "CP1", "CP2", "CP3", "CP4", "Finish" }) Run("drive " + cp);
		Assert.Contains("You  Win!", Screen);
		// The finish adds 1000, resets CurrentLevel to 0 and marks race1 complete; an ad shows
		// within a second.
		Assert.Equal(2325 + 1000, Money);
		Assert.Equal(0, PlayerPrefs.GetInt("CurrentLevel"));
		Assert.Equal(1, PlayerPrefs.GetInt("race1Complete"));
		Output.Clear();
		Run("wait 1");
		Assert.Contains(Output, l => l.StartsWith("[ads]") && l.Contains(" shows "));
		Run("wait 1");
		Assert.Contains("GameOverPanel:\n      [Menu]", Screen);
		Assert.DoesNotContain("Restart", Screen);
		Assert.Contains("Money: \"3325\"\n", Screen);
		// After a win the timer is stopped, so no time-out appears even two minutes later.
		Run("wait 120");
		Assert.DoesNotContain("Time  is  out", Screen);
		Run("key Escape");
		Assert.Equal(Constants.MENU_SCENE, Scene);
		Run("wait 0.1");
		// Back in the menu Level 2 is no longer shown as disabled.
		Assert.Contains("[Level2]\n", Screen);
	}

	[Fact]
	public void R4_time_out_loses_then_offers_restart()
	{
		Race("race2");
		// race2 allows 90 seconds: the time-out appears at 90.0 s and the game-over panel two
		// seconds later.
		Run("wait 89.9");
		Assert.DoesNotContain("Time  is  out", Screen);
		Run("wait 0.1");
		Assert.Contains("Time  is  out", Screen);
		Assert.DoesNotContain("GameOverPanel", Screen);
		Run("wait 2");
		Assert.Contains("GameOverPanel:\n      [Restart]\n      [Menu]", Screen);
		Run("drive CP1", "drive CP2", "drive CP3", "drive CP4", "drive Finish", "wait 1");
		Assert.Equal(0, Money);
		// A finish after the time-out is no win: no reward, no next level, not marked complete.
		Assert.Contains("Time  is  out", Screen);
		Assert.False(PlayerPrefs.HasKey("CurrentLevel") || PlayerPrefs.HasKey("race2Complete"));
		Run("click Restart", "wait 2");
		Assert.Equal("race2", Scene);
		Assert.Contains("[Arrows]", Screen);
	}

	[Fact]
	public void R5_pause_restart_menu_and_change_camera()
	{
		Race("race1");
		EVP.VehicleCameraController cam = Object.FindObjectOfType<EVP.VehicleCameraController>();
		Run("click Camera");
		// One Camera click moves the camera to mode 1.
		Assert.Equal(1, cam.cameraMode);
		Run("key Escape", "wait 5");
		Assert.Contains("PausePanel:\n      [Continue]\n      [Restart]\n      [Menu]", Screen);
		Assert.DoesNotContain("Hud", Screen);
		Run("click Continue");
		// Five paused seconds leave the timer at 1:00.
		Assert.Contains("Timer: \"1:00\"", Screen);
		Assert.Contains("<Left>", Screen);
		Run("click Pause", "click Restart");
		// Restart resets the time scale at once, before the scene reloads.
		Assert.Equal(1f, Time.timeScale);
		Run("wait 2");
		Assert.Equal("race1", Scene);
		Run("key Escape", "click Menu");
		Assert.Equal(Constants.MENU_SCENE, Scene);
		Assert.Equal(1f, Time.timeScale);
		// Leaving for the menu must resume audio as well as time.
		Assert.False(AudioListener.pause);
	}

	[Fact]
	public void Checkpoints_pay_only_once_started_and_reward_caps_at_2500()
	{
		Race("race1", false);
		// Before a control is chosen a checkpoint pays nothing and is not counted.
		Run("drive CP1");
		Assert.Equal(0, Money);
		Assert.Contains("CpCounter: \"0\"", Screen);
		Run("click Tilt");
		Game.rewardForCheckpoint = 2050;
		Run("drive CP2");
		// With the reward set to 2050, CP2 pays 2300, and each later checkpoint is capped at 2500.
		Assert.Equal(2300, Money);
		Run("drive CP3", "drive CP4");
		Assert.Equal(2300 + 2500 + 2500, Money);
	}
}
