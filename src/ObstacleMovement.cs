/*
 * Moves five obstacles along the x axis. Each frame, every sledge and ice ball moves at a fixed
 * speed scaled by frame time. Once an object passes its bound, initiateObstaclePositions puts only
 * that object back at its start. The reset picks the object by its GameObject name, so the scene
 * names must match the ones compared there. Start places all five at once. A coroutine forces a
 * garbage collection every 60000 frames, and quitting writes a preference and unloads unused
 * assets.
 */
using UnityEngine;
using System.Collections;

public class ObstacleMovement : MonoBehaviour
{

	public GameObject landScapeCamera;
	public GameObject potraitCamera;
	
	public GameObject sledge1;
	public GameObject sledge2;
	public GameObject iceBall1;
	public GameObject iceBall2;
	public GameObject iceBall3;
	
	/// <summary>
	/// Speeds are in units per second: sledges move 3 and ice balls 1. Multiplying by
	/// Time.deltaTime keeps the speed independent of frame rate.
	/// </summary>
	private float sledgeMovementAmount = 3f;
	private float iceBallMovementAmount = 1f;
	void Awake(){
		applyCameraAccordingOrientation ();
	}
	void applyCameraAccordingOrientation(){
		landScapeCamera.SetActive (true);
	}
	// Use this for initialization
	void Start ()
	{
		initiateObstaclePositions ();
	}
	
	// Update is called once per frame
	void Update ()
	{
		//Move the sledge 1
		if ((sledge1.transform.position.x) > -21f) {
			// Sledge 1 moves toward negative x. From its start at x 4 it reaches -21 after 25 / 3,
			// about 8.3 seconds, and is then reset.
			float newX = sledge1.transform.position.x - sledgeMovementAmount * Time.deltaTime;
			sledge1.transform.position = new Vector3 (newX, sledge1.transform.position.y, sledge1.transform.position.z);
		} else {
			initiateObstaclePositions(sledge1);
		}
	
		//Move the sledge 2
		if ((sledge2.transform.position.x) < 30f) {
			// Sledge 2 runs the other way, from x -32.72 up to 30, which takes about 20.9 seconds
			// per pass.
			float newX = sledge2.transform.position.x + sledgeMovementAmount * Time.deltaTime;
			sledge2.transform.position = new Vector3 (newX, sledge2.transform.position.y, sledge2.transform.position.z);
		
		} else {
			initiateObstaclePositions(sledge2);
		}
	
		//Move the Ice Ball 1
		if ((iceBall1.transform.position.x) > -28f) {
			// Ice balls 1 and 2 each travel 28 units at 1 unit per second, from 0 to -28 and from
			// 6 to -22, so both take 28 seconds. Ball 3 moves up from -25.78 to 28.
			float newX = iceBall1.transform.position.x - iceBallMovementAmount * Time.deltaTime; 
			float rotAngle = iceBall1.transform.rotation.z + (30)*Time.deltaTime;
			iceBall1.transform.position = new Vector3 (newX, iceBall1.transform.position.y, iceBall1.transform.position.z);
		} else {
			initiateObstaclePositions(iceBall1);
		}
	
		//Move the Ice Ball 2
		if ((iceBall2.transform.position.x) > -22f) {
			float newX = iceBall2.transform.position.x - iceBallMovementAmount * Time.deltaTime;  
			float rotAngle = iceBall2.transform.rotation.z + (30)*Time.deltaTime;
			iceBall2.transform.position = new Vector3 (newX, iceBall2.transform.position.y, iceBall2.transform.position.z);
		} else {
			initiateObstaclePositions(iceBall2);
		}
	
		//Move the Ice Ball 3
		if ((iceBall3.transform.position.x) < 28f) {
			float newX = iceBall3.transform.position.x + iceBallMovementAmount * Time.deltaTime;  
			float rotAngle = iceBall3.transform.rotation.z - (30)*Time.deltaTime;
			iceBall3.transform.position = new Vector3 (newX, iceBall3.transform.position.y, iceBall3.transform.position.z);
		} else {
			initiateObstaclePositions(iceBall3);
		}
		
		//Memory Controller
		if (Time.frameCount % 60000 == 0) {
			// At 60 frames per second, 60000 frames is about 1000 seconds between collections.
			StartCoroutine (GCCollect ());
		}
	
	}
	
	public void initiateObstaclePositions (GameObject obj = null)
	{
		// With no argument, all five objects return to their start positions. With an object, only
		// the one whose name matches is moved, and a name matching none of them moves nothing.
		if (obj == null) {
			sledge1.transform.position = new Vector3 (4f, 6.6f, -16.79f);
			sledge2.transform.position = new Vector3 (-32.72369f, 6.832888f, 8.267099f);
			iceBall1.transform.position = new Vector3 (0f, 0.81f, -10.86f);
			iceBall2.transform.position = new Vector3 (6f, 0.81f, -10.86f);
			iceBall3.transform.position = new Vector3 (-25.78f, 0.8f, 13.2f);
		} else if (obj.name == "Sledge1") {
			sledge1.transform.position = new Vector3 (4f, 6.6f, -16.79f);
		} else if (obj.name == "Sledge2") {
			sledge2.transform.position = new Vector3 (-32.72369f, 6.832888f, 8.267099f);
		} else if (obj.name == "IceBall1") {
			iceBall1.transform.position = new Vector3 (0f, 0.81f, -10.86f);
		} else if (obj.name == "IceBall2") {
			iceBall2.transform.position = new Vector3 (6f, 0.81f, -10.86f);
		} else if (obj.name == "IceBall3") {
			iceBall3.transform.position = new Vector3 (-25.78f, 0.8f, 13.2f);
		}
	}

	//Collect the garbage
	IEnumerator GCCollect ()
	{
		// Waiting for the end of the frame makes the collection run after the frame has finished
		// rendering.
		yield return new WaitForEndOfFrame ();
		System.GC.Collect ();
	}
	
	void OnApplicationQuit(){
		PlayerPrefs.SetInt ("ShowLogoPageAtStart", -1);
		Resources.UnloadUnusedAssets();
	}
}
