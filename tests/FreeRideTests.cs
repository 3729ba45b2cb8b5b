/*
 * Drives the free-ride game scene through the player's command lines and checks the car's look,
 * the steering inputs, the pause menu, the free-ride actions, the missions at the map points and
 * the scenery. FreeRide runs Start, writes the prefs the scene will read, loads the game scene,
 * waits a tenth of a second and then clicks the chosen control. Stop drives to a named object and
 * lets the game react. Apply also clicks Apply, which starts a point's mission. Game, Input3 and
 * Car search for the live objects on every access, so they still work after a scene reload.
 */
using System;
using System.Linq;
using UnityEngine;
using Object = UnityEngine.Object;
using Image = UnityEngine.UI.Image;
using Random = UnityEngine.Random;
using Xunit;

public class FreeRideTests : GameTest
{
	GameController2 Game { get { return Object.FindObjectOfType<GameController2>(); } }
	InputManager3 Input3 { get { return Object.FindObjectOfType<InputManager3>(); } }
	Transform Car { get { return Game.curCar.transform; } }
	/// <summary>
	/// Reads the shared material of the car's "Body" child, so the assertions compare the material
	/// the game assigned: its name for the look, its colour for the paint.
	/// </summary>
	static Material BodyOf(Transform car) { return car.Find("Body").GetComponent<Renderer>().sharedMaterial; }

	/// <summary>Free ride with that car and control; taxi and police owned.</summary>
	void FreeRide(int car = 0, string control = "Arrows", Action prefs = null)
	{
		// The prefs are written after Start and before LoadScene, so the game scene is what reads
		// them.
		Start();
		PlayerPrefs.SetInt(Constants.SELECTED_CAR_PREF, car);
		// Marks cars 1 and 2 as open; car 0 gets no open flag here.
		for (int i = 1; i < 3; i++) PlayerPrefs.SetInt(Constants.OPEN_CAR_PREF + i, 1);
		// The callback runs after the writes above, so it can override them: F6 passes
		// PlayerPrefs.DeleteAll, which also clears the selected car and both open flags.
		if (prefs != null) prefs();
		Engine.LoadScene(Constants.GAME_SCENE);
		Run("wait 0.1");
		// A null control leaves the choice unanswered, so a test can check the screen first or
		// pick another path, such as Manual and Wheel in F2.
		if (control != null) Run("click " + control);
	}

	void Stop(string place) { Run("drive " + place, "wait 0.1"); }

	void Apply(string point) { Stop(point); Run("click Apply"); }

	[Fact]
	public void F1_selected_car_as_simple_taxi_or_police_with_saved_look()
	{
		// Index by car: 0 is the plain car (given skin 1 below), 1 the taxi, 2 the police car.
		// Each keeps white, yellow or blue even though colour pref 1 is saved.
		string[] looks = { "Camo", "Taxi", "Police" };
		Color[] colours = { Color.white, Color.yellow, Color.blue };
		for (int car = 0; car < 3; car++)
		{
			// Red paint: skin 0 takes it, the taxi and police materials and other skins do not.
			int skin = car == 0 ? 1 : 0;
			FreeRide(car, null, () => { PlayerPrefs.SetInt(Constants.CAR_SKIN_PREF, skin); PlayerPrefs.SetInt(Constants.CAR_RIMS_PREF, 2); PlayerPrefs.SetInt(Constants.CAR_COLOR_PREF, 1); });
			Assert.Contains("[Arrows]", Screen);
			Assert.StartsWith(looks[car], BodyOf(Car).name);
			Assert.Equal(colours[car], BodyOf(Car).color);
			Assert.Equal(car == 1, Find("TaxiSign").activeSelf);
			Assert.Equal(car == 2, Find("PoliceLights").activeSelf);
			Assert.Equal(car == 2, Screen.Contains("[Siren]") && Screen.Contains("[Horn]"));
			// Rim set 2 appears only on car 0; the taxi and police car ignore the saved rims.
			Assert.Equal(car == 0, Car.Find("Wheel0/Rims2").gameObject.activeSelf);
		}
		// With no skin pref, car 0 uses skin 0, and colour pref 1 shows as red.
		FreeRide(0, null, () => PlayerPrefs.SetInt(Constants.CAR_COLOR_PREF, 1));
		Assert.Equal(Color.red, BodyOf(Car).color);
		// A saved skin or rim set past this car's last one shows the last one.
		FreeRide(0, null, () => PlayerPrefs.SetInt(Constants.CAR_SKIN_PREF, 3));
		Assert.StartsWith("Flames", BodyOf(Car).name);
		// Rims pref 3 shows set 2, the last one.
		FreeRide(0, null, () => PlayerPrefs.SetInt(Constants.CAR_RIMS_PREF, 3));
		Assert.True(Car.Find("Wheel0/Rims2").gameObject.activeSelf);
	}

