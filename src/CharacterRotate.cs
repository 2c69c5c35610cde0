/*
 * Moves and spins this object within its parent, driven by three public flags set elsewhere. While
 * isStay is set, it eases toward a front position. While zoomOut is set, it eases back to a normal
 * position and clears zoomOut once there. While isRotate is set, it turns about Y. Objects whose
 * name contains "chest" start with isStay off and use higher positions.
 */
using UnityEngine;

public class CharacterRotate : MonoBehaviour
{
	internal Transform thisTransform;

	[HideInInspector]
	public bool isStay;
	[HideInInspector]
	public bool zoomOut;
	[HideInInspector]
	public bool isRotate;

	Vector3 normalPosition = new Vector3(-1.99f, -65, 234);
	Vector3 frontPosition = new Vector3(-1.99f, 42.4f, -266.19f);

	// Use this for initialization
	void Start()
	{
		isStay = true;
		zoomOut = false;
		isRotate = false;

		thisTransform = transform;

		if (this.gameObject.name.Contains("chest"))
		{
			isStay = false;
			normalPosition = new Vector3(-1.99f, -30, 234);
			frontPosition = new Vector3(-2.0f, 72f, -266.19f);
		}
	}

	void OnEnable()
	{
		
		
	}

	void OnDisable()
	{
		isStay = false;
	}

	// Update is called once per frame
	void Update()
	{
		if (isRotate)
		{
			// The turn is 20 degrees per second regardless of frame rate.
			thisTransform.Rotate(0, 20 * Time.deltaTime, 0);
		}

		if (isStay)
		{
			thisTransform.localPosition = Vector3.Lerp(thisTransform.localPosition, frontPosition, 10 * Time.deltaTime);
		}
		if (zoomOut)
		{
			thisTransform.localPosition = Vector3.Lerp(thisTransform.localPosition, normalPosition, 60 * Time.deltaTime);
			// Only z is compared, since frontPosition's z is below normalPosition's z.
			if (thisTransform.localPosition.z >= normalPosition.z)
			{
				zoomOut = false;
			}
		}
	}
}
