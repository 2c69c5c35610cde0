/*
 * Serializable shop entry holding a button, lock state, unlock cost and PlayerPrefs key name.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace RoadCrossing.Types
{
	[Serializable]
	public class ShopItem
	{
		public Transform itemButton;
		public int lockState;
		
		public int costToUnlock = 100;
		
		public String playerPrefsName = "FroggyUnlock";
		
	}
}
