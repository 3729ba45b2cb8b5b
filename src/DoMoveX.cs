using System.Collections;
using DG.Tweening;
using UnityEngine;

public class DoMoveX : MonoBehaviour
{
    public Direction dir;
    public float startDelay = 0f;
    public float speed;
    private Transform m_Transform;
    private float posX;

    // Use this for initialization
    void Awake()
    {
        m_Transform = transform;
    }

    void OnEnable()
    {
    }

    IEnumerator Moving()
    {
        yield return new WaitForSeconds(startDelay);
        // speed is the tween duration in seconds; true snaps the position to whole numbers.
        m_Transform.DOMoveX(posX, speed, true);
    }
}
