/*
 * Handles a race checkpoint: reports collection to its parent and shows direction signs. The two
 * sign pairs are always switched together. Its rotation is set to match the direction given.
 */
using UnityEngine;

public class Checkpoint2 : MonoBehaviour
{
    public GameObject signR1, signL1;
    public GameObject signR2, signL2;

    void OnTriggerEnter(Collider other)
    {
        // Only a MeshCollider counts, and the tag is checked on the root transform, so other
        // colliders on the player's hierarchy do not report the checkpoint.
        if (other.GetType() == typeof(MeshCollider) && other.transform.root
                                                        .CompareTag(Constants.PLAYER_TAG))
            transform.parent.SendMessage("CheckpointCollected");
    }

    /// <summary>
    /// The x and z euler angles are kept and only yaw is set. Left and Right both use yaw 0 and
    /// differ only in which signs show. Up uses -90 and Down uses 90, and both show the right-hand
    /// signs. Any other value changes nothing.
    /// </summary>
    public void SetSignDirection(Direction dir)
    {
        switch (dir)
        {
            case Direction.Left:
                transform.rotation = Quaternion.Euler(new Vector3(transform.eulerAngles.x, 0, transform.eulerAngles.z));
                signR1.SetActive(false);
                signL1.SetActive(true);
                signR2.SetActive(false);
                signL2.SetActive(true);
                break;
            case Direction.Right:
                transform.rotation = Quaternion.Euler(new Vector3(transform.eulerAngles.x, 0, transform.eulerAngles.z));
                signR1.SetActive(true);
                signL1.SetActive(false);
                signR2.SetActive(true);
                signL2.SetActive(false);
                break;
            case Direction.Up:
                transform.rotation = Quaternion.Euler(new Vector3(transform.eulerAngles.x, -90, transform.eulerAngles.z));
                signR1.SetActive(true);
                signL1.SetActive(false);
                signR2.SetActive(true);
                signL2.SetActive(false);
                break;
            case Direction.Down:
                transform.rotation = Quaternion.Euler(new Vector3(transform.eulerAngles.x, 90, transform.eulerAngles.z));
                signR1.SetActive(true);
                signL1.SetActive(false);
                signR2.SetActive(true);
                signL2.SetActive(false);
                break;
        }
    }
}