	[Fact]
	public void F2_tilt_buttons_wheel_and_gear()
	{
		FreeRide();
		// Steering ramps rather than jumping. Holding Right for 0.2 s gives 0.35. Switching
		// straight to Left gives only -0.05. Releasing after 0.5 s gives 0.3, and 0.1 s later it
		// is back to 0.
		Run("press Right", "wait 0.2");
		Assert.Equal(0.35f, Input3.Steer, 3);
		Run("release Right", "press Left");
		Assert.Equal(-0.05f, Input3.Steer, 3);
		Run("release Left", "press Right", "wait 0.5", "release Right");
		Assert.Equal(0.3f, Input3.Steer, 3);
		Run("wait 0.1");
		Assert.Equal(0f, Input3.Steer);

		FreeRide(0, "Tilt");
		// The tilt value is approached gradually: 0.1 at once, 0.6 after two seconds.
		Run("tilt 0.6");
		Assert.Equal(0.1f, Input3.Steer, 3);
		Run("wait 2");
		Assert.Equal(0.6f, Input3.Steer, 2);

		FreeRide(0, null);
		Assert.DoesNotContain("[Gear]", Screen);
		// The gear button appears only with Manual. A wheel turned by 90 reads as steer 0.5. One
		// Gear click sets transmission input 2 with the "Reverse" sprite.
		Run("click Manual", "click Wheel", "press SteeringWheel 90");
		Assert.Contains("[Gear]", Screen);
		Assert.Equal(0.5f, Input3.Steer, 2);
		Run("release SteeringWheel", "wait 0.3");
		Assert.Equal(0f, Input3.Steer);
		Run("click Gear");
		Assert.Equal(2, Input3.TransmissionInput);
		Assert.Equal("Reverse", Find("Gear").GetComponent<Image>().sprite.name);
	}

