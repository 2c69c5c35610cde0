/*
 * Marks the SponsorPay user as an in-app purchaser in Start; setFyberInAppAmount depends on Start
 * having run.
 */
using SponsorPay;
using UnityEngine;

public class FyberUserSegmentation : MonoBehaviour {
    
    private SPUser USER;

    void Start()
    {
        SponsorPayPlugin sponsorPayPlugin = SponsorPayPluginMonoBehaviour.PluginInstance;
        USER = sponsorPayPlugin.SPUser;
        USER.SetIap(true);
        
    }

    public void setFyberInAppAmount(float amount)
    {
        USER.SetIapAmount(amount);
    }
}
