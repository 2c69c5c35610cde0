/*
 * Keeps one Facebook controller alive across scene loads and initialises the SDK once. LoginViaFB
 * posts the stored "HighScore" to /me/scores, logging in first with publish permission if needed.
 * When that post returns, whatever its result, it reads the app's scores, up to 30 users, and
 * hands the "data" list to DynamicScrollViewContent.instance if one exists. Failed logins and
 * failed reads are only printed.
 */
using UnityEngine;
using System.Collections.Generic;
using Facebook.Unity;

public class FBController : MonoBehaviour {

	public static FBController instance;

	void Awake () {
		// A later copy, such as one from reloading a scene that holds this object, destroys itself
		// and returns, so instance stays the first and FB.Init runs once.
		if (instance != null && instance != this) {
			Destroy (gameObject);
			return;
		}
		instance = this;
		DontDestroyOnLoad (gameObject);
		FB.Init ();
	}

	public void LoginViaFB () {
		if (FB.IsLoggedIn) {
			PostHighScore ();
		} else {
			FB.LogInWithPublishPermissions (new List<string> { "publish_actions" }, OnLogin);
		}
	}

	void OnLogin (ILoginResult result) {
		if (result.Error != null || !FB.IsLoggedIn) {
			print ("FB login failed : " + result.Error);
			return;
		}
		PostHighScore ();
	}

	void PostHighScore () {
		Dictionary<string, string> form = new Dictionary<string, string> ();
		form ["score"] = PlayerPrefs.GetInt ("HighScore").ToString ();
		// The callback ignores the post's result, so the scores are read even when the post fails.
		FB.API ("/me/scores", HttpMethod.POST, result => ReadScores (), form);
	}

	void ReadScores () {
		FB.API ("/app/scores?fields=score,user.limit(30)", HttpMethod.GET, OnScores);
	}

	void OnScores (IGraphResult result) {
		if (result.Error != null) {
			print ("FB scores failed : " + result.Error);
			return;
		}
		if (DynamicScrollViewContent.instance != null) {
			DynamicScrollViewContent.instance.RefreshScrollView ((List<object>)result.ResultDictionary ["data"]);
		}
	}

	public bool returnLogedInStatus () {
		return FB.IsLoggedIn;
	}
}
