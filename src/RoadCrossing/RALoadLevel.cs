/*
 * Scene and URL helpers; restart and main menu both load PreLoader, first storing IsLoadMenu in
 * PlayerPrefs as 0 or 1 to tell them apart.
 */
using UnityEngine;

namespace RoadCrossing
{
	public class RALoadLevel : MonoBehaviour {

		public void LoadURL( string urlName ) 
		{
			UnityEngine.Application.OpenURL(urlName);
		}

		public void LoadLevel( string levelName ) 
		{
			UnityEngine.Application.LoadLevel( levelName );
		}

		public void RestartLevel()
		{
			PlayerPrefs.SetInt("IsLoadMenu", 0);
			UnityEngine.Application.LoadLevel( "PreLoader" );
		}

		public void LoadMainMenu()
		{
			PlayerPrefs.SetInt("IsLoadMenu", 1);
			UnityEngine.Application.LoadLevel("PreLoader" );
		}
	}
}
