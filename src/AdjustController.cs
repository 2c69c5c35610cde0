using UnityEngine;
using UnityEngine.SceneManagement;

using UnityEngine.UI;
using com.adjust.sdk;

public class AdjustController : MonoBehaviour
{
	public static AdjustController instance = null;
	private AdjustConfig adjustConfig;
	public static AdjustController Instance
	{ 
		get
		{
			return AdjustController.instance;
		}
			
	}
	void Awake ()
	{
		// The last AdjustController to wake becomes the shared instance; any earlier one is
		// replaced.
		instance = this;
	}
	// Use this for initialization
	void Start () 
	{
		// "Your App Token" can be found in "App Settings" in your Adjust Dashboard
		adjustConfig = new AdjustConfig("YOUR_APP_TOKEN", AdjustEnvironment.Production);
		
		// Verbose logging routes every SDK message through Debug.Log.
		adjustConfig.setLogDelegate(msg => UnityEngine.Debug.Log(msg));
		adjustConfig.setLogLevel(AdjustLogLevel.Verbose);
		
		// ************************* Set attribution delegate *************************
		// If you wish to be notified of attribution updates, then you should set this delegate
    	adjustConfig.setAttributionChangedDelegate(attributionChangedDelegate, "Adjust");
 
		// ************************* Starting the SDK... *************************
		Adjust.start(adjustConfig);
	}

	/// <summary>
	/// Sends one revenue event per call, so calling twice for a purchase reports it twice.
	/// </summary>
	public void trackRevenue(float cost)
	{
		var adjustEvent = new AdjustEvent("YOUR_EVENT_TOKEN");

		// Revenue is always reported in USD, whatever currency the cost came from.
		adjustEvent.setRevenue(cost, "USD");

		Adjust.trackEvent(adjustEvent);
		
	}
	
	/// <summary>
	/// Logs only the attribution fields that are non-null.
	/// </summary>
	public void attributionChangedDelegate(AdjustAttribution attribution)
	{
		UnityEngine.Debug.Log("Attribution changed");
		
		if (attribution.trackerName != null)
		{
			UnityEngine.Debug.Log("trackerName "+attribution.trackerName);
		}
		
		if (attribution.trackerToken != null)
		{
			UnityEngine.Debug.Log("trackerToken "+attribution.trackerToken);
		}
		
		if (attribution.network != null)
		{
			UnityEngine.Debug.Log("network "+attribution.network);
		}
		
		if (attribution.campaign != null)
		{
			UnityEngine.Debug.Log("campaign "+attribution.campaign);
		}
		
		if (attribution.adgroup != null)
		{
			UnityEngine.Debug.Log("adgroup "+attribution.adgroup);
		}
		
		if (attribution.creative != null)
		{
			UnityEngine.Debug.Log("creative "+attribution.creative);
		}
	}
}
