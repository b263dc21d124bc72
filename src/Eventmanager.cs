/*
 * Routes named, argument-less events between scripts through one scene-wide instance that maps
 * each name to a UnityEvent. The instance is found, and its dictionary created, on first use.
 * StartListening adds a listener under a name and creates the event if it is missing. TriggerEvent
 * invokes the listeners stored under that exact name.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.Events;

public class Eventmanager : MonoBehaviour {

	private Dictionary <string, UnityEvent> eventDictionary;

	private static Eventmanager eventManager;
	public static Eventmanager instance
	{
		get
		{
			if(!eventManager)
			{
				eventManager = FindObjectOfType (typeof(Eventmanager)) as Eventmanager;
				
				if (!eventManager)
				{
					Debug.LogError ("There needs to be one active EventManger script on a GameObject in your scene.");
				}
				else
				{
					eventManager.Init (); 
				}
			}
			
			return eventManager;
		}
	}

	void Init ()
	{
		if (eventDictionary == null)
		{
			eventDictionary = new Dictionary<string, UnityEvent>();
		}
	}


	public static void StartListening (string eventName, UnityAction listener)
	{
		UnityEvent thisEvent = null;
		if (instance.eventDictionary.TryGetValue (eventName, out thisEvent))
		{
			thisEvent.AddListener (listener);
		} 
		else
		{
			thisEvent = new UnityEvent ();
			thisEvent.AddListener (listener);
			instance.eventDictionary.Add (eventName, thisEvent);
		}
	}
	
	public static void StopListening (string eventName, UnityAction listener)
	{
		// This checks the cached field rather than instance, so unregistering never starts a scene
		// search or logs the missing-manager error, for example while objects are being destroyed.
		if (eventManager == null) return;
		UnityEvent thisEvent = null;
		if (instance.eventDictionary.TryGetValue (eventName, out thisEvent))
		{
			thisEvent.RemoveListener (listener);
		}
	}
	
	public static void TriggerEvent (string eventName)
	{
		UnityEvent thisEvent = null;
		if (instance.eventDictionary.TryGetValue (eventName, out thisEvent))
		{
			thisEvent.Invoke ();
		}
	}
}
