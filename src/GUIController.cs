/*
 * Drives the in-game UI. It switches control, pause, HUD and briefing panels and shows timed
 * messages. It also updates the checkpoint, timer and money labels and the driving-aid toggles.
 * Which control scheme is current is stored in controlGUICurrent, which SetControlType sets and
 * Pause and ShowBrief use. Its references are cached in Awake, so they must all be assigned in the
 * inspector.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class GUIController : MonoBehaviour
{
    public GameObject controlGUICommon;
    public GameObject controlGUI1, controlGUI2, controlGUI3;
    public GameObject selectControl;
    public GameObject pauseGUI;
    public GameObject gameOverGUI;
    public GameObject messagesGUI;
    public GameObject hudGUI;
    public GameObject cpCounter, timer, money;
    public GameObject hudFreeRide, hudRace;
    public GameObject briefing;
    public GameObject messages;
    public GameObject restartBtn;

    public GameObject floatingMessages;
    public GameObject expandingMessages;
    public GameObject toggleConfigGO;
    public GameObject toggleAbsGO, toggleTcGO, toggleEspGO;

    private Text messagesTxt, cpCounterTxt, moneyTxt, timerTxt;
    private Color moneyColor;
    private Toggle toggleConfig;
    private Toggle toggleAbs, toggleTc, toggleEsp;
    private GameObject controlGUICurrent;

    void Awake()
    {
        messagesTxt = messages.GetComponent<Text>();
        cpCounterTxt = cpCounter.GetComponent<Text>();
        moneyTxt = money.GetComponent<Text>();
        // The label's starting colour is stored here, and ChangeColor returns to it after a flash.
        moneyColor = moneyTxt.color;
        timerTxt = timer.GetComponent<Text>();
        toggleConfig = toggleConfigGO.GetComponent<Toggle>();
        toggleAbs = toggleAbsGO.GetComponent<Toggle>();
        toggleTc = toggleTcGO.GetComponent<Toggle>();
        toggleEsp = toggleEspGO.GetComponent<Toggle>();
    }

    // Use this for initialization
    void Start()
    {
        // Makes the visibility of the ABS, TC and ESP toggles match the config toggle's starting
        // state.
        OnToggleConfig();
    }

    public void Pause(bool pause)
    {
        controlGUICommon.SetActive(!pause);
        // Before any scheme is chosen, controlGUICurrent is null, so the scheme selector is shown
        // or hidden in its place.
        if (controlGUICurrent)
        {
            controlGUICurrent.SetActive(!pause);
        } else
        {
            selectControl.SetActive(!pause);
        }
        pauseGUI.SetActive(pause);
        hudGUI.SetActive(!pause);
        messagesGUI.SetActive(!pause);
    }

    public void WinMessage()
    {
        StartCoroutine("WinMessageCoroutine");
    }

    /// <summary>
    /// After 2s the game over panel opens with the restart button hidden. LoseMessageCoroutine does
    /// the same but shows the button.
    /// </summary>
    IEnumerator WinMessageCoroutine()
    {
        messagesTxt.text = Strings.playerWin;
        messages.SetActive(true);

        yield return new WaitForSeconds(2f);

        gameOverGUI.SetActive(true);
        restartBtn.SetActive(false);
    }

    public void LoseMessage()
    {
        StartCoroutine("LoseMessageCoroutine");
    }

    public void GameOver()
    {
        // The panel opens at once, and the restart button still appears after the coroutine's 2s
        // wait.
        LoseMessage();
        gameOverGUI.SetActive(true);
    }

    IEnumerator LoseMessageCoroutine()
    {
        messagesTxt.text = Strings.playerLose;
        messages.SetActive(true);

        yield return new WaitForSeconds(2f);

        gameOverGUI.SetActive(true);
        restartBtn.SetActive(true);
    }

    public void PlayerReward(string message)
    {
        messagesTxt.text = message;
        // The running timer is stopped by name first, so a new reward restarts the 2.5s display
        // instead of an older one hiding it early.
        StopCoroutine("ShowAndHide");
        StartCoroutine("ShowAndHide");
    }

    IEnumerator ShowAndHide()
    {
        messages.SetActive(true);
        yield return new WaitForSeconds(2.5f);
        messages.SetActive(false);
    }

    public void ShowFloatingMessage(string msg)
    {
        // Creates a new object on every call. With worldPositionStays false, it keeps the prefab's
        // local layout under messagesGUI. Nothing here destroys these objects.
        GameObject _floatingText =
            Instantiate(floatingMessages, Vector3.zero, Quaternion.identity);
        _floatingText.transform.SetParent(messagesGUI.transform, false);
        _floatingText.GetComponent<Text>().text = msg;
    }

    public void ShowExpandingMessage(string msg)
    {
        GameObject _floatingText =
            Instantiate(expandingMessages, Vector3.zero, Quaternion.identity);
        _floatingText.transform.SetParent(messagesGUI.transform, false);
        _floatingText.GetComponent<Text>().text = msg;
    }

    public void ShowCPCounter(string message)
    {
        cpCounterTxt.text = message;
    }

    public void ShowTimer(string message)
    {
        timerTxt.text = message;
    }

    public void ShowMoney(string message)
    {
        moneyTxt.text = message;
    }

    public void ShowMoney(string message, Color clr)
    {
        moneyTxt.text = message;
        // Each call starts another ChangeColor without stopping earlier ones.
        StartCoroutine("ChangeColor", clr);
    }

    IEnumerator ChangeColor(Color clr)
    {
        // Back to the label's own colour, not to a flash still showing.
        moneyTxt.color = clr;
        yield return new WaitForSeconds(1f);
        moneyTxt.color = moneyColor;
    }

    public void OnToggleConfig()
    {
        if (toggleConfig.isOn)
        {
            toggleAbsGO.SetActive(true);
            toggleTcGO.SetActive(true);
            toggleEspGO.SetActive(true);
        }
        else
        {
            toggleAbsGO.SetActive(false);
            toggleTcGO.SetActive(false);
            toggleEspGO.SetActive(false);
        }
    }

    void SetTC(bool set)
    {
        // Setting isOn raises the Toggle's onValueChanged event when the value changes, as these
        // three setters do.
        toggleTc.isOn = set;
    }

    void SetABS(bool set)
    {
        toggleAbs.isOn = set;
    }

    void SetESP(bool set)
    {
        toggleEsp.isOn = set;
    }

    void SetControlType(int type)
    {
        // Values 0 to 2 choose a scheme, show it and hide the selector. -1 shows the selector and
        // leaves controlGUICurrent as it was. Any other value does nothing.
        switch (type)
        {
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

    void DisableWheel()
    {
        // controlGUICurrent may still point to controlGUI3 after this, so a later Pause(false)
        // would show it again.
        controlGUI3.SetActive(false);
    }

    /// <summary>
    /// This expects a control scheme to have been chosen, because controlGUICurrent is used without
    /// a null check.
    /// </summary>
    public void ShowBrief(bool show)
    {
        briefing.SetActive(show);
        controlGUICommon.SetActive(!show);
        controlGUICurrent.SetActive(!show);
        hudGUI.SetActive(!show);
        messagesGUI.SetActive(!show);
    }

    public void SetBriefPic(Sprite pic)
    {
        // Find only searches the briefing's direct children for one named "Image".
        briefing.transform.Find("Image").GetComponent<Image>().sprite = pic;
    }
}
