/*
 * Wraps logging to a GoogleAnalyticsV3 component on a GameObject named GAv3, as a single object
 * kept across scene loads. Each log method first locates that component, caching it once found,
 * and sends the hit only when the device reports reachability via local area network; otherwise
 * the hit is dropped without being queued. Start subscribes to ADMOD_REQUESTBANNER, which OnEvent
 * accepts but does nothing with.
 */
using UnityEngine;

public class GoogleAnalyticsManager : MonoBehaviour , IListener {

	private bool googleAnalyticsValid=false;
	private GoogleAnalyticsV3 googleAnalytics;
	private static GoogleAnalyticsManager instance = null;
	/// <summary>
	/// Creates the manager on first access; Awake then makes it the instance and keeps it alive.
	/// </summary>
	public static GoogleAnalyticsManager Instance
	{
	    get
	    {
	        if(instance == null)
	        {
	            instance= new GameObject("GoogleAnalyticsManager").AddComponent<GoogleAnalyticsManager>();
	        }
	        return instance;
	    }
	}
	
	void Awake() {
    	if (instance && instance.GetInstanceID() != GetInstanceID()) {
    		// We are already instantiated and this is a new instance so destroy this one.
    		DestroyImmediate(gameObject);
    		return;
    	}
    	else {
    		instance = this;
			// This will keep it alive for the whole application lifetime.
			DontDestroyOnLoad(gameObject);
		}
    	
	}
	void Start() {
		EventManager.Instance.AddListener(EVENT_TYPE.ADMOD_REQUESTBANNER, this);
	}



		
		
    public void OnEvent(EVENT_TYPE Event_Type, Component Sender, object Param = null)
    {
		switch (Event_Type)
		{
			case EVENT_TYPE.ADMOD_REQUESTBANNER:
				break;
				
		}
		
    }
 

    public void logEvent(string category, string action, string label, int value)
    {
		// A hit is skipped when GAv3 is absent or the network is not reachable via local area
		// network, so nothing is sent over a carrier data connection.
		if (!FindGoogleAnalytics()) {
			return;
		}
		if (Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork) {
			googleAnalytics.LogEvent(category, action, label, value);
		}
	}

	// Every hit finds the GAv3 component through here; false while it is missing.
	bool FindGoogleAnalytics()
	{
		// Searches by name on each call until the component is found; after that the cached
		// reference is reused and not checked again.
		if (!this.googleAnalyticsValid) {
			GameObject ga = GameObject.Find("GAv3");
			if (ga) {
				this.googleAnalytics = ga.GetComponent<GoogleAnalyticsV3>();
				if (this.googleAnalytics) {
					this.googleAnalyticsValid = true;
				}
			}
		}
		return this.googleAnalyticsValid;
	}

	public void logScreen(string _Screen)
	{
		if (FindGoogleAnalytics() && Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork) {
        		googleAnalytics.LogScreen(_Screen);
        }
	}
	
	public void logException(string exceptionDescription, bool isFatal)
	{
		if (FindGoogleAnalytics() && Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork) {
        		googleAnalytics.LogException(exceptionDescription, isFatal);
        }
	}
	
	public void logTiming(string timingCategory, long timingInterval, string timingName, string timingLabel)
	{
		if (FindGoogleAnalytics() && Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork) {
        		googleAnalytics.LogTiming(timingCategory, timingInterval, timingName, timingLabel);
        }
	}
	
	public void logSocial(string socialNetwork, string socialAction, string socialTarget)
	{
		if (FindGoogleAnalytics() && Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork) {
        		googleAnalytics.LogSocial(socialNetwork, socialAction, socialTarget);
        }
	}
}
