using UnityEngine;


namespace RoadCrossing.Types {
	[System.Serializable]
	public class ObjectDrop {
		
		//The object that is dropped, and the chance of it being dropped
		
		public Transform droppedObject;
		/// <summary>
		/// An integer weight, so the smallest nonzero chance is 1, its default.
		/// </summary>
		public int dropChance = 1;
		
		//The name of the character this drop belongs to
		public string characterName = "Default";
	}
}
