/*
 * Picks one color from the list at start and applies it to every renderer on this object and its
 * children.
 */
using UnityEngine;

namespace RoadCrossing
{
	public class RARandomizeColor : MonoBehaviour 
	{
		public Color[] colorList;
		// Use this for initialization
		void  Start ()
		{
			// Integer Random.Range excludes Length, so the index stays within the array.
			int randomColor = Mathf.FloorToInt(Random.Range(0,colorList.Length));
		    Component[] renderers=this.GetComponentsInChildren<Renderer>();
		    foreach(Renderer item in renderers)
		    {
		        item.GetComponent<Renderer>().material.color=colorList[randomColor];
		    }
        }
	}
}
