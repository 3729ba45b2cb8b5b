/*
 * Spins the object endlessly about its local Y axis using DOTween, keeping the tween running only
 * while its renderer is visible.
 */
using UnityEngine;
using DG.Tweening; 

public class Rotate : MonoBehaviour
{
    private Transform m_Transform;

	// Use this for initialization
	void Awake ()
    {
        m_Transform = transform;
	}
	
	void Start ()
    {
        // Each loop adds one degree over 0.01 seconds; Incremental looping with -1 repeats
        // forever, building on the last rotation instead of restarting.
        m_Transform.DOLocalRotate(new Vector3(0, 1, 0), 0.01f)
            .SetRelative()
            .SetLoops(-1, LoopType.Incremental);

        // The visibility callbacks only fire on changes, so an object that starts off-screen is
        // paused here.
        if (!GetComponent<Renderer>().isVisible)
        {
            m_Transform.DOPause();
        }
	}

    private void OnBecameVisible()
    {
        m_Transform.DOPlay();
    }

    private void OnBecameInvisible()
    {
        m_Transform.DOPause();
    }
}
