/*
 * Holds inspector-set data only: a list of direction and point pairs, plus a separate next
 * direction and point. It has no logic of its own.
 */
using System;
using UnityEngine;

public class CheckpointNeighbour : MonoBehaviour
{
	public CpNeighbour[] cpNeighbour;
    
    [Space(10)] public Direction nextDir;
    public Transform nextPoint;

    /// <summary>
    /// Marked Serializable so the cpNeighbour array can be edited in the inspector.
    /// </summary>
    [Serializable]
    public class CpNeighbour
    {
        [SerializeField] public Direction dir;
        [SerializeField] public Transform point;
    }
}
