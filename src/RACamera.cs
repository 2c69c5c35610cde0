/*
 * Records the camera's position on each track event from the event manager, and on a rewind event
 * moves it back through up to five recorded positions, last dequeued first, each over one second
 * of real time. Listeners are registered in Start, so events raised before Start are not received.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using RAPlugin;

	[RequireComponent (typeof(Camera))]
	public class RACamera : MonoBehaviour, IListener
	{
		private ConcurrentQueue<Vector3> positionQueue = new ConcurrentQueue<Vector3>();
		void Start()
		{
			EventManager.Instance.Addlistener (EVENT_TYPE.TRACK_POSITION, this);		
			EventManager.Instance.Addlistener (EVENT_TYPE.REWIND_POSITION, this);
			positionQueue.Limit = 5;
			positionQueue.Enqueue (transform.position);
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
			
			
			// Draining the queue into a stack reverses the dequeue order, so the first pop is the
			// last position dequeued. The queue is left empty, so later track events build a new
			// history.
			Stack positionStack = new Stack ();
			while (positionQueue.Count > 0) {
				positionStack.Push (positionQueue.Dequeue ());
			}
			
			if (positionStack.Count > 0) {
				// Each step starts from wherever the camera is now and is awaited before the next
				// one begins, so five steps take about five seconds in a row.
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
				// Real time since startup is used so the move still runs when Time.timeScale is
				// zero. With time 1, after about 0.5 s t is about 0.5. The final assignment lands
				// exactly on endPos.
				float start = Time.realtimeSinceStartup;
				float lastTime = Time.realtimeSinceStartup;
				float timer = 0;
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