	[Fact]
	public void F3_pause_continue_restart_menu()
	{
		FreeRide();
		Run("key Escape");
		// The dog's position is taken after pausing. Over two paused seconds it moves less than
		// 0.001, whereas F11 shows it moving more than 1 in one unpaused second.
		Vector3 dog = Find("Dog").transform.position;
		Run("wait 2");
		Assert.Contains("PauseMenu", Screen);
		Assert.False(Screen.Contains("[Skip]") || Screen.Contains("ButtonControls"));
		Assert.True((Find("Dog").transform.position - dog).magnitude < 0.001f);
		Run("click Continue");
		Assert.Contains("ButtonControls", Screen);
		// Starting a mission is what makes Skip appear in the pause menu.
		Apply("Point3");
		Run("click Pause");
		Assert.Contains("[Skip]", Screen);
		Run("click Restart", "wait 2");
		Assert.Equal(Constants.GAME_SCENE, Scene);
		Run("key Escape", "click Menu");
		Assert.Equal(Constants.MENU_SCENE, Scene);
		// Leaving for the menu from a pause must put the time scale back to 1.
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void F4_horn_siren_camera_and_reset_once_a_second()
	{
		FreeRide(2);
		// A car that already carries an AudioSource plays through it.
		Car.gameObject.AddComponent<AudioSource>();
		Run("click Horn", "click Siren", "wait 0.6");
		bool red = Find("Red").activeSelf;
		Assert.True(Printed("Car: PoliceHorn2") && Printed("PoliceLights: Siren"));
		Assert.NotEqual(red, Find("Blue").activeSelf);
		Run("wait 0.6");
		Assert.NotEqual(red, Find("Red").activeSelf);
		Run("click Camera");
		Assert.True(Printed("[camera] mode High"));
		Vector3 p = Car.position;
		// Two Resets in one moment move the car by Vector3.one only once. After a one-second wait
		// a third Reset moves it again, to p + 2 * Vector3.one.
		Run("click Reset", "click Reset");
		Assert.Equal(p + Vector3.one, Car.position);
		Run("wait 1", "click Reset");
		Assert.Equal(p + 2 * Vector3.one, Car.position);
	}

	[Fact]
	public void F5_service_repairs_only_a_damaged_car()
	{
		FreeRide();
		Stop("Service");
		Assert.DoesNotContain("[Action]", Screen);
		// The crash marks the car damaged; only then does Service offer the Paint action.
		Run("drive StartPoint", "crash");
		Stop("Service");
		Assert.Contains("[Action]", Screen);
		Assert.Equal("Paint", Find("Action").GetComponent<Image>().sprite.name);
		Stop("StartPoint");
		Assert.DoesNotContain("[Action]", Screen);
		Stop("Service");
		Run("click Action");
		Assert.False(Car.GetComponent<CarStuffs>().isDamagedCar);
		Assert.DoesNotContain("[Action]", Screen);
	}

	[Fact]
	public void F6_briefing_warning_quit_and_apply()
	{
		// With all prefs deleted the taxi and police cars are locked, so Point2 and Point1 show
		// warnings and no Apply.
		FreeRide(0, "Arrows", () => PlayerPrefs.DeleteAll());
		Stop("Point2");
		Assert.Contains("Picture (taxi)", Screen);
		Assert.Contains("TaxiWarning", Screen);
		Assert.DoesNotContain("[Apply]", Screen);
		Run("click Quit");
		Assert.DoesNotContain("Briefing", Screen);
		// Quitting hides the marker of the point the car stands on, and leaving for StartPoint
		// shows it again.
		Assert.False(Find("Point2").GetComponent<MeshRenderer>().enabled);
		Stop("StartPoint");
		Assert.True(Find("Point2").GetComponent<MeshRenderer>().enabled);
		Stop("Point1");
		Assert.Contains("PoliceWarning", Screen);
		Run("click Quit");
		Apply("Point3");
		Assert.True(Find("Mission3").activeSelf && !Find("Point1").activeSelf);
	}

	[Fact]
	public void F7_route_of_checkpoints_pays_its_reward()
	{
		FreeRide();
		Apply("Point1");
		Run("wait 4.5");
		// Iterates a snapshot of the route, so the loop is unaffected if the mission changes its
		// list as gates are passed. Each gate must sit on the next checkpoint, with the left sign
		// shown only when nextDir is Left.
		foreach (Transform point in Find("Mission1").GetComponent<Mission_01>().curCheckpoints.ToArray())
		{
			Transform gate = Find("Gate(Clone)").transform;
			Assert.Equal(point.position, gate.position);
			Assert.Equal(point.GetComponent<CheckpointNeighbour>().nextDir == Direction.Left, gate.Find("SignL1").gameObject.activeSelf);
			Run("drive Gate");
		}
		Assert.Contains("Message: \"Completed\"", Screen);
		Assert.Contains("Reward: \"+1500\"", Screen);
		Assert.Equal(1500, PlayerPrefs.GetInt(Constants.MONEY_PREF));
	}

	[Fact]
	public void F8_taxi_picks_up_and_drops_off_a_passenger()
	{
		FreeRide();
		Apply("Point2");
		Assert.True(Find("TaxiSign").activeSelf);
		// The passenger is a Man or a Woman clone; either one is tracked through pickup and
		// drop-off.
		GameObject passenger = Find("Man(Clone)") ?? Find("Woman(Clone)");
		Stop("Stop");
		Run("click Action", "wait 1.1");
		Assert.True(Printed("Car: Horn") && Find("Fade").activeSelf);
		Run("wait 1");
		Assert.False(passenger.activeSelf);
		// Once the pickup is done the car is no longer kinematic, so it can drive again.
		Assert.False(Car.GetComponent<Rigidbody>().isKinematic);
		Stop("Stop");
		Run("click Action", "wait 2.2");
		Assert.True(passenger.activeSelf);
		Assert.Contains("Reward: \"+800\"", Screen);
		Assert.False(Find("TaxiSign").activeSelf);
		// At the end of the job the car's own skin-0 material is back.
		Assert.StartsWith("Paint", BodyOf(Car).name);
	}

	[Fact]
	public void F9_car_job_takes_repaints_and_delivers_a_car()
	{
		FreeRide();
		Apply("Point3");
		Stop("Stop");
		Run("click Action", "wait 1.2");
		Transform taken = Commands.DrivenCar();
		Assert.NotEqual(Car, taken);
		Color before = BodyOf(taken).color;
		Stop("Stop");
		// The repaint draws the colour it already has: it must still change.
		int same = Array.IndexOf(taken.GetComponent<ColorSetting>().carColors, before);
		Random.InitState(Enumerable.Range(0, 99).First(n => { Random.InitState(n); return Random.Range(0, 5) == same; }));
		Run("click Action", "wait 0.5");
		Assert.True(Find("Door").activeSelf);
		Run("wait 1.7");
		Assert.False(Find("Door").activeSelf);
		Assert.NotEqual(before, BodyOf(taken).color);
		Stop("Stop");
		Run("click Action", "wait 2.2");
		Assert.Equal(Car, Commands.DrivenCar());
		// Unity's bool conversion of a destroyed object is false, so this asserts the job car was
		// destroyed on delivery.
		Assert.False(taken);
		Assert.Contains("Reward: \"+2000\"", Screen);
	}

	[Fact]
	public void F10_countdown_timer_time_out_skip_and_one_time()
	{
		FreeRide();
		Apply("Point1");
		Run("wait 1");
		// The countdown shows "3" at one second and "GO" at four; one second later the 60-second
		// timer reads 0:59.
		Assert.Contains("Countdown: \"3\"", Screen);
		Run("wait 3");
		Assert.Contains("Countdown: \"GO\"", Screen);
		Run("wait 1");
		Assert.Contains("Timer: \"0:59\"", Screen);
		Run("wait 60");
		Assert.Contains("Message: \"Mission  Failed\"", Screen);
		// After the time-out Point1 is active again, so the mission can be retried.
		Assert.True(Find("Point1").activeSelf);
		Apply("Point1");
		Run("wait 1.5", "key Escape", "click Skip", "wait 0.1");
		Assert.Contains("Message: \"Mission  Skipped\"", Screen);
		Assert.True(Find("Point1").activeSelf);
		// Skipped during its countdown: the next run counts again, runs its timer and frees the car.
		Apply("Point1");
		Run("wait 5");
		Assert.Contains("Timer: \"0:59\"", Screen);
		Assert.False(Car.GetComponent<Rigidbody>().isKinematic);
		// Drives through each gate until none is active, capped at 12 because a route has at most
		// 10 checkpoints (checked in the last test).
		for (int i = 0; i < 12 && Find("Gate(Clone)").activeInHierarchy; i++) Run("drive Gate");
		Run("wait 0.1");
		// A completed Point1 mission does not return, and Point2 is shown.
		Assert.False(Find("Point1").activeSelf);
		Assert.True(Find("Point2").activeSelf);
	}

	[Fact]
	public void F11_scenery_lights_and_tuning_parts()
	{
		// The menu's buttons slide in from the right and stop where they stand.
		Start();
		Assert.True(Find("Buttons").transform.position.x > 500);
		Run("wait 1");
		Assert.Equal(0f, Find("Buttons").transform.position.x);
		// Car 0's saved installed-parts string leads to the sport front bumper, LED headlights,
		// black tint and a body lowered to -0.1 checked below.
		FreeRide(0, "Arrows", () => PlayerPrefs.SetString(Constants.INSTALLED_PARTS_PREF + 0, "100000221"));
		Vector3 dog = Find("Dog").transform.position;
		Run("wait 1");
		Assert.True(Find("Dog").transform.position.x > dog.x + 1);
		Assert.True(Find("Windmill").transform.eulerAngles.y > 50);
		// Inside the tunnel the trees are hidden and the tunnel light is on.
		Stop("Tunnel");
		Assert.False(Find("Trees").activeSelf);
		Assert.True(Find("LightL").activeSelf);
		Assert.True(Find("BumperFrontSport(Clone)").activeSelf);
		Assert.False(Car.Find("BumperFront").gameObject.activeSelf);
		Assert.Equal("HeadlightsLed", Car.Find("Headlights").GetComponent<Renderer>().sharedMaterial.mainTexture.name);
		Assert.StartsWith("WindowTintBlack", Car.Find("WindowTint").GetComponent<Renderer>().sharedMaterial.name);
		Assert.Equal(-0.1f, Car.Find("Body").localPosition.y, 3);
	}

	[Fact]
	public void Ads_wait_while_a_mission_timer_runs()
	{
		FreeRide();
		Assert.True(Game.CanShowAds());
		Apply("Point3");
		// A Point3 job has no timer, so ads stay allowed.
		Assert.True(Game.CanShowAds());
		Run("key Escape", "click Skip", "wait 0.1");
		Apply("Point1");
		// A Point1 mission blocks ads as soon as it is applied, before its countdown ends.
		Assert.False(Game.CanShowAds());
	}

	[Fact]
	public void Route_is_neighbours_without_repeats_and_at_most_ten()
	{
		FreeRide();
		GameObject mission = Find("Mission1");
		mission.SetActive(true);
		for (int seed = 0; seed < 30; seed++)
		{
			Random.InitState(seed);
			mission.SendMessage("MissionStarted");
			Transform[] route = mission.GetComponent<Mission_01>().curCheckpoints.ToArray();
			// The route's start is the one Route child at the car's position; Single throws if
			// none or more than one match.
			Transform start = Find("Route").transform.Cast<Transform>().Single(cp => cp.position == Car.position);
			Transform[] all = new[] { start }.Concat(route).ToArray();
			Assert.InRange(route.Length, 1, 10);
			// The start is included, so a route may not come back to where the car began.
			Assert.Equal(all.Length, all.Distinct().Count());
			for (int i = 1; i < all.Length; i++)
				Assert.Contains(all[i - 1].GetComponent<CheckpointNeighbour>().cpNeighbour, n => n.point == all[i]);
		}
	}
}
