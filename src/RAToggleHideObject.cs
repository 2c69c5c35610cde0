using UnityEngine;
using System.Collections;

public class RAToggleHideObject : MonoBehaviour {
	public GameObject targetObject;

	bool isWaiting;
	// Use this for initialization
	void Start () {
		isWaiting = false;
	}
	
	// Update is called once per frame
	void Update () {

		// isWaiting only stops a second coroutine from starting while one is waiting. It does not
		// track the target's visibility.
		if(!isWaiting)
		{
			StartCoroutine(toggleHideObject(9f));
			isWaiting = true;
		}


	}

	void toggleHideGameObject()
	{
		if(targetObject.activeInHierarchy)
		{
			targetObject.SetActive(false);
		}
		else
		{
			targetObject.SetActive(true);
		}
	}

	IEnumerator toggleHideObject(float timeInterval)
	{
		Debug.Log("called before change");
		yield return new WaitForSeconds(timeInterval); //fixed time of interval to wait then execute
		Debug.Log("called after 5 sec");
		
		if(targetObject.activeInHierarchy)
		{
			targetObject.SetActive(false);
		}
		else if(!targetObject.activeInHierarchy)
		{
			targetObject.SetActive(true);
		}
		
		// Clearing the flag lets the next Update start another wait, so the target flips about
		// every 9 seconds.
		isWaiting = false;


	}
}
