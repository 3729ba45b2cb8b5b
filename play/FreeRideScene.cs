/*
 * Builds the freeRide2 scene in one pass: MAIN carries the game, GUI, input, tuning and ads
 * controllers, and Build hands each one the objects it drives by setting its fields as those
 * objects are made. The player car, its canvas and controls, the car service and the mission
 * content follow. The mission gate, the taxi stop, the passengers and the hijack cars are taken
 * out of the scene as prefabs, the last two under Resources paths that the missions name as
 * strings. Mission, Points, Lights and Body are small builders that Build calls for repeated
 * setups.
 */
using System.Linq;
using UnityEngine;
using static Editor;
using Neighbour = CheckpointNeighbour.CpNeighbour;

/// <summary>
/// freeRide2: MAIN runs free ride and the missions with the selected car; three mission points
/// (police route, taxi, car job) placed at random places, the car service, and scenery.
/// </summary>
public static class FreeRideScene
{
	public static void Build()
	{
		GameObject main = Obj("MAIN");
		main.tag = Constants.MAIN_TAG;
		GuiController2 gui = Add<GuiController2>(main);
		GameController2 game = Add<GameController2>(main);
		InputManager3 input = Add<InputManager3>(main);
		SteeringWheel wheel = Add<SteeringWheel>(main);
		Add<TuningController>(main);
		// Ads in free ride use a timeToShowAds of 60, against 30 in the garage.
		Add<AdsPeriodically>(main, a => { a.loc = Location.InGame; a.timeToShowAds = 60; });
		game.money = Add<PlayerMoney>(main);
		game.startPoint = Obj("StartPoint").transform;
		game.cam = Obj("MainCamera");
		Add<Camera>(game.cam);
		Add<EVP.VehicleCameraController>(game.cam);

		Material green = Paint("Green", Color.green), yellow = Paint("Yellow", Color.yellow);
		GameObject car = Obj("Car");
		car.tag = Constants.PLAYER_TAG;
		// Skin 0 is both the body's starting material and paint's simpleCarMat, so the plain paint
		// skin and the colour setting start from the same material.
		Material[] skins = Cars.Skins();
		MeshRenderer body = Mesh("Body", car.transform, skins[0]);
		// Three rim sets, each holding the matching rim of all four wheels, handed to Rims below.
		Rims.CarRims[] sets = Cars.Wheels(car.transform);
		GameObject police = Obj("PoliceLights", car.transform);
		// The red and blue meshes and a 0.5 interval go to the Blinker; the siren clip sits on the
		// same PoliceLights object that CarStuffs gets as police.
		Add<Blinker>(police, b => { b.redBlink = Mesh("Red", police.transform, Paint("Red", Color.red)).gameObject; b.blueBlink = Mesh("Blue", police.transform, Paint("Blue", Color.blue)).gameObject; b.interval = 0.5f; });
		Add<AudioSource>(police, a => a.clip = new AudioClip("Siren"));
		GameObject taxi = Mesh("TaxiSign", car.transform, yellow).gameObject;
		Add<CarStuffs>(car, s => { s.taxiSign = taxi; s.police = police; s.horn = new AudioClip("Horn"); s.doorClap = new AudioClip("DoorClap"); s.policeHorn = new[] { new AudioClip("PoliceHorn1"), new AudioClip("PoliceHorn2") }; });
		Add<Skin>(car, k => { k.carSkins = skins; k.colorableParts = new[] { body.transform }; k.taxiCarMat = Paint("Taxi", Color.yellow); k.policeCarMat = Paint("Police", Color.blue); });
		Add<Rims>(car, r => r.carRims = sets);
		ColorSetting paint = Add<ColorSetting>(car, c => { c.simpleCarMat = skins[0]; c.body = body; c.carColors = Cars.Palette; c.colorBtns = new Transform[0]; });
		Lights(car, true);
		Body(car);
		Add<EVP.VehicleDamage>(car);
		game.navigator = Mesh("Arrow", car.transform, green).gameObject;
		Add<Navigator>(game.navigator);
		// Runs after paint and the wheels: Tuning copies paint's colours, body and material into
		// its own ColorSetting at this moment and collects the car's Wheel children.
		Cars.Tuning(car.transform, paint, false);

		Transform ui = Ui("Canvas", null).transform;
		gui.message = Label("Message", ui);
		// The countdown and timer labels start with their components disabled.
		game.countdown = Add<Countdown>(Label("Countdown", ui).gameObject, c => c.enabled = false);
		game.timer = Add<Timer>(Label("Timer", ui).gameObject, t => t.enabled = false);
		game.reward = Add<Reward>(Label("Reward", ui).gameObject);
		gui.fade = Picture("Fade", ui, false).gameObject;
		Add<DoFade>(gui.fade);
		Button("Pause", ui, game.SetPause);
		gui.actionBtn = Button("Action", ui, game.OnBtnAction);
		gui.hornBtn = Button("Horn", ui, game.OnBtnHorn).gameObject;
		gui.sirenaBtn = Button("Siren", ui, game.OnBtnSirena).gameObject;
		Button("Camera", ui, game.ChangeCamera);
		Button("Reset", ui, game.ResetCar);
		// The gear button starts inactive, with two sprites for its forward and reverse pictures.
		input.transmissionPic = new[] { new Sprite { name = "Forward" }, new Sprite { name = "Reverse" } };
		input.transmissionGui = Button("Gear", ui, input.ShiftGear, false).gameObject;

		gui.selectControl = Ui("SelectControl", ui);
		// The panels come back in tilt, arrows, wheel order, so panels[0..2] map to
		// controlGUI1..3; each panel then gets its own Gas and Brake pair, so the pedals exist in
		// every control mode.
		GameObject[] panels = Controls(ui, gui.selectControl, input, wheel);
		Toggle("Manual", gui.selectControl.transform, false, on => input.ManualTransmission = on);
		gui.controlGUI1 = panels[0];
		gui.controlGUI2 = panels[1];
		gui.controlGUI3 = panels[2];
		foreach (GameObject panel in panels) Pedals(panel.transform, input);

		// The pause menu and the briefing below start hidden; the Skip button is kept in gui so it
		// can be shown or hidden on its own.
		gui.pauseGui = Ui("PauseMenu", ui, false);
		Button("Continue", gui.pauseGui.transform, game.OnBtnContinue);
		Button("Restart", gui.pauseGui.transform, game.OnBtnRestart);
		Button("Menu", gui.pauseGui.transform, game.OnBtnMenu);
		gui.btnSkipMission = Button("Skip", gui.pauseGui.transform, game.OnBtnSkipMission).gameObject;

		gui.missionGui = Ui("Briefing", ui, false);
		Transform brief = gui.missionGui.transform;
		gui.missionPicture = Picture("Picture", brief);
		gui.missionBrief = Label("Brief", brief);
		gui.missionMoney = Label("Pay", brief);
		gui.warningTaxi = Label("TaxiWarning", brief, "Buy the taxi first").gameObject;
		gui.warningPolice = Label("PoliceWarning", brief, "Buy the police car first").gameObject;
		gui.applyBtn = Button("Apply", brief, game.OnBtnApplyMissionGui).gameObject;
		Button("Quit", brief, game.OnBtnQuitMissionGui);

		// Shared sprites: the service gets paintPic, the taxi and car job missions reuse door, and
		// the car job also gets paintPic.
		Sprite door = new Sprite { name = "Door" }, paintPic = new Sprite { name = "Paint" };
		GameObject service = Obj("Service", null, -60, 0, -60);
		Add<CarService>(service, c => c.paintBtnPic = paintPic);
		// The service door mesh starts inactive.
		game.serviceDoor = Add<ServiceDoor>(service, d => d.door = Mesh("Door", service.transform, Paint("Door", Color.gray), false).gameObject);
		// The Bay is the service's stop trigger and later becomes the car job's carServicePoint.
		GameObject bay = Obj("Bay", service.transform);
		Add<StopCarTrigger>(bay);
		Trigger<Collider>(bay, 3);

		// The gate and the stop are built in the scene first, then taken out as prefabs inside the
		// mission setups below.
		GameObject gate = Obj("Gate");
		Trigger<Collider>(gate, 3);
		GameObject[] signs = new GameObject[4];
		for (int i = 0; i < 4; i++) signs[i] = Mesh(new[] { "SignR1", "SignL1", "SignR2", "SignL2" }[i], gate.transform, green).gameObject;
		Add<Checkpoint2>(gate, c => { c.signR1 = signs[0]; c.signL1 = signs[1]; c.signR2 = signs[2]; c.signL2 = signs[3]; });
		GameObject stop = Obj("Stop");
		Mesh("Ring", stop.transform, green);
		Add<StopCarTrigger>(stop);
		Trigger<Collider>(stop, 3);
		// Registered as Passengers/Man and Passengers/Woman, the exact strings in Mission_02's
		// passengersRes; the two must stay in step.
		foreach (string name in new[] { "Man", "Woman" })
		{
			GameObject p = Obj(name);
			Mesh("Figure", p.transform, Paint(name, Color.gray));
			Add<Animator>(p);
			Prefab(p, "Passengers/" + name);
		}
		// Registered as Cars/Sedan and Cars/Coupe to match Mission_03's carsForHijackRes; these
		// cars get lights off, physics and a palette ColorSetting, but no skins, rims or tuning.
		foreach (string name in new[] { "Sedan", "Coupe" })
		{
			GameObject c = Obj(name);
			c.tag = Constants.PLAYER_TAG;
			MeshRenderer b = Mesh("Body", c.transform, Paint(name, Color.white));
			Lights(c, false);
			Body(c);
			Add<ColorSetting>(c, s => { s.body = b; s.simpleCarMat = b.sharedMaterial; s.carColors = Cars.Palette; s.colorBtns = new Transform[0]; });
			Prefab(c, "Cars/" + name);
		}

		// The police route: a 4 x 3 grid of checkpoints 30 apart, each joined to its neighbours.
		Transform route = Obj("Route", null, 100).transform;
		// Integer division gives the column: i = 7 gives x = 7/3*30 = 60 and z = 7%3*30 = 30, so
		// Cp8 sits at local (60, 0, 30) inside Route, which is at x = 100.
		for (int i = 0; i < 12; i++) Obj("Cp" + (i + 1), route, i / 3 * 30, 0, i % 3 * 30);
		// Only points exactly 30 away count, so diagonals (about 42.4) are left out, and x is
		// tested before z. For Cp5 at (30, 0, 30): Cp2 is Left, Cp8 Right, Cp4 Down and Cp6 Up; a
		// corner such as Cp1 gets two neighbours.
		foreach (Transform cp in route)
			Add<CheckpointNeighbour>(cp.gameObject, c => c.cpNeighbour = route.Cast<Transform>().Where(o => Vector3.Distance(o.localPosition, cp.localPosition) == 30).Select(o => new Neighbour
			{
				point = o,
				dir = o.localPosition.x < cp.localPosition.x ? Direction.Left : o.localPosition.x > cp.localPosition.x ? Direction.Right : o.localPosition.z < cp.localPosition.z ? Direction.Down : Direction.Up
			}).ToArray());

		GameObject[] missions = new GameObject[3];
		// The police mission alone gets oneTime true and a time of 60; the other two pass false
		// and 0.
		missions[0] = Mission(1, true, "checkpoints", "Police patrol: pass every checkpoint in time", 1500, 60);
		Add<Mission_01>(missions[0], m => { m.carPointPrefab = Prefab(gate); m.points1Container = route; });
		missions[1] = Mission(2, false, "taxi", "Taxi: drive the passenger to their stop", 800, 0);
		Add<Mission_02>(missions[1], m =>
		{
			// Prefab(stop) runs here while Mission_02 is being added, so by the car job below stop
			// is already a prefab and Mission_03 shares that same object.
			m.carPointPrefab = Prefab(stop);
			// Four stops from (-100, 0, 0) stepping 40 in z: z = 0, 40, 80, 120; the stands run
			// alongside, 6 further in x.
			m.points1Container = Points("TaxiStop", -100, 0, 0, 40, 4);
			m.points2Container = Points("TaxiStand", -94, 0, 0, 40, 4);
			m.hornBtnPic = new Sprite { name = "Horn" };
			m.doorBtnPic = door;
			m.passengersRes = new[] { "Passengers/Man", "Passengers/Woman" };
			m.animatorController = new RuntimeAnimatorController("Walk");
		});
		missions[2] = Mission(3, false, "carjob", "Car job: take the car, repaint it, deliver it", 2000, 0);
		Add<Mission_03>(missions[2], m =>
		{
			m.carPointPrefab = stop;
			// Pickups run along x at z = -100: x = 0, 40, 80; the parked spots sit 8 further in x.
			m.points1Container = Points("Pickup", 0, -100, 40, 0, 3);
			m.points2Container = Points("Parked", 8, -100, 40, 0, 3);
			m.doorBtnPic = door;
			m.paintBtnPic = paintPic;
			m.carServicePoint = bay.transform;
			m.carsForHijackRes = new[] { "Cars/Sedan", "Cars/Coupe" };
		});

		Transform points = Obj("MissionPoints", null, 0, 0, 300).transform;
		// Indexed with missions: point 1 gets the police mission with carType Police, point 2 the
		// taxi with Taxi, point 3 the car job with Any.
		CarTypeEnum[] types = { CarTypeEnum.Police, CarTypeEnum.Taxi, CarTypeEnum.Any };
		for (int i = 0; i < 3; i++)
		{
			int n = i;
			GameObject point = Mesh("Point" + (i + 1), points, yellow).gameObject;
			Mesh("Beacon", point.transform, yellow);
			Trigger<Collider>(point, 3);
			Add<MissionPoint>(point, p => { p.mission = missions[n]; p.carType = types[n]; });
		}
		GameObject places = Obj("Places");
		Add<MissionPlace>(places, p => p.missionPointsContainer = points);
		// Four places on a ring of radius 40 around the origin: (40, 0, 0), (0, 0, 40), (-40, 0,
		// 0), (0, 0, -40).
		for (int i = 0; i < 4; i++) Obj("Place" + i, places.transform, new[] { 40, 0, -40, 0 }[i], 0, new[] { 0, 40, 0, -40 }[i]);

		// Scenery: the dog gets DogA and DogB as point1 and point2 with speed 2, the windmill a
		// Rotate, and the tunnel's radius-4 trigger gets the Trees object as its disableGO.
		Transform dogA = Obj("DogA", null, 20, 0, 20).transform, dogB = Obj("DogB", null, 30, 0, 20).transform;
		Add<Dog>(Mesh("Dog", null, Paint("Dog", Color.gray)).gameObject, d => { d.point1 = dogA; d.point2 = dogB; d.speed = 2; });
		Add<Rotate>(Mesh("Windmill", null, Paint("Windmill", Color.white)).gameObject).transform.position = new Vector3(-20, 0, 20);
		GameObject tunnel = Obj("Tunnel", null, 60, 0, 60);
		Trigger<Collider>(tunnel, 4);
		Add<EnablerDisabler>(tunnel, e => e.disableGO = new[] { Obj("Trees", null, 65, 0, 65) });
	}

