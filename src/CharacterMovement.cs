using UnityEngine;
using System.Collections;

/// <summary>
/// Hops a menu character toward -z in short arcs, pausing when something is close ahead. After each
/// crossing it swaps in the next of three characters.
/// </summary>
public class CharacterMovement : MonoBehaviour {

	//The start and end points of the curve
	private float StartPointZ;
	private float StartPointY;
	private float EndPointY;
	
	//The Z and y position of the center of the sphere that travels along the curve
	private float CurveZ;
	private float CurveY;
	
	//a float to keep track of where the script has got to on the curve
	private float BezierTime;
	
	//The Z and Y co-ordinates of the single control point
	private float ControlPointZ = 20f;
	private float ControlPointY = 50f;
	private float EndPointZ = 50f;
	
	//The sphere that travels along the Bezier Curve.
	private Transform mySphere;
	private Transform thisTransform;
	
	private bool canMove = true;
	private float characterDefaultYPos;
	
	private float bezierOffset = 0.05f;
	

	public GameObject Sheep;
	public GameObject Penguin;
	public GameObject Turkey;
	
	private int turnNumber;
	private bool characterInitiating;
	
	private Vector3 characterDefaultPos;
	
	// Use this for initialization
	void Start () {
		characterDefaultPos = new Vector3(-10.6f,0.472f,13.812f);
		thisTransform = transform;
		characterDefaultYPos = transform.position.y;
		initiateCharacterPosition();
	}
	
	// Update is called once per frame
	void Update () {

		Vector3 fwd = -Vector3.forward;
		Quaternion left = Quaternion.AngleAxis(-30, Vector3.up);
		Quaternion right = Quaternion.AngleAxis(30, new Vector3(0,1,0));
		
		// Two rays 3 units long, 30 degrees either side of -z. A hit pauses movement 2 s, but only
		// between hops (BezierTime 0).
		Vector3 leftForwardVector = left * fwd * 3f;//we added offset so this can trigger early
		Vector3 rightForwardVector = right * fwd * 3f;//we added offset so this can trigger early

		if(Physics.Raycast(thisTransform.position,leftForwardVector,3f) || Physics.Raycast(thisTransform.position,rightForwardVector,3f)) {
			if(canMove && BezierTime == 0f)
			{
				StartCoroutine("StopAndIntializeMove",2f);
			}
		}
		
		//1st phase is move to the center
		if(transform.position.z > -23f && canMove) {
			
			if(BezierTime == 0f)
			{
				StartPointZ = thisTransform.position.z;
				StartPointY = thisTransform.position.y;
				
				// Each hop goes 3 units toward -z. The control point sits 1.5 above the midpoint,
				// so the arc peaks 0.75 above the start at t = 0.5.
				EndPointZ =  thisTransform.position.z - 3f;
				EndPointY = thisTransform.position.y;
				
				ControlPointZ = (StartPointZ + EndPointZ)/2f;
				ControlPointY = StartPointY + 1.5f;
			
			}
			
			MoveAlongBezier(); //call the movement of the character by bezier
		}
		//2nd phase the character has crossed, reset it to the start
		else if(transform.position.z <= -23f && canMove){
		
            BezierTime = 0f;
			transform.position = new Vector3(transform.position.x,characterDefaultYPos,transform.position.z);
			characterInitiating = true;
			initiateCharacterPosition();
		}

		
	}

	void initiateCharacterPosition()
	{
		turnNumber++;
		resetAllCharacter();
	}

	IEnumerator StopAndIntializeMove(float timeInSec = 0f)
	{
		canMove = false;
		yield return new WaitForSeconds(timeInSec);
		canMove = true;
	}
	
	void resetAllCharacter()
	{
		Sheep.SetActive(false);
		Penguin.SetActive(false);
		Turkey.SetActive(false);

		int random = UnityEngine.Random.Range(1,3);
		
		// Cycles Sheep, Penguin, Turkey. Turkey sets turnNumber to 0, so the next increment gives
		// 1 again.
		if(turnNumber == 1)
		{
			Sheep.SetActive(true);
		}
		else if(turnNumber == 2){
			Penguin.SetActive(true);
		}else{
			turnNumber = 0;
			Turkey.SetActive(true);
		}

		transform.position = characterDefaultPos;
	}

	void MoveAlongBezier() {
	
		// The 0.05 per-frame offset ends a hop in at most 20 frames, whatever the frame time.
		BezierTime+=Time.deltaTime + bezierOffset; //+ offset
		
		// The last step can overshoot 1. In that case no curve point is applied, and the landing
		// below sets the height.
		if (BezierTime<=1){
			//Plugs them into the Quadratic to calculate the Y and Z Translation
			CurveZ = (1f-BezierTime)*(1f-BezierTime)*StartPointZ + 2f*BezierTime*(1f-BezierTime)* ControlPointZ +BezierTime*BezierTime*EndPointZ;
            CurveY = (1f-BezierTime)*(1f-BezierTime)*StartPointY + 2f*BezierTime*(1f-BezierTime)* ControlPointY +BezierTime*BezierTime*EndPointY;
			
			//Moves the sphere along that Quadratic Curve
			transform.position = new Vector3(transform.position.x, CurveY, CurveZ);
			thisTransform.position = transform.position;
		}
		
		//it means it reach it's destination
		//should stop the time and continue at a certain time again
		if(BezierTime >= 1f){

			transform.position = new Vector3(transform.position.x,characterDefaultYPos,transform.position.z);
			// Between z -15 and -19.25 the landing height is 0.23 lower.
			if(transform.position.z < -15f) {
				if(transform.position.z > -19.25f) {
					transform.position = new Vector3(transform.position.x,characterDefaultYPos - 0.23f,transform.position.z);
				}
			}

			thisTransform.position = transform.position;
			BezierTime = 0f;

			// Short 0.4 s pause between hops.
			StartCoroutine("StopAndIntializeMove",0.4f);
			
		}

	}


	
}
