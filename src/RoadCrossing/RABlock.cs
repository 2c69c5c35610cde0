/*
 * Acts as an obstacle or pickup that reacts when an object tagged touchTargetTag enters its
 * trigger. Each configured touch function is sent as a message to the first object with its target
 * tag. There are two exceptions: an active power-up shield absorbs a "Die" call, and a
 * pass-through power-up turns a "Cancel" call into a shrink-and-destroy. The block can also remove
 * itself after a set number of touches and play a hit animation and sound. Like the camera, it
 * records and rewinds its position on event manager events.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using RoadCrossing.Types;
using RAPlugin;

namespace RoadCrossing
{
	public class RABlock : MonoBehaviour, IListener
	{
		public string touchTargetTag = "Player";
		
		public string soundSourceTag = "GameController";

		public RoadCrossing.Types.TouchFunction[] touchFunctions;
		
		/// <summary>
		/// A value of zero or less means touches never remove the block; a positive count sets
		/// isRemovable in Start.
		/// </summary>
		public int removeAfterTouches;
		
		internal bool isRemovable;
		
		public AnimationClip hitAnimation;
		public AudioClip soundHit;
		public Transform deathEffect;

		private int globalSoundState;
		
		[HideInInspector]
		public Animation anim;
		
		private bool isEventManager;

		private bool startDeforming;

		private ConcurrentQueue<Vector3> positionQueue = new ConcurrentQueue<Vector3>();

		void Start()
		{		
			setSoundState();
			
			startDeforming = false;
			

			if (removeAfterTouches > 0) {
				isRemovable = true;
			}
			anim = GetComponent<Animation>();
			if (anim != null && !anim.clip.name.Equals(string.Empty)) {
				anim.Play(anim.clip.name);
			}
			positionQueue.Limit = 5;
			positionQueue.Enqueue (transform.position);
			
			// The block registers for track and rewind events two seconds after Start if any
			// function name lacks "Cancel". Example: "Die" plus "CancelMove" registers;
			// "CancelMove" alone never does, so that block is never rewound.
			foreach (RoadCrossing.Types.TouchFunction touchFunction in touchFunctions) {
				if (!touchFunction.functionName.Contains ("Cancel")) {
					isEventManager = true;
				}
			}
			
			if (isEventManager) {
				StartCoroutine("eventManager", 2f);
			}
			
			
		}
		
		void Update () {
			if (startDeforming) { 
				// Lerping toward zero by 4 times deltaTime removes a fixed fraction of the scale
				// each frame. At 60 fps, scale 1 drops below 0.005 after about 77 frames, roughly
				// 1.3 seconds.
				gameObject.transform.localScale = Vector3.Lerp (transform.localScale, Vector3.zero, 4 * Time.deltaTime);
				if (transform.localScale.x < 0.005f) {
					startDeforming = false;
					Destroy (gameObject);
				}
			}
		}
		
		IEnumerator eventManager(float time) {
			yield return new WaitForSeconds (time);
			EventManager.Instance.Addlistener (EVENT_TYPE.TRACK_POSITION, this);
			EventManager.Instance.Addlistener (EVENT_TYPE.REWIND_POSITION, this);
		}
		
		void OnTriggerEnter(Collider other)
		{	
			if (other.tag == touchTargetTag) {	
				foreach (RoadCrossing.Types.TouchFunction touchFunction in touchFunctions) {
					if (touchFunction.targetTag != string.Empty && touchFunction.functionName != string.Empty) {
						
						if (PowerUp.Instance != null && touchFunction.functionName.Contains ("Die")) {
							
							
							// Shields are checked in the order ice, one-hit, two-hit, and the
							// first active one is used up. The return then skips the remaining
							// functions, the hit animation, the touch count and the sound for this
							// touch.
							if(PowerUp.Instance.isIceShieldActivated) {
								PowerUp.Instance.DeactivateIceShield();
								return;
							}
							else if (PowerUp.Instance.isOneHitShieldActivated) {
								PowerUp.Instance.DeactivateOneFreeHit();
								return;
							}
							else if(PowerUp.Instance.isTwoHitShieldActivated) {
								PowerUp.Instance.NoOfTwoHitCounter--;
								return;
							}
							GameObject.FindGameObjectWithTag(touchFunction.targetTag).SendMessage (touchFunction.functionName, touchFunction.functionParameter); 
						} else if (PowerUp.Instance != null && touchFunction.functionName.Contains ("Cancel") && PowerUp.Instance.IsCharacterGoingThroughObstacle && !gameObject.name.Contains("Limit")) {
							startDeforming = true;
						} else {
							GameObject.FindGameObjectWithTag(touchFunction.targetTag).SendMessage (touchFunction.functionName, touchFunction.functionParameter); 
						}
					}
				}
				
				if (GetComponent<Animation>() && hitAnimation) {
					GetComponent<Animation>().Stop();
					GetComponent<Animation>().Play(hitAnimation.name);
				}
				
				if (isRemovable) {
					removeAfterTouches--;
					// Example: removeAfterTouches 2 becomes 1 after the first touch and 0 after
					// the second, which spawns the death effect and destroys the block. Destroy
					// takes effect at the end of the frame, so the hit sound below still plays.
					if (removeAfterTouches <= 0) {
						if (deathEffect) {
							Instantiate(deathEffect, transform.position, Quaternion.identity);
						}
						Destroy(gameObject);
					}
				}
				
				
				if (soundSourceTag != string.Empty && soundHit && globalSoundState == 1) {
					GameObject.FindGameObjectWithTag(soundSourceTag).GetComponent<AudioSource>().PlayOneShot(soundHit);
				}
			}
			return;
		}
		
		void setSoundState() {
			int soundState = PlayerPrefs.GetInt ("sound", 1);
			// The mute state goes to the AudioSource on "CameraOrbit", while globalSoundState
			// gates the hit sound in OnTriggerEnter.
			GameObject bg = GameObject.Find("CameraOrbit").gameObject;
			AudioSource audio = bg.GetComponent<AudioSource>();
			if (soundState == 1) {
				globalSoundState = 1;
				audio.mute = false;
			} else {
				globalSoundState = 0;
				audio.mute = true;
			}
		}
		
		public void OnEvent (EVENT_TYPE Event_Type, Component Sender, UnityEngine.Object Param = null)
		{
			switch(Event_Type)
			{
			case EVENT_TYPE.TRACK_POSITION:
				positionQueue.Enqueue(transform.position);
				break;
				
			case EVENT_TYPE.REWIND_POSITION:
				StartCoroutine ("rewindObjectPosition");
				break;
			default:
				break;
			}
		}
		
		IEnumerator rewindObjectPosition()
		{
			// This is the same rewind as the camera's: up to five stored positions, last dequeued
			// first, each over one real-time second. It leaves the queue empty.
			Stack positionStack = new Stack ();
			while (positionQueue.Count > 0) {
				positionStack.Push (positionQueue.Dequeue ());
			}
			
			if (positionStack.Count > 0) {
				yield return StartCoroutine (CoroutineUtil.WaitForRealSeconds (1f, gameObject.transform.position, gameObject, (Vector3)positionStack.Pop ()));
			}
			if (positionStack.Count > 0) {
				yield return StartCoroutine (CoroutineUtil.WaitForRealSeconds (1f, gameObject.transform.position, gameObject, (Vector3)positionStack.Pop ()));
			}
			if (positionStack.Count > 0) {
				yield return StartCoroutine (CoroutineUtil.WaitForRealSeconds (1f, gameObject.transform.position, gameObject, (Vector3)positionStack.Pop ()));
			}
			if (positionStack.Count > 0) {
				yield return StartCoroutine (CoroutineUtil.WaitForRealSeconds (1f, gameObject.transform.position, gameObject, (Vector3)positionStack.Pop ()));
			}
			if (positionStack.Count > 0) {
				yield return StartCoroutine (CoroutineUtil.WaitForRealSeconds (1f, gameObject.transform.position, gameObject, (Vector3)positionStack.Pop ()));
			}
		}


		public static class CoroutineUtil
		{
			public static IEnumerator WaitForRealSeconds (float time, Vector3 startPos, GameObject gameobject, Vector3 endPos)
			{
				float start = Time.realtimeSinceStartup;
				float lastTime = Time.realtimeSinceStartup;
				float timer = 0;
				// Real time is used so the move still runs when Time.timeScale is zero; the final
				// assignment lands exactly on endPos.
				while (Time.realtimeSinceStartup < start + time)
				{
					gameobject.transform.position = Vector3.Slerp (startPos, endPos, timer / time);
					timer += Time.realtimeSinceStartup - lastTime;
					lastTime = Time.realtimeSinceStartup;
					yield return null;
				}
				gameobject.transform.position = endPos;
			}
		}
	}
}
