using UnityEngine;

namespace RoadCrossing.Types {
	//This script defines the lanes
	
	[System.Serializable]
	public class Lane {
		
		
		//The object that is to be cloned, and the chance of it being cloused
		//The bigger laneChance is, the higher chance of this lane appearing
		public Transform laneObject;
		/// <summary>
		/// laneChance is an integer weight, while laneWidth and itemChance below accept fractions.
		/// </summary>
		public int laneChance = 1;
		
		//The width of every single lane. All objects spawned should use this same width
		//Following Unity's convention, 1 width = 1 tile
		public float laneWidth = 1;
		
		//The chance of item appearing on a given tile in lane, out of 100
		public float itemChance = 1;
	}
}
