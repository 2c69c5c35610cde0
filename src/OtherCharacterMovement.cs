/*
 * Makes a character hop repeatedly toward negative z in short arcs, then hide and respawn. Start
 * leads to the Initialize coroutine, which hides the character for a random 5 to 15 seconds and
 * then shows it at characterDefaultPos with canMove set. Update starts a hop whenever BezierTime
 * is 0 and advances a quadratic Bezier curve in y and z each frame. After each hop it pauses 0.4
 * seconds, and two short rays ahead pause it for 2 seconds when they hit something. Once z drops
 * below -23 it sets characterInitiating, which sends it back through Initialize.
 */
using UnityEngine;
using System.Collections;

public class OtherCharacterMovement : MonoBehaviour
{
	
	private float StartPointZ;
	private float StartPointY;
	
	private float EndPointY;
	private float EndPointZ = 50f;
	
	private float ControlPointZ = 20f;
	private float ControlPointY = 50f;
	
	private float CurveZ;
	private float CurveY;
	
	private float BezierTime;
	
	private Transform mySphere;
	private Transform thisTransform;
	private float characterDefaultYPos;
	
	private int turnNumber;
	
	/// <summary>
	/// Gates both hopping and the obstacle pause. The coroutines turn it off and back on.
	/// </summary>
	bool canMove;
	public Vector3 characterDefaultPos;
	public GameObject character;
	bool coroutineRunning;
	
	/// <summary>
	/// Starts true, so Update does nothing until Initialize finishes. It is set true again when the
	/// character passes the end of its path.
	/// </summary>
	bool characterInitiating = true;
	
	/// <summary>
	/// Added to BezierTime each frame along with deltaTime. At 60 fps a step is about 0.067, so one
	/// hop lasts roughly 15 frames.
	/// </summary>
	private float bezierOffset = 0.05f;
	
	// Use this for initialization
	void Start ()
	{
		characterDefaultYPos = transform.position.y;
		transform.position = characterDefaultPos;
		thisTransform = transform; 
		initiateCharacterPosition ();
	}
	
	void initiateCharacterPosition ()
	{
		resetAllCharacter ();
	}
	
	void resetAllCharacter ()
	{
		// coroutineRunning stops Update's repeated calls from starting a second Initialize while
		// one is still waiting.
		if (!coroutineRunning) {
			float randTime = Random.Range (5f, 15f);
			StartCoroutine ("Initialize", randTime);
		}
	}
	
	IEnumerator Initialize (float elapsetime)
	{
		character.SetActive (false);
		canMove = false;
		coroutineRunning = true;
		yield return new WaitForSeconds (elapsetime);
		transform.position = characterDefaultPos; 
		character.SetActive (true);
		characterInitiating = false;
		coroutineRunning = false;
		canMove = true;
		
	}
	
	
	
	// Update is called once per frame
	void Update ()
	{
	
		if (!characterInitiating) {
			Vector3 fwd = -Vector3.forward;
			// The two rays point 30 degrees either side of -z and reach 3 units. A hit only causes
			// a pause when BezierTime is 0, that is, between hops.
			Quaternion leftRayRotation = Quaternion.AngleAxis (-30, new Vector3 (0, 1, 0));
			Quaternion rightRayRotation = Quaternion.AngleAxis (30, new Vector3 (0, 1, 0));
		
			Vector3 leftRayDirection = leftRayRotation * fwd * 3f;
			Vector3 rightRayDirection = rightRayRotation * fwd * 3f;
		
			if (Physics.Raycast (thisTransform.position, leftRayDirection, 3f) || Physics.Raycast (thisTransform.position, rightRayDirection, 3f)) {
				if (canMove) {
					if (BezierTime == 0f) {
						StartCoroutine ("StopAndIntializeMove", 2f);
					}
				}
			}
		
			if (transform.position.z >= -23 && canMove == true) {
				if (BezierTime == 0f) {
					SetBezierProperty ();
				}
				MoveAlongBezier ();
			}
			if (transform.position.z < -23f && canMove == true) {
				BezierTime = 0f;
				transform.position = new Vector3 (transform.position.x, characterDefaultYPos, transform.position.z);
				characterInitiating = true;
			}
		}
	
		// This fires on the frame the character passes z -23, because canMove is still true then.
		// Initialize sets canMove false, so it fires only once.
		if (characterInitiating == true && canMove == true) {
			initiateCharacterPosition ();
		}
	}
	
	void SetBezierProperty ()
	{
	
		StartPointZ = thisTransform.position.z;
		StartPointY = thisTransform.position.y;
	
		// Each hop covers 3 units of z. The control point sits midway and 1.5 above the start, so
		// the arc peaks at 0.75 above it. For example, from z 10, y 0, the point at t 0.5 is z
		// 8.5, y 0.75.
		EndPointZ = thisTransform.position.z - 3f;
		EndPointY = thisTransform.position.y;
	
		ControlPointZ = (StartPointZ + EndPointZ) / 2f;
		ControlPointY = StartPointY + 1.5f;
	}
	
	IEnumerator StopAndIntializeMove (float timeInSec = 0f)
	{
		canMove = false;
		yield return new WaitForSeconds (timeInSec);
		canMove = true;
	}
	
	void MoveAlongBezier ()
	{
	
		BezierTime = BezierTime + Time.deltaTime + bezierOffset;
	
		if (BezierTime <= 1) {
			CurveZ = (1 - BezierTime) * (1 - BezierTime) * StartPointZ + 2 * BezierTime * (1 - BezierTime) * ControlPointZ + BezierTime * BezierTime * EndPointZ;
			CurveY = (1 - BezierTime) * (1 - BezierTime) * StartPointY + 2 * BezierTime * (1 - BezierTime) * ControlPointY + BezierTime * BezierTime * EndPointY;
			transform.position = new Vector3 (transform.position.x, CurveY, CurveZ);
			thisTransform.position = transform.position;
		}
		// Once t passes 1, the character keeps the z of the last curve point drawn and drops to
		// its default height. It lands 0.23 lower when z lies between -19.25 and -15.
		if (BezierTime >= 1) {
			transform.position = new Vector3 (transform.position.x, characterDefaultYPos, transform.position.z);
			if (transform.position.z < -15f) {
				if (transform.position.z > -19.25f) {
					transform.position = new Vector3 (transform.position.x, characterDefaultYPos - 0.23f, transform.position.z);
				}
			}
			thisTransform.position = transform.position;
			BezierTime = 0f;
			StartCoroutine ("StopAndIntializeMove", 0.4f);
		}
	}
	
}
