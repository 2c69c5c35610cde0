/*
 * On input, shakes the camera, then after one second spawns an explosion prefab at a marker and
 * destroys this object.
 */
using System.Collections;
using UnityEngine;

public class DestroyOnCLick : MonoBehaviour {

	public GameObject icebergExplodePrefab;
	public GameObject instantitatePos;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// && binds tighter than ||, so either a new first touch or a mouse release triggers it,
		// and each one starts another coroutine.
		if (Input.touchCount > 0 && Input.GetTouch(0).phase==TouchPhase.Began || Input.GetMouseButtonUp(0))
		{
			Debug.Log("Touched it");

            StartCoroutine("startShake");
		}


	}
    private IEnumerator startShake()
    {
        GameObject.Find("Main Camera").GetComponent<CameraShake>().startShake = true;

        yield return new WaitForSeconds(1f);
        Instantiate(icebergExplodePrefab, instantitatePos.transform.position, Quaternion.identity);
        Destroy(transform.gameObject);
    }
}
