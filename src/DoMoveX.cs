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
        posX = m_Transform.position.x;
    }

    void OnEnable()
    {
        // Slides toward dir: Left comes in from 1000 to the right, any other dir from the left.
        m_Transform.position = new Vector3(posX + (dir == Direction.Left ? 1000f : -1000f), m_Transform.position.y, m_Transform.position.z);
        StartCoroutine("Moving");
    }

    IEnumerator Moving()
    {
        yield return new WaitForSeconds(startDelay);
        // speed is the tween duration in seconds; true snaps the position to whole numbers.
        m_Transform.DOMoveX(posX, speed, true);
    }
}
