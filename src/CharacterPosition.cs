/*
 * A serializable pair of position and rotation describing a transform's pose.
 */
using UnityEngine;

[System.Serializable]
public class CharacterPosition {
	public Vector3 transformPosition;
	public Quaternion transformRotation;




}
