/*
 * Serializable settings for a chain of transforms between two ends, plus internal direction
 * vectors, a length and stored rotations.
 */
using UnityEngine;

[System.Serializable]
public class BendingSegment
{
	public Transform firstTransform;
	public Transform lastTransform;
	public Vector3 referenceLookDir;
	
	internal Vector3 referenceUpDir;
	internal Vector3 calculateUpDir;
	internal int chainLength;
	internal Quaternion[] origRotations;
}
