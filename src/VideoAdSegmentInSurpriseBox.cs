/*
 * Runs a rewarded video flow through the SponsorPay plugin. Start attaches handlers and asks for
 * offers, and the response callback records whether an offer is ready. showVideo then either plays
 * the offer or shows the no-offers canvas. The result callback requests the next offer and, after
 * a finished video, adds 10 coins to the stored count and shows the congrats canvas. OnDestroy
 * detaches the same four handlers, and the text field keeps the last message or coin count.
 */
using UnityEngine;
using System;
using SponsorPay;
using UnityEngine.UI;

public class VideoAdSegmentInSurpriseBox : MonoBehaviour {

	public GameObject CoinCounter;
	public GameObject videoPanel;
	public GameObject congratsCanvas;
	public GameObject NoOffersCanvas;

	private string appId = "YOUR_APP_ID";
	private string userId = string.Empty;
	private string securityToken = "YOUR_SECURITY_TOKEN";
	private SponsorPayPlugin sponsorPayPlugin;

	[HideInInspector]
	public bool onSpBrandEngageReceived;

	string text;

	void Start () {
		// Handlers are attached before the plugin is started and offers are requested, so the
		// answer to this first request has a listener.
		sponsorPayPlugin = SponsorPayPluginMonoBehaviour.PluginInstance;
		sponsorPayPlugin.EnableLogging (true);
		onSpBrandEngageReceived = false;
		sponsorPayPlugin.OnNativeExceptionReceived += OnNativeExceptionReceivedFromSDK;
		sponsorPayPlugin.OnBrandEngageRequestResponseReceived += OnSPBrandEngageResponseReceived;
		sponsorPayPlugin.OnBrandEngageRequestErrorReceived += OnSPBrandEngageErrorReceived;
		sponsorPayPlugin.OnBrandEngageResultReceived += OnMBEResultReceived;
		sponsorPayPlugin.Start (appId, userId, securityToken);
		sponsorPayPlugin.RequestBrandEngageOffers (null, true);
	

	}

	public void OnNativeExceptionReceivedFromSDK (string message) {
		print ("Exception occured is "+message);
		text = message;
	}

	private void showVideo () {
		videoPanel.SetActive (false);	
		// This flag is set by the offer-response callback and cleared when a video starts; it stays
		// false until the SDK reports offers, so an early tap shows the no-offers notice.
		if (onSpBrandEngageReceived) {
			onSpBrandEngageReceived = false;
			sponsorPayPlugin.StartBrandEngage ();
		} else {
			print ("no offers available");
			NoOffersCanvas.SetActive (true);
		}

	}

	private void hideNoOfferCanvas () {
		NoOffersCanvas.SetActive (false);
	}

	// brand engage response received
	public void OnSPBrandEngageResponseReceived (bool offersAvailable) {
		// A later response of false also blocks showVideo until another offer arrives.
		onSpBrandEngageReceived = offersAvailable;
	}
	// brand engage error
	public void OnSPBrandEngageErrorReceived (string message) {
		print ("Process error "+message);
		text = message;
	}

	public void OnMBEResultReceived (string message) {
		print ("message after mbe result received "+message);
		text = message;
		// Each video uses up its offer, so the next one is requested.
		sponsorPayPlugin.RequestBrandEngageOffers (null, true);
	    if (message.Equals ("CLOSE_FINISHED")) {
			// Coins are granted only while the congrats canvas exists and is hidden, so a second
			// finished result before it closes adds nothing; for example, a stored 30 becomes 40
			// and the label shows 40.
			if (congratsCanvas != null && !congratsCanvas.activeSelf) {
				int coins = PlayerPrefs.GetInt("Coins", 0);
				coins = coins + 10;
				PlayerPrefs.SetInt ("Coins", coins);
				CoinCounter.GetComponent<Text>().text = coins.ToString();
				text = CoinCounter.GetComponent<Text> ().text;
				videoPanel.SetActive (false);
				congratsCanvas.SetActive (true);
			}
		} else {
			// Any other result only hides the video panel without a reward.
			videoPanel.SetActive (false);
		}
	}

	private void hideCongratsCanvas () { 
		congratsCanvas.SetActive (false);
	}

	void OnDestroy () {
		// Removing the handlers added in Start keeps later plugin events from reaching this
		// destroyed component.
		sponsorPayPlugin.OnNativeExceptionReceived -= OnNativeExceptionReceivedFromSDK;
		sponsorPayPlugin.OnBrandEngageRequestResponseReceived -= OnSPBrandEngageResponseReceived;
		sponsorPayPlugin.OnBrandEngageRequestErrorReceived -= OnSPBrandEngageErrorReceived;
		sponsorPayPlugin.OnBrandEngageResultReceived -= OnMBEResultReceived;
	}

}
