using UnityEngine;

/// <summary>
/// Sits on the Main Camera. Setting startShake (DestroyOnCLick does, when the iceberg is tapped)
/// shakes the camera's local position for shakeDuration seconds, then puts it back and clears
/// the flag.
/// </summary>
public class CameraShake : MonoBehaviour {

	public bool startShake;					//set true to start a shake
	public float shakeDuration = 1f;		//how long the shake lasts, in seconds
	public float shakeAmount = 0.1f;		//how far the camera may move from its place

	private bool isShaking;
	private float timeLeft;
	private Vector3 originalPos;

	// Update is called once per frame
	void Update () {
		if (!startShake) {
			return;
		}

		if (!isShaking) {
			isShaking = true;
			timeLeft = shakeDuration;
			originalPos = transform.localPosition;
		}

		if (timeLeft > 0) {
			transform.localPosition = originalPos + new Vector3 (Random.Range (-1f, 1f), Random.Range (-1f, 1f), Random.Range (-1f, 1f)) * shakeAmount;
			timeLeft -= Time.deltaTime;
		} else {
			StopShake ();
		}
	}

	void StopShake () {
		transform.localPosition = originalPos;
		isShaking = false;
		timeLeft = 0;
		startShake = false;
	}
}
