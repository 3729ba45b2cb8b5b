using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Counts the time left down while enabled; beside a GameController only once its timer has
/// started. At zero it sends TimeIsOut to the object tagged MAIN once and turns itself off.
/// </summary>
public class Timer : MonoBehaviour
{
	private float time;
	private GameObject main;
	private GameController gameCtrl;
	private GUIController guiCtrl;
	private Text txt;

	/// <summary>
	/// A race shows the time through the GUIController on MAIN, free ride in the Text on this object.
	/// </summary>
	void Awake()
	{
		main = GameObject.FindGameObjectWithTag(Constants.MAIN_TAG);
		guiCtrl = main.GetComponent<GUIController>();
		gameCtrl = GetComponent<GameController>();
		txt = GetComponent<Text>();
	}

	void Update()
	{
		if(gameCtrl && !gameCtrl.timerStarted)
			return;

		time = Mathf.Max(time - Time.deltaTime, 0f);
		ShowTime();
		if(time == 0)
		{
			enabled = false;
			main.SendMessage("TimeIsOut");
		}
	}

	public void SetTime(float t)
	{
		time = t;
		ShowTime();
	}

	public void AddTime(float t)
	{
		time += t;
		ShowTime();
	}

	public void HideTimer()
	{
		Show(string.Empty);
	}

	/// <summary>
	/// Minutes and seconds, rounded up: 59.2 s left shows 1:00.
	/// </summary>
	void ShowTime()
	{
		int sec = Mathf.CeilToInt(time);
		Show(sec / 60 + ":" + (sec % 60).ToString("00"));
	}

	void Show(string msg)
	{
		if(guiCtrl)
			guiCtrl.ShowTimer(msg);
		else if(txt)
			txt.text = msg;
	}
}
