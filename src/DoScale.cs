/*
 * Pulses this Image's transform in a loop, growing it by 0.2 on x and y relative to its start and
 * back again. The tween is restarted when the object is enabled and paused when it is disabled.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class DoScale : MonoBehaviour {
	private Transform m_Transform;
	private Image img;
	
	// Use this for initialization
	void Start ()
	{
        img = GetComponent<Image>();
        m_Transform = GetComponent<Transform>();
	    m_Transform.DOScale(new Vector3(0.2f, 0.2f, 1f), 1f).SetRelative().SetLoops(-1, LoopType.Yoyo);
	    if (!gameObject.activeSelf)
	    {
	        m_Transform.DOPause();
	    }
    }
	
	void OnEnable ()
	{
		m_Transform.DORestart(true);
	}

    void OnDisable()
    {
        m_Transform.DOPause();
    }
}
