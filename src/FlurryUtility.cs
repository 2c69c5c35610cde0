/*
 * Starts a Flurry analytics session and exposes this component through a static instance so other
 * code can log events. Awake gets the shared Flurry service, turns on full logging and starts the
 * session with the iOS and Android keys set in the Inspector. Only after that does it publish the
 * instance.
 */
using System.Collections.Generic;
using Analytics;
using UnityEngine;

public class FlurryUtility : MonoBehaviour
{
    private IAnalytics service;
    [Header("Flurry Settings")]
    [SerializeField]
    private string _iosApiKey = string.Empty;
    [SerializeField]
    private string _androidApiKey = string.Empty;
    
    public static FlurryUtility instance = null;
    public static FlurryUtility Instance {
        get {
            return instance;
        }
    }
    
    void Awake()
    {
        service = MonoSingleton<Flurry>.Instance;
        service.SetLogLevel(LogLevel.All);
        service.StartSession(_iosApiKey, _androidApiKey);
        // A later FlurryUtility overwrites this reference rather than being destroyed.
        instance = this;
    }
    
    /// <summary>
    /// Calls to this method are compiled out of builds other than the editor.
    /// </summary>
    [System.Diagnostics.Conditional("UNITY_EDITOR")]
    private void Assert(bool condition, string message, Object context)
    {
        if (condition)
            return;
        
        Debug.LogError(message, context);
    }
    
    [System.Diagnostics.Conditional("UNITY_EDITOR")]
    private void AssertNotNull(object target, string message, Object context)
    {
        
    }
    
    private void DefaultLoginEvent()
    {
        service.LogUserID("User Id - Test User ID");
        service.LogEvent("event", new Dictionary<string, string>{
                                  { "Logged In At ", System.DateTime.Now + string.Empty },
                              });
    }
    
    public void trackRevenue(float cost)
    {
        // The cost goes into the text, so 4.99 is logged as "4.99 Dollar ".
        service.LogEvent("Tracking Revenue", new Dictionary<string, string>{
            { "Revenue Amount ", cost + " Dollar " },
        });
    }
    
}
