/*
 * Walks back and forth between point1 and point2 at speed units per second. It starts at point1
 * and takes on each point's rotation on arrival.
 */
using UnityEngine;

public class Dog : MonoBehaviour
{
    public Transform point1, point2;
    public float speed;
    private Transform startPoint, endPoint;

    // Use this for initialization
    void Start()
    {
        startPoint = point1;
        transform.position = startPoint.position;
        transform.rotation = startPoint.rotation;
        endPoint = point2;
    }

    // Update is called once per frame
    void Update()
    {
        // Example: speed 2 at a deltaTime of 0.5 gives a step of 1 unit for this frame.
        float step = speed * Time.deltaTime;

        transform.position = Vector3.MoveTowards(transform.position, endPoint.position, step);

        // MoveTowards lands exactly on the target once the step reaches the remaining distance, so
        // this equality check does fire.
        if (transform.position == endPoint.position)
        {
            transform.rotation = endPoint.rotation;

            if (endPoint == point2)
            {
                endPoint = point1;
            }
            else
            {
                endPoint = point2;
            }
        }
    }
}
