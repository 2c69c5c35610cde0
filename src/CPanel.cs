using UnityEngine;

public class CPanel : MonoBehaviour {

	/// <summary>
	/// Number of panels with a clip in progress; raised when a clip starts and lowered when it
	/// reaches its end or is cut short.
	/// </summary>
	public static int uiAnimation = 0;

	public string hide;

	public string show;

	private string currentClip = string.Empty;

	public void SetActive(bool a){
		// A panel still playing its hide clip is on its way out, so a show request goes on.
		if (gameObject.activeSelf == a && (currentClip == string.Empty || currentClip != hide)) {
			return;
		}
		if (currentClip != string.Empty) {
			uiAnimation--;
		}
		currentClip = string.Empty;
		if (!a) {
			if(hide != string.Empty){
				currentClip = hide;
			}else{
				gameObject.SetActive(a);
				return;
			}
		}
		if (a) {
			gameObject.SetActive(a);
			if(show != string.Empty){
				currentClip = show;
			}else{
				return;
			}
			Update();
		}
		if (currentClip == string.Empty) {
			return;
		}
		GetComponent<Animation>().Play(currentClip);
		GetComponent<Animation>()[currentClip].time = 0;
		uiAnimation++;
	}

	void Update(){
		if (currentClip == string.Empty) {
			return;
		}
		// Steps by unscaled time so panels animate while Time.timeScale is 0; the clamp stops one
		// long frame from skipping the clip.
		GetComponent<Animation>()[currentClip].time += Mathf.Min(Time.unscaledDeltaTime,Time.maximumDeltaTime);
		GetComponent<Animation>()[currentClip].enabled = true;
		GetComponent<Animation>().Sample();
		GetComponent<Animation>()[currentClip].enabled = false;
		if (GetComponent<Animation>()[currentClip].time >= GetComponent<Animation>()[currentClip].length) {
			if(currentClip == hide){
				gameObject.SetActive(false);
			}
			currentClip = string.Empty;
			uiAnimation--;
		}
	}
}
