/*
 * Owns the driving scene's HUD: message line, action button, pause and mission panels, horn and
 * siren buttons, and three control-scheme layouts. Start hides most of them. controlGUICurrent
 * stays null until SetControlType picks a layout, and while it is null Pause toggles the scheme
 * chooser instead. Messages stay for four seconds and then fade out over one second through
 * DOTween.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using DG.Tweening;

public class GuiController2 : MonoBehaviour {
	public Text message;
	public Button actionBtn;
	public GameObject pauseGui;
	public GameObject missionGui;
	public Image missionPicture;
	public Text missionBrief;
	public Text missionMoney;
	public GameObject hornBtn;
	public GameObject sirenaBtn;
	[HideInInspector]
	public GameObject controlGUICurrent;
	public GameObject fade;

	public GameObject controlGUI1;
	public GameObject controlGUI2;
	public GameObject controlGUI3;
	public GameObject selectControl;
	public GameObject btnSkipMission;
	public GameObject applyBtn;
	public GameObject warningTaxi;
	public GameObject warningPolice;

	void Start () {
		message.text = string.Empty;
		actionBtn.gameObject.SetActive(false);
		pauseGui.SetActive(false);
		missionGui.SetActive(false);
		fade.SetActive(false);
		hornBtn.SetActive(false);
		sirenaBtn.SetActive(false);
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void ShowMessage(string msg) {
		// A newer message replaces the one showing, fading or not.
		StopCoroutine("ShowMessageCoroutine");
		// DOKill stops a running fade, and DOFade(1, 0) snaps alpha back to full so the new text
		// is visible at once.
		message.DOKill();
		message.DOFade(1, 0);
		StartCoroutine("ShowMessageCoroutine", msg);
	}

	private IEnumerator ShowMessageCoroutine(string msg) {
		message.text = msg;
		yield return new WaitForSeconds(4f);
		message.DOFade(0, 1f);
		yield return new WaitForSeconds(1f);
		message.text = string.Empty;
		message.DOFade(1, 0);
	}
	
	public void Pause(bool pause) {
		pauseGui.SetActive(pause);
		if (controlGUICurrent) {
			controlGUICurrent.SetActive(!pause);
		} else {
			selectControl.SetActive(!pause);
		}
	}

	/// <summary>
	/// controlGUICurrent must already be set by SetControlType, or hiding it throws.
	/// </summary>
	public void ShowMissionPanel(Sprite picture, string brief, int money) {
		missionGui.SetActive(true);
		controlGUICurrent.SetActive(false);
		missionPicture.sprite = picture;
		missionBrief.text = brief;
		missionMoney.text = money.ToString();
	}

	/// <summary>
	/// 0 to 2 pick a layout and hide the chooser; -1 shows the chooser and keeps controlGUICurrent;
	/// other values do nothing.
	/// </summary>
	private void SetControlType(int type) {
		switch (type) {
		case 0:
			controlGUICurrent = controlGUI1;
			controlGUICurrent.SetActive(true);
			selectControl.SetActive(false);
			break;
		case 1:
			controlGUICurrent = controlGUI2;
			controlGUICurrent.SetActive(true);
			selectControl.SetActive(false);
			break;
		case 2:
			controlGUICurrent = controlGUI3;
			controlGUICurrent.SetActive(true);
			selectControl.SetActive(false);
			break;
		case -1:
			selectControl.SetActive(true);
			break;
		}
	}
}
