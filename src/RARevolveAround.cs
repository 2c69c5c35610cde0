/*
 * Orbits this object around the vertical axis through a target's position each frame, in a
 * direction chosen at random once on start.
 */
using UnityEngine;

public class RARevolveAround : MonoBehaviour
{
	internal Transform thisTransform;
	public Transform ObjectToRotateAround;
	private float orbitSpeed = 80f;
	private float PlanetRotateSpeed = -25f;
	private int orbitDirection;

	void Start()
	{
		thisTransform = transform;
		// Integer Random.Range excludes the max, so this gives 0 or 1.
		orbitDirection = Random.Range(0, 2);
	}

	void Update ()
	{
		if(orbitDirection == 0)
		{
			thisTransform.RotateAround(ObjectToRotateAround.position, Vector3.up, orbitSpeed * Time.deltaTime);
		}
		else
		{
			thisTransform.RotateAround(ObjectToRotateAround.position, -Vector3.up, orbitSpeed * Time.deltaTime);
		}
	}
}
