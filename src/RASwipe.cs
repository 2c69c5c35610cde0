using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Collections.Generic;

/// <summary>
/// Turns finger gestures into direction strings sent by name to functionTarget. A tap, or a gesture
/// that is too slow or too short, still sends "forward".
/// </summary>
public class RASwipe : MonoBehaviour {
	
	/// <summary>
	/// Drag the gameObject taht contains the script with the function name you want to execute.
	/// </summary>
	public Transform functionTarget; //game object to execute the function on.
	/// <summary>
	/// (Exact name of the function that we want to execute.
	/// </summary>
	public string functionName; 				//name of the function to execute(leave it empty if you don't want any functionality)
	private string functionParameter;			//the direction as a string value to be passed as a parameter 
	/// <summary>
	/// Pre-configured(recommendation, if you want you can set your own distance).
	/// </summary>
	private float minSwipeDist = 30f;		//Adjusting the distance for android and ios mobile devices.
	/// <summary>
	/// Pre-configured(recommendation, if you want you can set your own time).
	/// </summary>
	private float maxSwipeTime = 0.8f;		//Adjusting the duration for swipe that we want to react to.
	/// <summary>
	/// UI element should be canvas, you can set this by dropping your created canvas in this area 
	/// </summary>
	public Canvas gameCanvas;				//Drag the main canvas on this area
	/// <summary>
	/// Is the touch still touching?
	/// </summary>
	private bool istouched;					//Determine whether touch is still touching.
	private bool isSwipe;					//Determines whether the gesture is swipe gesture or not.
	private Vector2 startPosition;			//x and y position of the touch begin.
	private Vector2 fingerStartPos = Vector2.zero;	
	private float originalBeganTime;		//for the calculation of total time.
	private float fingerStartTime;	
	private float realTime;					//calculated real time of the actual event.
	private float distance;

	public GameObject mainPlayer;

	private Vector3 finaldeformedScale;


	private GraphicRaycaster uiRaycaster;
	// Use this for initialization
	void Start () 

	{
		// Default direction until the first gesture is classified.
		functionParameter = "forward";
		finaldeformedScale = new Vector3(1f, 0.8f, 1f);

		// functionTarget must carry a RAGameController, or this line throws. The player object is
		// read only once, here.
		RoadCrossing.RAGameController gettingRefGameController = functionTarget.GetComponent<RoadCrossing.RAGameController>();
		mainPlayer = gettingRefGameController.currentPlayerObject;
		// gameCanvas needs a GraphicRaycaster, because IsPointerOverUIObject uses it for every
		// touch.
		uiRaycaster = gameCanvas.gameObject.GetComponent<GraphicRaycaster>();
	}
	/// <summary>
	/// This will execute the function that we set on the inspector.
	/// </summary>
	void ExecuteFunction() {

		// An empty function name or a missing target turns messaging off entirely.
		if (functionName != string.Empty && functionTarget) {
			functionTarget.SendMessage(functionName, functionParameter);
		}
	}

	void Update()
	{
		
		if (Input.touchCount > 0)
		{
			for (int i = 0; i < Input.touchCount; i ++ )
			{
				// Touches over UI are skipped so that button presses do not also move the player.
				if(!IsPointerOverUIObject(Input.GetTouch(i).position))
				{

					if( Input.GetTouch(i).phase == TouchPhase.Began){
						istouched = false;
						startPosition = Input.GetTouch(i).position;  //initialize startPosition to the touch position
						isSwipe = true;
						originalBeganTime = Time.time;
						fingerStartTime = Time.time;
						fingerStartPos = Input.GetTouch(i).position;
					}

					if( Input.GetTouch(i).phase == TouchPhase.Canceled){
						isSwipe = false;
					}

					// Moved frames keep the origin and clock set at Began, so a swipe is measured
					// from Began to Ended.
					if ( Input.GetTouch(i).phase == TouchPhase.Moved){ //when a finger is moving on the device.
						
						istouched = false;
						
						isSwipe = true; //make a true

						//scale the player when we are sliding his finger
						if(mainPlayer != null)
						{
							// Eases toward the squashed scale at a rate of 6 times the frame time
							// while the finger moves. Ended snaps the scale back to one.
							mainPlayer.transform.localScale = Vector3.Lerp(mainPlayer.transform.localScale, (finaldeformedScale), Time.deltaTime * 6f);
						}
					}
					
					if( Input.GetTouch(i).phase == TouchPhase.Stationary){
						istouched = true;  //means if finger is touching but will not move on the device
					}
					
					if (Input.GetTouch(i).phase == TouchPhase.Ended){

						//set player object back to normal scale
						if(mainPlayer != null)
						{
							mainPlayer.transform.localScale = Vector3.one;
						}

						//get the distance from start to the end
						distance = Vector2.Distance (startPosition, Input.GetTouch(i).position);
						realTime = originalBeganTime - Time.time; //get the realtime from when to finish and started.
						
						swipeFunctionality(i);
					}

				}
			}


		}

	}

