/*
 * Runs a race scene: Awake keeps only the car chosen in PlayerPrefs at the start point and,
 * outside free ride, loads the saved level through the CpController. Checkpoint messages pay a
 * growing reward and add time; the finish stops the timer, advances the saved level and shows the
 * win, while TimeIsOut shows the loss. Escape toggles pause through time scale and audio, and the
 * restart and menu buttons undo both before loading a scene.
 */
using UnityEngine;

using System.Collections;
using UnityEngine.UI;

public class GameController : MonoBehaviour {
	public bool isFreeRide;
	public Transform startPoint;
	public float timeToWin;
	public int rewardForCheckpoint;
	public int rewardForWin;
	public GameObject[] cars;
	
	GUIController guiCtrl;
	bool isGameOver = false;
	bool isPause = false;
	/// <summary>
	/// Set by StartTimer; until then checkpoint and finish messages are ignored.
	/// </summary>
	[HideInInspector]
	public bool timerStarted = false;

	public int levelsCount;
	public CpController cpController;

	Timer timer;
	PlayerMoney money;
	GameObject curCar;
	Transform resetPoint;
	Transform lookAtPoint;
	int curLevel = 0;
	string loadingScene = "loading";
	string menuScene = "menu2";

	void Awake () {
		LoadCar();
		guiCtrl = GetComponent<GUIController>();
		timer = GetComponent<Timer>();
		money = GetComponent<PlayerMoney>();

		if(!isFreeRide) SetLevel();
	}

	void Start () {
		timer.SetTime(timeToWin);
		DisplayCpCounter("0");
	}

	void Update () {
		if(Input.GetKeyDown(KeyCode.Escape) && !isGameOver)
		   SetPause();
	}

	void LoadCar () {
		// Every other car in the array is destroyed, so only the selected one remains in the
		// scene.
		int carIdx = PlayerPrefs.GetInt("SelectedCarIndex", 0);

		curCar = cars[carIdx];

		foreach(GameObject g in cars)
		{
			if(g != curCar) Destroy(g);
			else 
			{
				curCar.SetActive(true);
				curCar.transform.position = startPoint.position;
				curCar.transform.rotation = startPoint.rotation;
			}
		}

		SetResetPoint(startPoint);
		// Hands the chosen car to every component on this object that has a SetCar method.
		SendMessage("SetCar", curCar);
	}
	void SetLevel()
	{
	
		// Without a saved key the level stays 0.
		if(PlayerPrefs.HasKey("CurrentLevel")){curLevel = PlayerPrefs.GetInt("CurrentLevel");}
		cpController.SetLevel(curLevel);
		
	}
	void SaveLevel()
	{
		curLevel++;
		// Wraps around: with levelsCount 3, finishing level 2 saves level 0.
		if(curLevel>=levelsCount) curLevel = 0;
		PlayerPrefs.SetInt("CurrentLevel",curLevel);

	}

	public void StartTimer () {
		timerStarted = true;
		guiCtrl.ShowExpandingMessage(Strings.go);
	}

	public void CheckpointTriggered (string msg) {
		if(timerStarted && !isGameOver) {
			// The reward grows before it is paid and the grown value is kept: 100 becomes 200,
			// 400, 800, then 925, 1050 and so on in steps of 125, then 250 per checkpoint from
			// 1250, capped at 2500.
			if(rewardForCheckpoint<500)
			{
				rewardForCheckpoint*=2;
			}
			else if(rewardForCheckpoint>=500 && rewardForCheckpoint<1250)
			{
				rewardForCheckpoint+=125;
			}
			else if(rewardForCheckpoint>=1250 && rewardForCheckpoint<2500)
			{
				rewardForCheckpoint+=250;
			}
			if(rewardForCheckpoint>=2500)
			{
				rewardForCheckpoint = 2500;
			}
			
			money.AddMoney(rewardForCheckpoint,false);
			guiCtrl.ShowFloatingMessage("+" + rewardForCheckpoint);
			DisplayCpCounter(msg);
			// Each checkpoint adds a quarter of the starting time, e.g. 15 seconds when timeToWin
			// is 60.
			timer.AddTime(timeToWin * 0.25f);
		}
	}

	/// <summary>
	/// Ignored once the game is over (time out or an earlier finish). Sets isGameOver so later
	/// checkpoints and Escape pauses are ignored, and stops the timer so no time-out follows the
	/// win; in free ride the saved level stays the same.
	/// </summary>
	public void FinishLineTriggered (string msg) {
		if(timerStarted && !isGameOver) {
			DisplayCpCounter(msg);
			isGameOver = true;
			timer.enabled = false;
			if (!isFreeRide)
			{
				SaveLevel();
			}
			StartCoroutine("PlayerWin");
		}
	}

	public void DisplayCpCounter (string msg) {
		guiCtrl.ShowCPCounter(msg);
	}

	public void AddMoney(int _money) {
		money.AddMoney(_money, false);
	}

	public void TimeIsOut () {
		// Blocks Escape and any later checkpoint or finish message.
		isGameOver = true;
		StartCoroutine("PlayerLose");
	}

	IEnumerator PlayerWin () {
		guiCtrl.WinMessage();
		money.AddMoney(rewardForWin, false);
		guiCtrl.ShowFloatingMessage("+" + rewardForWin);

		// Marks this scene complete under a key built from its name.
		PlayerPrefs.SetInt(Application.loadedLevelName + "Complete",1);
		yield return new WaitForSeconds(1);
		// Ads show only when an AdsManager instance exists.
		if (AdsManager.Instance) {
			AdsManager.Instance.ShowAds(Location.MissionEnd);
		}
	}

	IEnumerator PlayerLose () {
		guiCtrl.LoseMessage();
		yield return new WaitForSeconds(1);
		if (AdsManager.Instance) {
			AdsManager.Instance.ShowAds(Location.MissionEnd);
		}
	}

	public void OnBtnRestart () {	
		Time.timeScale = 1;
		AudioListener.pause = false;
		// Stores this scene's name before switching to the loading scene.
		PlayerPrefs.SetString("Level", Application.loadedLevelName);
		Application.LoadLevel(loadingScene);
	}

	public void OnBtnMenu () {
		Time.timeScale = 1;
		AudioListener.pause = false;
		Application.LoadLevel(menuScene);
	}

	public void SetPause () {
		// Each call flips the state, so the same Escape key both pauses and resumes.
		isPause = !isPause;
		AudioListener.pause = isPause;
		guiCtrl.Pause(isPause);
		if(isPause)
			Time.timeScale = Constants.FREEZE_TIME;
		else
			Time.timeScale = 1;
	}

	public void SetResetPoint (Transform point) {
		resetPoint = point;
	}

	public void SetLookAtPoint (Transform point) {
		lookAtPoint = point;
	}

	public void ResetCar () {

		// Back to the last checkpoint passed (the start before any), facing as that point does.
		curCar.transform.position = resetPoint.position;
		curCar.transform.rotation = resetPoint.rotation;
	}
	void SetControlType(int type)
	{
		// This call never starts the timer in free ride, so there checkpoint rewards and the
		// finish are ignored unless StartTimer is called elsewhere.
		if(type > -1 && !isFreeRide)
			StartTimer();
	}
	public void ChangeCamera()
	{
		// Sends ChangeCam to the components on this object.
		SendMessage("ChangeCam");
	}
}
