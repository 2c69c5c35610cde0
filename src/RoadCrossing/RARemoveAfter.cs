using UnityEngine;

namespace RoadCrossing
{
	public class RARemoveAfter : MonoBehaviour 
	{
		public float removeAfter=1;
		
		// Update is called once per frame
	    void Update()
	    {
	        // Seconds count down each frame; zero or below destroys on that Update.
	        removeAfter -= Time.deltaTime;
	        if(removeAfter <= 0)
	        {
	            Destroy(this.gameObject);
	        }
	    }
	}
}
