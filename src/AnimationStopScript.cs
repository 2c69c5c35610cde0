using UnityEngine;
public class AnimationStopScript : MonoBehaviour {

	private Animator buttonAnimation;
	AnimationEvent animevent = new AnimationEvent();
	// Use this for initialization
	void Start () {
		Debug.Log (">>" + gameObject.activeSelf);
		buttonAnimation = gameObject.GetComponent<Animator>();
	}

	/// <summary>
	/// Relies on the Animator cached in Start, so this object needs one. Halts it where it is;
	/// StartUpMenuController.togglePanelRight sets it going again.
	/// </summary>
	public void StopPlayBack()
	{
		buttonAnimation.speed = 0;
	}
	// Update is called once per frame
	void Update () {
	
	}
}
