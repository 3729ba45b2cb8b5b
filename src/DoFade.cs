/*
 * On each enable, it fades this Image in over 1s and out over 1s, then deactivates the object.
 * Enabling it again replays the effect.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class DoFade : MonoBehaviour
{
    private Image img;
    private Transform m_Transform;

    void Awake()
    {
        img = GetComponent<Image>();
        m_Transform = transform;
    }

    void OnEnable()
    {
        StartCoroutine("Fader");
    }

    IEnumerator Fader()
    {
        img.DOFade(1f, 1f);
        yield return new WaitForSeconds(1f);
        img.DOFade(0f, 1f);
        yield return new WaitForSeconds(1f);
        gameObject.SetActive(false);
    }
}
