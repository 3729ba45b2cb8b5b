/*
 * Runs the driving scene: Awake places the Player-tagged car at the start point, aims the vehicle
 * camera at it and sets quality and draw distance from saved preferences, then Start dresses the
 * car as the saved choice and gathers every MissionPoint. A mission moves through
 * OnMissionPointTriggered (car held, mission panel shown), OnBtnApplyMissionGui (other points
 * hidden, mission started) and StartRace. It ends through MissionCompleted, TimeIsOut or
 * OnBtnSkipMission, which return to free ride and restore the points. currentMission, gamestate
 * and the car's kinematic flag are the state these steps pass along, and pausing freezes time
 * scale and audio.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class GameController2 : MonoBehaviour {
	public Transform startPoint;
	public Countdown countdown;
	public Timer timer;
	public Reward reward;
	public PlayerMoney money;
	public GameObject navigator;
	public GameObject cam;
	public ServiceDoor serviceDoor;
	[HideInInspector]
	public GameObject curCar;

	private GuiController2 guiCtrl;
	private bool isPause = false;
	[HideInInspector]
	public Gamestate gamestate;
	/// <summary>
	/// Blocks repeated ResetCar calls until CarReset clears it one second later.
	/// </summary>
	private bool carReset = false;
	private MissionPoint[] missionPoints;
	/// <summary>
	/// Mission object chosen at a mission point; it is cleared when DisableMission runs or the
	/// mission panel is quit.
	/// </summary>
	private GameObject currentMission;

	private void Awake() {
		LoadCar();
		guiCtrl = GetComponent<GuiController2>();
		gamestate = Gamestate.FreeRide;
		// Quality defaults to 1 when unset; levels 0, 1 and 2 give a far clip plane of 250, 300 or
		// 350, and any other level leaves the camera as it is.
		int qlty = PlayerPrefs.GetInt("Quality", 1);
		QualitySettings.SetQualityLevel(qlty);
		// This local is whichever camera FindObjectOfType returns, not the cam field.
		Camera cam = FindObjectOfType<Camera>();
		switch (qlty) {
		case 0:
			cam.farClipPlane = 250f;
			break;
		case 1:
			cam.farClipPlane = 300f;
			break;
		case 2:
			cam.farClipPlane = 350f;
			break;
		}
	}

	// Use this for initialization
	private void Start () {
		SetCarMaterial();
		missionPoints = FindObjectsOfType<MissionPoint>();
		countdown.enabled = false;
		timer.enabled = false;
		reward.enabled = false;
		// The reward stays hidden until MissionCompleted turns it on.
		reward.gameObject.SetActive(false);
		if (navigator) {
			navigator.SetActive(false);
		}
		AudioListener.pause = false;
		currentMission = null;
		// The control-scheme chooser shows first; GuiController2.SetControlType hides it once a
		// scheme is picked.
		guiCtrl.selectControl.SetActive(true);
	}
	
	// Update is called once per frame
	private void Update () {
		if (Input.GetKeyDown(KeyCode.Escape)) {
			SetPause();
		}
	}
	
	public void SetPause() {
		// Pausing is refused while the mission panel is open, where audio is already paused and
		// the panel's own buttons decide how play resumes.
		if (guiCtrl.missionGui.activeSelf) {
			return;
		}
		isPause = !isPause;
		AudioListener.pause = isPause;
		guiCtrl.Pause(isPause);
		if (gamestate == Gamestate.Mission) {
			guiCtrl.btnSkipMission.SetActive(true);
		} else {
			guiCtrl.btnSkipMission.SetActive(false);
		}
		if (isPause) {
			Time.timeScale = Constants.FREEZE_TIME;
		} else {
			Time.timeScale = 1;
		}
	}

	/// <summary>
	/// Called from Awake so curCar exists before Start and everything else use it; with no object
	/// tagged Player, curCar is null and the next line throws.
	/// </summary>
	private void LoadCar() {
		curCar = GameObject.FindGameObjectWithTag("Player");
		curCar.transform.position = startPoint.position;
		curCar.transform.rotation = startPoint.rotation;
		curCar.SetActive(true);
		cam.GetComponent<EVP.VehicleCameraController>().target = curCar.transform;
	}

	public void SetCarMaterial() {
		// Index 0 is plain, 1 taxi and 2 police, the same suffixes ShowWarning appends to
		// OPEN_CAR_PREF; any other value leaves the car untouched.
		int nCar = PlayerPrefs.GetInt(Constants.SELECTED_CAR_PREF, 0);
		switch (nCar) {
		case 0:
			SetCarAsSimple();
			break;
		case 1:
			SetCarAsTaxi();
			break;
		case 2:
			SetCarAsPolice();
			break;
		}
	}

	public void OnBtnRestart() {
		// Time scale is global and survives a scene load, so a paused game must reset it before
		// leaving.
		Time.timeScale = 1;
		PlayerPrefs.SetString(Constants.SCENE_TO_LOAD_PREF, Application.loadedLevelName);
		Application.LoadLevel(Constants.LOAD_SCENE);
	}

	public void OnBtnMenu() {
		Time.timeScale = 1;
		Application.LoadLevel(Constants.MENU_SCENE);
	}

	public void OnBtnContinue() {
		SetPause();
	}

	public void OnBtnQuitMissionGui() {
		AudioListener.pause = false;
		EnableCar();
		guiCtrl.missionGui.SetActive(false);
		guiCtrl.controlGUICurrent.SetActive(true);
		currentMission = null;
	}

	/// <summary>
	/// Motion is zeroed at once, but the car only turns kinematic after 1.2 seconds in
	/// SetKinematic.
	/// </summary>
	public void StopCar() {
		Rigidbody playerCarRigidbody = curCar.GetComponent<Rigidbody>();
		playerCarRigidbody.velocity = Vector3.zero;
		playerCarRigidbody.angularVelocity = Vector3.zero;
		// Started by name so EnableCar can cancel it with StopCoroutine("SetKinematic") if play
		// resumes within that 1.2 seconds.
		StartCoroutine("SetKinematic");
		GetComponent<InputManager3>().Reset();
	}

	private IEnumerator SetKinematic() {
		yield return new WaitForSeconds(1.2f);
		Rigidbody playerCarRigidbody = curCar.GetComponent<Rigidbody>();
		playerCarRigidbody.isKinematic = true;
	}

	public void EnableCar() {
		StopCoroutine("SetKinematic");
		Rigidbody playerCarRigidbody = curCar.GetComponent<Rigidbody>();
		playerCarRigidbody.isKinematic = false;
	}
	
	public void OnBtnApplyMissionGui() {
		AudioListener.pause = false;
		EnableCar();
		gamestate = Gamestate.Mission;
		guiCtrl.missionGui.SetActive(false);
		guiCtrl.controlGUICurrent.SetActive(true);
		foreach (MissionPoint mp in missionPoints) {
			mp.gameObject.SetActive(false);
		}
		// currentMission must have been set by OnMissionPointTriggered before the apply button is
		// pressed.
		currentMission.SetActive(true);
		currentMission.SendMessage("MissionStarted", SendMessageOptions.DontRequireReceiver);
		// A timeToWin of 0 marks an untimed mission: no countdown, and CanShowAds still allows ads
		// during it.
		if (currentMission.GetComponent<MissionDefinition>().timeToWin > 0) {
			countdown.enabled = true;
			timer.SetTime(currentMission.GetComponent<MissionDefinition>().timeToWin);
		}
	}

	public void OnMissionPointTriggered(GameObject mission) {
		currentMission = mission;
		StopCar();
		guiCtrl.missionGui.SetActive(true);
		guiCtrl.controlGUICurrent.SetActive(false);
		AudioListener.pause = true;
	}

	/// <summary>
	/// Any and Simple missions can always be accepted; Taxi and Police need car 1 or 2 unlocked.
	/// For example, a Police mission with OPEN_CAR_PREF plus "2" unset reads 0, so apply is hidden
	/// and only warningPolice shows.
	/// </summary>
	public void ShowWarning(CarTypeEnum carType) {
		switch (carType) {
		case CarTypeEnum.Any:
			guiCtrl.applyBtn.SetActive(true);
			guiCtrl.warningPolice.SetActive(false);
			guiCtrl.warningTaxi.SetActive(false);
			break;
		case CarTypeEnum.Simple:
			guiCtrl.applyBtn.SetActive(true);
			guiCtrl.warningPolice.SetActive(false);
			guiCtrl.warningTaxi.SetActive(false);
			break;
		case CarTypeEnum.Taxi:
			if (PlayerPrefs.GetInt(Constants.OPEN_CAR_PREF + "1", 0) == 1) {
				guiCtrl.applyBtn.SetActive(true);
				guiCtrl.warningPolice.SetActive(false);
				guiCtrl.warningTaxi.SetActive(false);
			} else {
				guiCtrl.applyBtn.SetActive(false);
				guiCtrl.warningPolice.SetActive(false);
				guiCtrl.warningTaxi.SetActive(true);
			}
			break;
		case CarTypeEnum.Police:
			if (PlayerPrefs.GetInt(Constants.OPEN_CAR_PREF + "2", 0) == 1) {
				guiCtrl.applyBtn.SetActive(true);
				guiCtrl.warningPolice.SetActive(false);
				guiCtrl.warningTaxi.SetActive(false);
			} else {
				guiCtrl.applyBtn.SetActive(false);
				guiCtrl.warningPolice.SetActive(true);
				guiCtrl.warningTaxi.SetActive(false);
			}
			break;
		}
	}

	/// <summary>
	/// For timed missions the countdown gives way to the running timer; the car is released in
	/// every case.
	/// </summary>
	public void StartRace() {
		if (currentMission.GetComponent<MissionDefinition>().timeToWin > 0) {
			countdown.enabled = false;
			timer.enabled = true;
		}
		EnableCar();
	}

	public void OnBtnAction() {
		if (currentMission) {
			currentMission.SendMessage("OnBtnAction");	
		}
		if (gamestate == Gamestate.FreeRide) {
			guiCtrl.actionBtn.gameObject.SetActive(false);
			curCar.GetComponent<CarStuffs>().RepairCar();
		}
	}

	/// <summary>
	/// currentMission stays set until DisableMission runs after delay seconds, so the reward, the
	/// completion key and MissionEnded can still read it.
	/// </summary>
	public void MissionCompleted(float delay) {
		guiCtrl.ShowMessage("Completed");
		gamestate = Gamestate.FreeRide;
		timer.enabled = false;
		timer.HideTimer();
		reward.enabled = true;
		reward.gameObject.SetActive(true);
		reward.SetRewardValue(currentMission.GetComponent<MissionDefinition>().rewardMoney);
		if (currentMission.GetComponent<MissionDefinition>().oneTimeMission) {
			// The key is built from the mission number, e.g. num 3 gives "Mission3Complete".
			PlayerPrefs.SetInt("Mission" + currentMission.GetComponent<MissionDefinition>().num + "Complete", 1);
		}
		StartCoroutine("DisableMission", delay);
		if (currentMission) {
			currentMission.SendMessage("MissionEnded", SendMessageOptions.DontRequireReceiver);
		}
		EnableCar();
		if (AdsManager.Instance) {
			AdsManager.Instance.ShowAds(Location.MissionEnd);
		}
	}

	/// <summary>
	/// Shows again every mission point hidden at mission start, then hides and forgets the mission.
	/// </summary>
	private IEnumerator DisableMission(float delay) {
		yield return new WaitForSeconds(delay);
		foreach (MissionPoint mp in missionPoints) {
			mp.gameObject.SetActive(true);
		}
		currentMission.SetActive(false);
		currentMission = null;
	}

	public void TimeIsOut() {
		guiCtrl.ShowMessage("Mission  Failed");
		SetStateFreeRide();
	}

	/// <summary>
	/// Shared ending for a failed or skipped mission. DisableMission still yields once even with no
	/// delay, so currentMission is still set when MissionEnded is sent below.
	/// </summary>
	private void SetStateFreeRide() {
		gamestate = Gamestate.FreeRide;
		countdown.StopCoroutine("CountdownCoroutine");
		countdown.enabled = false;
		timer.enabled = false;
		timer.HideTimer();
		StartCoroutine("DisableMission", 0f);
		if (currentMission) {
			currentMission.SendMessage("MissionEnded", SendMessageOptions.DontRequireReceiver);
		}
		EnableCar();
		if (AdsManager.Instance) {
			AdsManager.Instance.ShowAds(Location.MissionEnd);
		}
	}

	public void CloseServiceDoor() {
		serviceDoor.CloseServiceDoor();
	}

	public void OpenServiceDoor() {
		serviceDoor.OpenServiceDoor();
	}

	public void OnBtnSirena() {
		curCar.GetComponent<CarStuffs>().Sirena();
	}

	/// <summary>
	/// The horn sound follows whether the car's police gear is active.
	/// </summary>
	public void OnBtnHorn() {
		if (curCar.GetComponent<CarStuffs>().police.activeSelf) {
			curCar.GetComponent<CarStuffs>().PoliceHorn();
		} else {
			curCar.GetComponent<CarStuffs>().Horn();
		}
	}

	/// <summary>
	/// Ads are allowed in free ride and in untimed missions (timeToWin exactly 0). In Mission state
	/// currentMission must be set.
	/// </summary>
	public bool CanShowAds() {
		if (gamestate == Gamestate.FreeRide) {
			return true;
		}
		if (gamestate == Gamestate.Mission && currentMission.GetComponent<MissionDefinition>().timeToWin == 0) {
			return true;
		}
		return false;
	}

	public void ChangeCamera() {
		cam.GetComponent<EVP.VehicleCameraController>().NextCameraMode();
	}

	/// <summary>
	/// Lifts the car and keeps only its yaw so a flipped car lands upright, at most once per
	/// second. When curCar is kinematic, each non-kinematic car tagged PLAYER_TAG is moved instead.
	/// </summary>
	public void ResetCar() {
		if (!carReset) {
			if (!curCar.GetComponent<Rigidbody>().isKinematic) {
				// Adding Vector3.one moves one unit on every axis, e.g. (10, 0, 5) becomes (11, 1,
				// 6).
				curCar.transform.position += Vector3.one;
				curCar.transform.rotation = Quaternion.Euler(0, curCar.transform.eulerAngles.y, 0);
			} else {
				GameObject[] cars = GameObject.FindGameObjectsWithTag(Constants.PLAYER_TAG);
				foreach (GameObject car in cars) {
					if (!car.GetComponent<Rigidbody>().isKinematic) {
						car.transform.position += Vector3.one;
						car.transform.rotation = Quaternion.Euler(0, car.transform.eulerAngles.y, 0);
					}
				}
			}
			carReset = true;
			Invoke("CarReset", 1f);
		}
	}

	private void CarReset() {
		carReset = false;
	}

	/// <summary>
	/// SetPause toggles pause, so from the pause menu this unpauses before the mission gets
	/// DoFinish and the free-ride ending.
	/// </summary>
	public void OnBtnSkipMission() {
		SetPause();
		guiCtrl.ShowMessage("Mission  Skipped");
		if (currentMission) {
			currentMission.SendMessage("DoFinish", SendMessageOptions.DontRequireReceiver);
		}
		SetStateFreeRide();
	}

	/// <summary>
	/// true runs InitMeshes and false runs ResetMeshes on the car's VehicleDamage.
	/// </summary>
	public void SetCarDamage(bool damage) {
		EVP.VehicleDamage vehicleDamage = curCar.GetComponent<EVP.VehicleDamage>();
		if (damage) {
			vehicleDamage.InitMeshes();
		} else {
			vehicleDamage.ResetMeshes();
		}
	}

	public void SetCarAsSimple() {
		CarStuffs carStuffs = curCar.GetComponent<CarStuffs>();
		carStuffs.police.SetActive(false);
		carStuffs.taxiSign.SetActive(false);
		curCar.GetComponent<Skin>().SetSkin();
		Rims rims = curCar.GetComponent<Rims>();
		// The saved rims index is clamped into the car's array, e.g. a saved 7 with four rims
		// gives 3; taxi and police always use rims 0.
		rims.SetRims(Mathf.Clamp(PlayerPrefs.GetInt(Constants.CAR_RIMS_PREF, 0), 0, rims.carRims.Length - 1));
		guiCtrl.sirenaBtn.SetActive(false);
		guiCtrl.hornBtn.SetActive(false);
	}
	
	public void SetCarAsTaxi() {
		CarStuffs carStuffs = curCar.GetComponent<CarStuffs>();
		carStuffs.police.SetActive(false);
		carStuffs.taxiSign.SetActive(true);
		curCar.GetComponent<Skin>().SetTaxiMaterial();
		curCar.GetComponent<Rims>().SetRims(0);
		guiCtrl.sirenaBtn.SetActive(false);
		guiCtrl.hornBtn.SetActive(false);
	}
	
	public void SetCarAsPolice() {
		CarStuffs carStuffs = curCar.GetComponent<CarStuffs>();
		carStuffs.police.SetActive(true);
		carStuffs.taxiSign.SetActive(false);
		curCar.GetComponent<Skin>().SetPoliceMaterial();
		curCar.GetComponent<Rims>().SetRims(0);
		guiCtrl.sirenaBtn.SetActive(true);
		guiCtrl.hornBtn.SetActive(true);
	}
	
	/// <summary>
	/// Builds on the plain setup, then replaces its skin with the pizza material.
	/// </summary>
	public void SetCarAsPizza() {
		SetCarAsSimple();
		curCar.GetComponent<Skin>().SetPizzaMaterial();
	}
}
