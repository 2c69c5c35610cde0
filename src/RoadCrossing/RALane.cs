/*
 * Spawns a random number of objects along a lane segment set relative to this object, then moves
 * them every frame from one end to the other, snapping each back to the start on arrival. Start
 * picks the direction and speed once, and that one speed drives every object. A slow-motion event
 * swaps in a slow speed until the power-up's remaining time has passed. The event can arrive
 * through the event manager or be found active shortly after spawning. Entering a trigger named
 * DeathFog destroys the lane and all its objects.
 */
using UnityEngine;
using System.Collections;

namespace RoadCrossing
{
	public class RALane : MonoBehaviour, IListener {

		Transform thisTransform;
		public Transform[] movingObjects;
		/// <summary>
		/// Spawned instances in spawn order; Update and OnTriggerEnter walk this array.
		/// </summary>
		Transform[] movingObjectsList;
		public Vector3 laneStart = new Vector3(0, 0, -7.0f);
		public Vector3 laneEnd = new Vector3(0, 0, 7.0f);
		/// <summary>
		/// Range for the object count; x also bounds the random extra gap in Start.
		/// </summary>
		public Vector2 movingObjectsNumber = new Vector2(1, 3);
		public float minimumObjectGap = 1.0f;

		/// <summary>
		/// Start overwrites x with a value picked from x..y, and x is then the live speed.
		/// </summary>
		public Vector2 moveSpeed = new Vector2(0.5f, 1);
		private float originalSpeed;
		private float slowSpeed = 0.1f;
		int timeLeftForSlowMotion;
		
		int moveDirection = 1;
		public bool randomDirection = true;

		void Start () 
		{
			thisTransform = transform;

			if(randomDirection)
			if(Random.value > 0.5f)moveDirection = -1;

			moveSpeed.x = Random.Range(moveSpeed.x, moveSpeed.y);
			originalSpeed = moveSpeed.x;
			StartCoroutine("eventManager", 0.1f);
			StartCoroutine("slowMotionManager", 0.4f);
			float laneLength = Vector3.Distance(laneStart, laneEnd);
			// Float range floored: with the default (1, 3) this gives 1 or 2, and 3 only when
			// Random.Range returns its upper bound exactly.
			int _movingObjectsNumber = Mathf.FloorToInt(Random.Range(movingObjectsNumber.x, movingObjectsNumber.y));

			movingObjectsList = new Transform[_movingObjectsNumber];
			for(int i = 0; i < _movingObjectsNumber; i++)
			{
				Transform instantMovingObject = Transform.Instantiate(movingObjects[Mathf.FloorToInt(Random.Range(0, movingObjects.Length))]) as Transform;
				instantMovingObject.position = thisTransform.position + laneStart;
				instantMovingObject.LookAt(thisTransform.position + laneEnd);
				// Spreads objects evenly: with the default 14-unit lane and 2 objects, their base
				// offsets are 0 and 7 units from laneStart.
				instantMovingObject.Translate(Vector3.forward * i*laneLength/_movingObjectsNumber, Space.Self);
				instantMovingObject.Translate(Vector3.forward * Random.Range(minimumObjectGap, (laneLength/movingObjectsNumber.x-minimumObjectGap)), Space.Self);
				movingObjectsList[i] = instantMovingObject;
			}

			// Set movement direction in the cars
			foreach(Transform movingObject in movingObjectsList)
			{
				if(moveDirection == 1)
				{
					movingObject.LookAt(thisTransform.position + laneEnd);
				}
				else
				{
					movingObject.LookAt(thisTransform.position + laneStart);
				}

				// Move speed for animated object
				if (movingObject.gameObject.GetComponent<Animation>()) 
				{
					movingObject.gameObject.GetComponent<Animation>()[movingObject.gameObject.GetComponent<Animation>().clip.name].speed = moveSpeed.x;
				}

				// Fix IceCube's orientation
				if( movingObject.name.Contains("IceCube") )
				{
					movingObject.rotation = Quaternion.identity;
				}
			}
		}

		void Update () 
		{
			foreach(Transform movingObject in movingObjectsList)
			{
				if(movingObject)
				{
					if(moveDirection == 1)
					{
						movingObject.position = Vector3.MoveTowards(movingObject.position, thisTransform.position + laneEnd, moveSpeed.x * Time.deltaTime);
						// MoveTowards returns the target exactly once it is within one step, so
						// the exact comparison detects arrival.
						if(movingObject.position == thisTransform.position + laneEnd)
						{
							movingObject.position = thisTransform.position + laneStart;
							movingObject.LookAt(thisTransform.position + laneEnd);
						}
					}
					else
					{
						movingObject.position = Vector3.MoveTowards(movingObject.position, thisTransform.position + laneStart, moveSpeed.x * Time.deltaTime);
						if(movingObject.position == thisTransform.position + laneStart)
						{
							movingObject.position = thisTransform.position + laneEnd;
							movingObject.LookAt(thisTransform.position + laneStart);
						}
					}
				}			
			}
		}

		void OnTriggerEnter( Collider other )
		{
			if( other.gameObject.name.Equals("DeathFog") )
			{
				Destroy(thisTransform.gameObject);
				foreach(Transform movingObject in movingObjectsList)
				{
					Destroy(movingObject.gameObject);
				}
			}
		}

		/// <summary>
		/// Registers for slow-motion events after waiting the given number of seconds.
		/// </summary>
		IEnumerator eventManager( float time )
		{
			yield return new WaitForSeconds(time);
			EventManager.Instance.Addlistener(RAPlugin.EVENT_TYPE.SLOW_MOTION, this);
		}
		
		/// <summary>
		/// Applies slow motion if the power-up still reports it active after the delay, covering
		/// lanes created while it runs.
		/// </summary>
		IEnumerator slowMotionManager( float time )
		{
			yield return new WaitForSeconds(time);

			if( PowerUp.Instance!=null )
			if( PowerUp.Instance.isSlowMotion==true )
			{
				OnEvent(RAPlugin.EVENT_TYPE.SLOW_MOTION, null);
			}
		}
		
		public void OnEvent(RAPlugin.EVENT_TYPE Event_Type, Component Sender, Object Param = null)
		{
			switch (Event_Type)
			{
			case RAPlugin.EVENT_TYPE.SLOW_MOTION:
				moveSpeed.x = slowSpeed;
				
				// Without a PowerUp instance, timeLeftForSlowMotion keeps its last value, which is
				// 0 before any slow motion.
				if( PowerUp.Instance!=null )
				{
					timeLeftForSlowMotion = PowerUp.Instance.TimeLeftForSlowMotion();
				}
				
				// voltear atras el valor de la velocidad cuando finalize el tiempo del power up
				Invoke("ResumeOriginalSpeed", timeLeftForSlowMotion);
				break;
			}
		}
		
		/// <summary>
		/// Restores the speed picked in Start and clears the power-up's flag; animation speeds set
		/// in Start are left as they are.
		/// </summary>
		void ResumeOriginalSpeed()
		{
			moveSpeed.x = originalSpeed;
			
			if( PowerUp.Instance!=null )
				PowerUp.Instance.isSlowMotion = false;
		}
	}
}
