using UnityEngine;

public class RAFlyingObject : MonoBehaviour {


	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Moves 0.6 units along x every frame, so speed follows frame rate.
		transform.position = transform.position + new Vector3 (0.6f,0,0);
	}
}
