/*
 * On each enable, it shows the countdown entries one per second on this Text, each growing to 3x
 * and fading out, then starts the race on the MAIN object's GameController2.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class Countdown : MonoBehaviour
{
    private Transform m_Transform;
    private Text txt;
    private Color m_Color;
    private Vector3 m_Scale;

    // Use this for initialization
    void Awake()
    {
        m_Transform = GetComponent<Transform>();
        txt = GetComponent<Text>();
        m_Color = txt.color;
        m_Scale = m_Transform.localScale;
    }

    void OnEnable()
    {
        // Because the coroutine starts in OnEnable, re-enabling the object replays the whole
        // countdown.
        StartCoroutine("CountdownCoroutine");
    }

    IEnumerator CountdownCoroutine()
    {
        for (int i = 0; i < Constants.countdownValue.Length; i++)
        {
            // Trace with four entries: "3" appears at 1s and "GO" at 4s. The scale and colour are
            // reset first because the previous tween left the text at 3x and fully faded.
            yield return new WaitForSeconds(1f);
            txt.text = Constants.countdownValue[i];
            m_Transform.localScale = m_Scale;
            txt.color = m_Color;
            m_Transform.DOScale(new Vector3(3f, 3f, 1f), 1f);
            txt.DOFade(0f, 1f);
        }

        // Runs straight after "GO" is set, at 4s, with no extra wait. The text is then cleared at
        // 5s.
        GameObject.FindGameObjectWithTag(Constants.MAIN_TAG).GetComponent<GameController2>().StartRace();

        yield return new WaitForSeconds(1f);
        txt.text = string.Empty;
    }
}
