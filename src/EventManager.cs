/*
 * Routes RAPlugin.EVENT_TYPE notifications to IListener objects through one shared instance set in
 * Awake. Listeners register per event type with Addlistener, PostNotification calls their OnEvent
 * in registration order, and RemoveEvent or OnDestroy drop whole lists.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class EventManager : MonoBehaviour {
    /// <summary>
    /// One list per event type, created on the first Addlistener; a listener added twice is called
    /// twice.
    /// </summary>
    private Dictionary<RAPlugin.EVENT_TYPE, List<IListener>> Listeners = new Dictionary<RAPlugin.EVENT_TYPE, List<IListener>>();
    private static EventManager instance = null;

    public static EventManager Instance {
        get { return instance; }
        // Assignments are ignored; only Awake sets the shared instance.
        set { }
    }

    void Awake()
    {
        if (instance == null)
        {
            //If I am the first instance, make me the Singleton
            instance = this;
        }
        else
        {
            // Removes only this component and leaves its GameObject, so the first instance stays
            // the one Instance returns.
            DestroyImmediate(this);
        }
    }

    public void Addlistener(RAPlugin.EVENT_TYPE Event_Type, IListener Listener)
    {
        List<IListener> ListenList = null;

        if (Listeners.TryGetValue(Event_Type, out ListenList))
        {
            ListenList.Add(Listener);
            return;
        }
        
        ListenList = new List<IListener>();
        ListenList.Add(Listener);
        Listeners.Add(Event_Type, ListenList);
    }

    public void PostNotification(RAPlugin.EVENT_TYPE Event_Type, Component Sender, UnityEngine.Object Param = null)
    {
        List<IListener> ListenList = null;
        if (!Listeners.TryGetValue(Event_Type, out ListenList))
            return;
        // Count is re-read on each pass, so a listener added to this type during a callback is
        // notified in the same post.
        for (int i = 0; i < ListenList.Count; i++)
        {
            // Entries that compare equal to null are skipped.
            if (!ListenList[i].Equals(null))
                ListenList[i].OnEvent(Event_Type, Sender, Param);
        }
    }
   
    public void RemoveEvent(RAPlugin.EVENT_TYPE Event_Type)
    {
        Listeners.Remove(Event_Type);
    }

    void OnDestroy()
    {
        // Only these three types are cleared; lists for other types stay.
        RemoveEvent(RAPlugin.EVENT_TYPE.REWIND_POSITION);
        RemoveEvent(RAPlugin.EVENT_TYPE.SLOW_MOTION);
        RemoveEvent(RAPlugin.EVENT_TYPE.TRACK_POSITION);

        // Cleared so a later EventManager can become the singleton; a duplicate leaves it alone.
        if (instance == this)
            instance = null;
        Destroy(this);
    }
}
