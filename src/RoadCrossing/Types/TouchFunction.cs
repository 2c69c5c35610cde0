/*
 * Serializable entry naming a function, its float parameter and a target tag.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace RoadCrossing.Types
{
	[Serializable]
	public class TouchFunction
	{
		public string functionName = "CancelMove";
		
		public float functionParameter;
		
		public string targetTag = "Player";
	}
}
