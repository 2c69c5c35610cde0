/*
 * Runs SponsorPay rewarded videos and interstitial ads, and pays a reward for each finished video.
 * Start subscribes to the plugin's callbacks, starts the SDK and requests both ad types. The
 * callbacks store availability flags and the latest message. showVideo, showInterstitalAd and
 * manualRequestInterstitial use the plugin reference that Start sets.
 */
using System;
using SponsorPay;
using UnityEngine;
using UnityEngine.UI;

public class FyberVideoAdController : MonoBehaviour
{
    private SponsorPayPlugin sponsorPayPlugin;
    
    private string text;
    private string appId = "YOUR_APP_ID";
    private string userId = "user1";
    private string securityToken = "YOUR_SECURITY_TOKEN";
    private bool isAdAvailable;
    [HideInInspector] public bool isOfferAvailable;
    public GameObject congratsCanvas;

    void Start()
    {
        sponsorPayPlugin = SponsorPayPluginMonoBehaviour.PluginInstance;
        
        // The brand-engage handlers are attached before Start and the offer request, so any
        // response to that request has a receiver.
        sponsorPayPlugin.OnNativeExceptionReceived += OnNativeExceptionReceivedFromSDK;
        sponsorPayPlugin.OnBrandEngageRequestResponseReceived += OnSPBrandEngageResponseReceived;
        sponsorPayPlugin.OnBrandEngageRequestErrorReceived += OnSPBrandEngageErrorReceived;
        sponsorPayPlugin.OnBrandEngageResultReceived += OnMBEResultReceived;
        
        sponsorPayPlugin.Start(appId, userId, securityToken);
        sponsorPayPlugin.RequestBrandEngageOffers(null, true);
        sponsorPayPlugin.ShowBrandEngageRewardNotification(false);

        
        sponsorPayPlugin.RequestInterstitialAds();
        // These handlers are attached after RequestInterstitialAds, so a response raised before
        // this line runs reaches no handler.
        sponsorPayPlugin.OnInterstitialRequestResponseReceived += OnSPInterstitialResponseReceived;
        sponsorPayPlugin.OnInterstitialRequestErrorReceived += OnSPInterstitialErrorReceived;
        sponsorPayPlugin.OnInterstitialStatusCloseReceived += OnSPInterstitialStatusCloseReceived;
        sponsorPayPlugin.OnInterstitialStatusErrorReceived += OnSPInterstitialStatusErrorReceived;
        
    }

    public void OnNativeExceptionReceivedFromSDK(string message)
    {
        print("Exception occured is " + message);
        // text holds only the most recent message from any of the handlers.
        text = message;
    }

    void showVideo()
    {
        sponsorPayPlugin.StartBrandEngage();
    }
    public void OnSPBrandEngageResponseReceived(bool offersAvailable)
    {
        // Public so other scripts can check it; showVideo itself starts the video without checking
        // it.
        isOfferAvailable = offersAvailable;
        
    }

    public void OnSPBrandEngageErrorReceived(string message)
    {
        print("Process error " + message);
        text = message;
    }

    public void OnMBEResultReceived(string message)
    {
        print("message after mbe result received " + message);
        text = message;

        // Only "CLOSE_FINISHED" pays a reward. Checking that the canvas is hidden stops a second
        // result from paying again while the canvas is still showing.
        if (message.Equals("CLOSE_FINISHED") && congratsCanvas != null && !congratsCanvas.activeSelf)
        {
            int totalVideoShown = PlayerPrefs.GetInt("TOTAL_VIDEO_SHOWN", 0);
            // TOTAL_VIDEO_SHOWN counts only rewarded completions, not every time a video is shown.
            PlayerPrefs.SetInt("TOTAL_VIDEO_SHOWN", totalVideoShown+1);
            int coins = PlayerPrefs.GetInt("Coins", 0);
            // Each video adds 10 coins, for example 25 becomes 35.
            coins =coins +10;
            PlayerPrefs.SetInt("Coins", coins);
            congratsCanvas.SetActive(true);
        }
        
    }

    public void PauseVideo()
    {
        // The plugin reference is null until Start runs, so calls made before that do nothing.
        if (sponsorPayPlugin != null)
        {
            sponsorPayPlugin.VideoDownloadPause(true);
        }
    }
    
    public void ResumeVideo()
    {
        if (sponsorPayPlugin != null)
        {
            sponsorPayPlugin.VideoDownloadPause(false);
        }
    }

    /*--------interstitial ad--------*/

    public void OnSPInterstitialResponseReceived(bool adsAvailable)
    {
        print("OnSPInterstitialResponseReceived " + adsAvailable);
        isAdAvailable = adsAvailable;

    }
    public void OnSPInterstitialErrorReceived(string errorMessage)
    {
        print("intersttial ad error message " + errorMessage);
    }

    void showInterstitalAd()
    {
        // The flag holds the latest interstitial response and stays false until a response
        // arrives.
        if (isAdAvailable)
        {
            print("show the ad interstitial");
            sponsorPayPlugin.ShowInterstitialAd();
        }
        else
        {
            print("interstitial ad not available");
        }
    }

    void manualRequestInterstitial()
    {
        // This asks again for interstitials; the response updates isAdAvailable through the
        // handler that Start attached.
        sponsorPayPlugin.RequestInterstitialAds();
    }
    
    public void OnSPInterstitialStatusCloseReceived(string closeReason)
    {
        print("interstitial ad closed due to " + closeReason);
    }
    
    public void OnSPInterstitialStatusErrorReceived(string errorMessage)
    {
        print("error message after clicking on ad " + errorMessage);
    }


}
