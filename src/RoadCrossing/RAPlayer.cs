using UnityEngine;

namespace RoadCrossing
{
	public class RAPlayer : MonoBehaviour
	{
		public bool isMoving;
		public void destroyGameObject() { }
		public void cancelCheckPosition() { }
		public void checkPosition() { }
		public void setTargetPostion(Vector3 position) { }
	}
}
