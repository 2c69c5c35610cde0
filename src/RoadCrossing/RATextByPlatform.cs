/*
 * Holds start-prompt strings for computer, mobile and console players.
 */
using UnityEngine;
using UnityEngine.UI;

namespace RoadCrossing
{
	public class RATextByPlatform : MonoBehaviour {
		
		public string computerText = "CLICK TO START";
		public string mobileText = "TAP TO START";
		public string consoleText = "PRESS 'A' TO START";

		void Start () {
		}
	}
}