	/// <summary>
	/// Returns the mission object inactive; Build then adds the mission's own component to it, and
	/// a MissionPoint below references it.
	/// </summary>
	static GameObject Mission(int num, bool oneTime, string picture, string brief, int reward, float time)
	{
		GameObject m = Obj("Mission" + num);
		Add<MissionDefinition>(m, d => { d.num = num; d.oneTimeMission = oneTime; d.pictureRes = picture; d.brief = brief; d.rewardMoney = reward; d.timeToWin = time; });
		m.SetActive(false);
		return m;
	}

	/// <summary>
	/// Makes a container named name plus "s" holding name1 to nameN at y 0, stepping (dx, dz) from
	/// (x, z).
	/// </summary>
	static Transform Points(string name, float x, float z, float dx, float dz, int count)
	{
		Transform container = Obj(name + "s").transform;
		for (int i = 0; i < count; i++) Obj(name + (i + 1), container, x + dx * i, 0, z + dz * i);
		return container;
	}

	/// <summary>
	/// Adds CarLights with two front lights and a projector as new children; on sets defaultIsOn,
	/// true for the player car and false for the hijack cars.
	/// </summary>
	static void Lights(GameObject car, bool on)
	{
		Add<CarLights>(car, l => { l.frontLightL = Obj("LightL", car.transform); l.frontLightR = Obj("LightR", car.transform); l.projector = Obj("Projector", car.transform); l.defaultIsOn = on; });
	}

	/// <summary>
	/// The physics and input shared by the player car and the hijack cars: a Rigidbody, a
	/// MeshCollider of radius 1.5 and the standard vehicle input.
	/// </summary>
	static void Body(GameObject car)
	{
		Add<Rigidbody>(car);
		Add<MeshCollider>(car, m => m.radius = 1.5f);
		Add<EVP.VehicleStandardInput>(car);
	}
}
