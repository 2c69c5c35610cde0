using UnityEngine;
using System.Collections;

/// <summary>
/// attached this script on the Item game Object in the game
/// </summary>


public class RandomDestruction : MonoBehaviour {
	internal GameObject tapToPlayCanvas; //Contains the Tap to play text.
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {}
	
	/// <summary>
	/// The total delay is the sum of two random waits, 1.6 to 3.5 s. For example, 0.5 + 2.0 gives
	/// removal after 2.5 s.
	/// </summary>
	IEnumerator DestroyObjects(GameObject obj){
		
		float randomTime = UnityEngine.Random.Range(0.1f, 1f);
		yield return new WaitForSeconds(randomTime);
		float randomTimeToDestroy = UnityEngine.Random.Range(1.5f, 2.5f);
		yield return new WaitForSeconds(randomTimeToDestroy);     
		Destroy(obj);
	}
	
	
	void OnTriggerExit(Collider other) {	
		// Matches the fog by exact object name, so renaming it stops this cleanup.
		if (other.gameObject.name.Equals("DeathFog")) {
			StartCoroutine("DestroyObjects",this.gameObject);
		}   	
	}
}
