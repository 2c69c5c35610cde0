/*
 * Eases the object's scale back toward the scale it had at Start, beginning once a Player-tagged
 * collider leaves its trigger.
 */
using UnityEngine;

public class AutomaticScaleOnPressed : MonoBehaviour {

	internal Transform thisTransform;
	bool TriggerExit;
	Vector3 finalIceScale;
	
	// Use this for initialization
	void Start () {
		thisTransform = transform;
		TriggerExit = false;
		finalIceScale = thisTransform.localScale;
	}
	
	// Update is called once per frame
	void Update () {
	
		if (TriggerExit)
		{
			// Lerp only approaches its target, so the stop condition below ends the easing once y
			// scale reaches 1.
			thisTransform.localScale = Vector3.Lerp(thisTransform.localScale,finalIceScale,2*Time.deltaTime);
			if (thisTransform.localScale.y>=1)
			{
				TriggerExit = false;
			}
		}
	}
	
	void OnTriggerExit(Collider other)
	{
		if (other.CompareTag("Player"))
		{
			TriggerExit = true;
		}
	}
}
