using UnityEngine;

/// <summary>
/// Anything that EventManager can notify: registered with Addlistener, called by PostNotification.
/// </summary>
public interface IListener
{
	void OnEvent(RAPlugin.EVENT_TYPE Event_Type, Component Sender, Object Param = null);
}