	/// <summary>
	/// Determines whether this instance is over ui object the specified screenPosition.
	/// 	</summary>
	private bool IsPointerOverUIObject(Vector2 screenPosition) 
	{
		PointerEventData eventDataCurrentPosition = new PointerEventData(EventSystem.current);
		eventDataCurrentPosition.position = screenPosition;
		List<RaycastResult> results = new List<RaycastResult>();
		uiRaycaster.Raycast(eventDataCurrentPosition, results);
		// Only two or more UI hits count as being over UI. A single hit still lets the touch
		// through.
		if(results.Count >= 2)
			return true;
		else
			return false;
	}
	private bool IsPointerOverUIObject_back(Canvas canvas, Vector2 screenPosition) 
	{
		PointerEventData eventDataCurrentPosition = new PointerEventData(EventSystem.current);
		eventDataCurrentPosition.position = screenPosition;
		GraphicRaycaster uiRaycaster = canvas.gameObject.GetComponent<GraphicRaycaster>();
		List<RaycastResult> results = new List<RaycastResult>();
		uiRaycaster.Raycast(eventDataCurrentPosition, results);
		if(results.Count >= 2)
			return true;
		else
			return false;
	}

	/// <summary>
	/// Swipe functionality here
	/// </summary>
	void swipeFunctionality(int i)
	{
		float totalTime = Time.time - fingerStartTime;
		float totalDistance = (Input.GetTouch(i).position - fingerStartPos).magnitude;
		
		// Example: 40 px in 0.5 s passes both limits (over 30 px, under 0.8 s). 20 px, or any
		// gesture taking 1 s, falls to the default below.
		if( isSwipe && totalTime < maxSwipeTime && totalDistance > minSwipeDist)  //here is the default values for swipe, set it as you want.
		{
			
			Vector2 swipe = Input.GetTouch(i).position - fingerStartPos;//get the Vector2 value of the swipe when ended the touch.
			Vector2 direction = Vector2.zero;
			
			// The larger axis wins. An exact diagonal (|x| == |y|) counts as vertical.
			if (Mathf.Abs(swipe.x) > Mathf.Abs(swipe.y)) {
				direction = Vector2.right * Mathf.Sign (swipe.x);
				if(swipe.x > 0){
					functionParameter = "right";  //we added this parameter so we can pass this as parameter in player controller to determine if the player is swiping left or right 
					ExecuteFunction(); //this will send a message as well as a parameter to the player controller.
				}else{
					functionParameter = "left";
					ExecuteFunction();
				}
			}
			
			else {
				direction = Vector2.up * Mathf.Sign (swipe.y);
				if(swipe.y > 0){  //up swipe
					functionParameter = "forward";
					ExecuteFunction();
				}else{  //down swipe
					functionParameter = "backward";
					ExecuteFunction();
				}
			}
		}
		//default must create when nothing is to happen.
		else
		{
			
			// A tap or a failed swipe still sends "forward", so a plain tap hops the player ahead.
			functionParameter = "forward";
			ExecuteFunction();
		}
	}

}
