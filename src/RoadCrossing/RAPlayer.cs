using UnityEngine;
using System.Collections;
using RAPlugin;

namespace RoadCrossing
{
	/// <summary>
	/// The character the user plays. It hops one tile per swipe ("Move"), is sent back by blocking
	/// obstacles ("CancelMove") and killed by deadly ones ("Die", "DieInWater"), reports each hop to
	/// the controller, and watches for standing still or falling behind the camera, which sends the
	/// flying object.
	/// </summary>
	public class RAPlayer : MonoBehaviour
	{
		// Seconds one hop takes, and how high it arcs.
		public float hopTime = 0.15f;
		public float hopHeight = 0.3f;

		// Standing still this many seconds, or falling this many units behind the camera, sends the
		// flying object, which arrives after flyingObjectDelay seconds.
		public float idleTimeout = 8f;
		public float behindCamera = 4f;
		public float flyingObjectDelay = 1f;

		// The first-run tutorial section ends here along x (its six tiles, where the lanes begin).
		public float tutorialSectionEnd = 6.5f;

		[HideInInspector]
		public bool isMoving;

		internal bool isDead;

		private RAGameController gameController;
		private Vector3 targetPosition;
		private Vector3 previousPosition;
		private float startX;
		private int farthestTile;
		private float idleTime;
		// 0 not shown yet, 1 canvas 0 shown, 2 canvas 1 shown, 3 done.
		private int tutorialStep;

		void Awake()
		{
			targetPosition = previousPosition = transform.position;
			startX = transform.position.x;
			gameController = GameObject.Find("GameController").GetComponent<RAGameController>();
		}

		// "forward" and "backward" hop along x, the lanes' axis; "left" and "right" along z.
		void Move(string direction)
		{
			if (isMoving || isDead || IsCarriedByAbility())
				return;
			Vector3 step = Vector3.zero;
			switch (direction)
			{
			case "forward": step = Vector3.right; break;
			case "backward": step = Vector3.left; break;
			case "left": step = Vector3.forward; break;
			case "right": step = Vector3.back; break;
			}
			if (step != Vector3.zero)
				StartCoroutine("Hop", step);
		}

		bool IsCarriedByAbility()
		{
			PowerUp p = PowerUp.Instance;
			return p != null && (p.IsCharatcerFlying || p.IsCharacterRun || p.IsCharacterTeleporting || p.IsCharacterInvisible || p.IsCharacterUnderground);
		}

		IEnumerator Hop(Vector3 step)
		{
			isMoving = true;
			idleTime = 0;
			previousPosition = targetPosition;
			targetPosition = previousPosition + step;
			transform.LookAt(transform.position + step);
			for (float t = 0; t < hopTime; )
			{
				t += Time.deltaTime;
				float f = Mathf.Clamp01(t / hopTime);
				transform.position = Vector3.Lerp(previousPosition, targetPosition, f) + Vector3.up * hopHeight * Mathf.Sin(f * Mathf.PI);
				yield return null;
			}
			transform.position = targetPosition;
			isMoving = false;

			// Blocks and the camera record their positions for the rewind.
			EventManager.Instance.PostNotification(EVENT_TYPE.TRACK_POSITION, this);
			farthestTile = Mathf.Max(farthestTile, Mathf.RoundToInt(targetPosition.x - startX));
			gameController.SendMessage("changeCurrentHopScore", farthestTile);
			gameController.SendMessage("updateHopCounter", (PlayerPrefs.GetInt("Hops", 0) + 1).ToString());

			if (tutorialStep == 1 && step == Vector3.right)
			{
				tutorialStep = 2;
				setTutorialCanvas(1, true);
			}
			else if (tutorialStep == 2 && targetPosition.x > tutorialSectionEnd)
			{
				tutorialStep = 3;
				setTutorialCanvas(1, false);
			}
		}

		void setTutorialCanvas(int index, bool state)
		{
			gameController.SendMessage("setTutorialCanvas", new object[] { index, state });
		}

		// A blocking obstacle: back to the tile the hop started from.
		void CancelMove(float parameter)
		{
			if (isDead)
				return;
			StopCoroutine("Hop");
			isMoving = false;
			targetPosition = previousPosition;
			transform.position = targetPosition;
		}

		void Die(float delay)
		{
			if (isDead)
				return;
			isDead = true;
			StopCoroutine("Hop");
			isMoving = false;
			cancelCheckPosition();
			gameController.StartCoroutine("GameOver", delay);
		}

		void DieInWater(float delay)
		{
			if (PowerUp.Instance == null || !PowerUp.Instance.CanCharacterSwim)
				Die(delay);
		}

		// The flying object has caught the player.
		public void destroyGameObject()
		{
			isDead = true;
			Destroy(gameObject);
		}

		// Back on the target tile, alive (the rewind resumes a lost run), and watched again.
		public void checkPosition()
		{
			StopCoroutine("Hop");
			isMoving = false;
			isDead = false;
			transform.position = targetPosition;
			if (tutorialStep == 0 && gameController.TutorialSection.activeSelf)
			{
				tutorialStep = 1;
				setTutorialCanvas(0, true);
			}
			cancelCheckPosition();
			StartCoroutine("watchPosition");
		}

		public void cancelCheckPosition()
		{
			StopCoroutine("watchPosition");
		}

		IEnumerator watchPosition()
		{
			idleTime = 0;
			while (true)
			{
				yield return null;
				if (!isMoving)
					idleTime += Time.deltaTime;
				Transform cameraObject = gameController.cameraObject;
				if (idleTime >= idleTimeout || (cameraObject != null && transform.position.x < cameraObject.position.x - behindCamera))
				{
					isDead = true;
					gameController.SendMessage("gameOverByFlyingObject", flyingObjectDelay);
					yield break;
				}
			}
		}

		public void setTargetPostion(Vector3 position)
		{
			targetPosition = position;
		}
	}
}
