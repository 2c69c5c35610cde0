/*
 * Records, in one static field, the name of the collider last staying in any trigger.
 */
using UnityEngine;

public class DetectCollision : MonoBehaviour {

	static string collidedPlaneName;

	
	void OnTriggerStay(Collider collisionInfo)
	{
		collidedPlaneName = (collisionInfo.gameObject.name);
	}

	public static string getColliderName()
	{
		return collidedPlaneName;
	}
}
