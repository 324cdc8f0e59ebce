using UnityEngine;
using System.Collections.Generic;



/// <summary>
/// Maps each EVENT_TYPE to its listeners in the order they were added. The manager is created on
/// first access if the scene has none.
/// </summary>
public class EventManager : MonoBehaviour
{
	
	private Dictionary<EVENT_TYPE, List<IListener>> Listeners = new Dictionary<EVENT_TYPE, List<IListener>> ();
	private static EventManager instance = null;
	public static EventManager Instance {
		
			get {
			
					if (instance == null) {
				
							instance = FindObjectOfType (typeof(EventManager)) as EventManager;
				
							if (instance == null) {
					
									var go = new GameObject ("_EventManager");
					
									DontDestroyOnLoad (go);
					
									instance = go.AddComponent<EventManager> ();
					
							} else {
					
									// A manager found in a scene is kept too, with the listeners of lasting objects.
									DontDestroyOnLoad (instance.gameObject);
					
							}
				
					}
				
					return instance;
			
			}
	
			set {
			}
	
	}
	//intialisation.
	void Awake ()
	{
		
	}
	
	
	// ADD A LISTENER FOR AN EVENT.
	public void AddListener (EVENT_TYPE Event_Type, IListener Listener)
	{
		//check if event type exist.
		List<IListener> ListenList = null;
		if (Listeners.TryGetValue (Event_Type, out ListenList)) {
			// Duplicates are not checked, so a listener added twice is called twice for each post.
			ListenList.Add (Listener);	
			return;
		}
		//create a list of listener.
		ListenList = new List<IListener> ();
		ListenList.Add (Listener);
		Listeners.Add (Event_Type, ListenList);
	}
	
	// Post a notification the listeners that an event has happened.
	public void PostNotification (EVENT_TYPE Event_Type, Component Sender, object Param = null)
	{
		//if no entry in list return.
		List<IListener> ListenList = null;
		if (!Listeners.TryGetValue (Event_Type, out ListenList)) {
			return;
		}
		
		for (int i = 0; i < ListenList.Count; ++i)
		{
			// For listeners that are Unity objects, Equals(null) is true once destroyed, even
			// though the C# reference is not null.
			if (!ListenList[i].Equals (null)) {
			    ListenList[i].OnEvent (Event_Type, Sender, Param);
			}
		}
	}
	
	
	public void RemoveEvent (EVENT_TYPE Event_Type)
	{
		Listeners.Remove (Event_Type);
	}
	
	public void RemoveRedundancies ()
	{
		
		
		Dictionary<EVENT_TYPE, List<IListener>> tmpListener = new Dictionary<EVENT_TYPE, List<IListener>> ();
		
		
		foreach (KeyValuePair<EVENT_TYPE, List<IListener>> item in Listeners) {
			// Walks backwards so RemoveAt does not shift items that are still to be visited.
			for (int i = item.Value.Count - 1; i >= 0; --i) {
				if (item.Value [i].Equals (null)) {
					item.Value.RemoveAt (i);
				}
			}
			
			// Types left with no listeners are dropped. A new dictionary is built because keys
			// cannot be removed from the one being enumerated.
			if (item.Value.Count > 0) {
				tmpListener.Add (item.Key, item.Value);
			}	
		}
		Listeners = tmpListener;
	}
	
	void OnLevelWasLoaded ()
	{
		RemoveRedundancies ();
	}
}
