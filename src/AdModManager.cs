using UnityEngine;
using GoogleMobileAds.Api;
using System;


/// <summary>
/// Single persistent listener for the ADMOD_* events. It drives one banner and one interstitial and
/// logs their activity to analytics.
/// </summary>
public class AdModManager : MonoBehaviour, IListener {

	public static AdModManager Instance
	{
		get
		{

			// Builds a new object on first access when none exists; its Awake then registers it as
			// the instance.
			if (instance == null) {   
				
				instance = new GameObject ("AdModManager").AddComponent<AdModManager> ();
				
			}
			
			return instance;
		}
	}
	
	void Awake ()
	{
		// A second copy, such as one placed in a reloaded scene, destroys itself right away, so
		// its Start never runs and never registers a second set of listeners.
		if (instance && instance.GetInstanceID () != GetInstanceID ()) {
			DestroyImmediate (gameObject);
			return;
		}
		instance = this;
		
		DontDestroyOnLoad (gameObject);
	}
	
	private static AdModManager instance = null;

	void Start () {
		EventManager.Instance.AddListener (EVENT_TYPE.ADMOD_REQUESTBANNER, this);
		EventManager.Instance.AddListener(EVENT_TYPE.ADMOD_HIDEBANNER, this);
		EventManager.Instance.AddListener(EVENT_TYPE.ADMOD_SHOWBANNER, this);
		EventManager.Instance.AddListener(EVENT_TYPE.ADMOD_REQUESTINTERSTITIALDEFAULT, this);
		EventManager.Instance.AddListener(EVENT_TYPE.ADMOD_SHOWINTERSTITIAL, this);
		EventManager.Instance.AddListener(EVENT_TYPE.ADMOD_REQUESTINTERSTITIAL, this);
	
	}
	
	public void Init()
	{
		Debug.Log("AdModManager Init call");
		GameInfo.Instance.DebugText ("AdModManager Init");

	}


	/// <summary>
	/// Only the six event types registered in Start reach this method; Param is not used.
	/// </summary>
	public void OnEvent(EVENT_TYPE Event_Type, Component Sender, object Param = null)
	{

		switch (Event_Type) {

		case EVENT_TYPE.ADMOD_REQUESTBANNER:
			RequestBanner();
			break;
			
		case EVENT_TYPE.ADMOD_HIDEBANNER:
			HideBanner();
			break;
			
		case EVENT_TYPE.ADMOD_SHOWBANNER:
			ShowBanner();
			break;
			
		case EVENT_TYPE.ADMOD_REQUESTINTERSTITIALDEFAULT:
			RequestInterstitialDefault();
			break;
			
		case EVENT_TYPE.ADMOD_SHOWINTERSTITIAL:
			ShowInterstitial();
			
			break;
			
		case EVENT_TYPE.ADMOD_REQUESTINTERSTITIAL:
			RequestInterstitial();
			break;
			
		}

	}
	
	InterstitialAd interstitial;
	
	bool m_bRequestDone = false;


	public void ShowBanner()
	{
		// m_bRequestDone is set once a banner exists, so show and hide do nothing before the first
		// request.
		if (m_bRequestDone)
		{

			m_bannerView.Show();

		}
	}

	public void HideBanner()
	{
		if (m_bRequestDone)
		{
			m_bannerView.Hide();
		}
	}
	
	public void RequestBanner()
	{
		// A banner is created at most once per instance, and only on a local area network
		// connection, so mobile data never triggers a request.
		if (!m_bRequestDone && Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork)
		{

		string adUnitId = "YOUR_BANNER_AD_UNIT_ID";
		// Create a 320x50 banner at the top of the screen.
			m_bannerView = new BannerView(adUnitId, AdSize.Banner, AdPosition.TopLeft);
			// Register for ad events.
			m_bannerView.AdLoaded += HandleAdLoaded;
			m_bannerView.AdFailedToLoad += HandleAdFailedToLoad;
			m_bannerView.AdOpened += HandleAdOpened;
			m_bannerView.AdClosing += HandleAdClosing;
			m_bannerView.AdClosed += HandleAdClosed;
			m_bannerView.AdLeftApplication += HandleAdLeftApplication;	

				
			// Builds other than the retail configuration mark the request with the test device.
			if(GameInfo.Instance.GAMEINFOCONFIGURATION == GameInfo.GameInfoConfiguration.GameInfo_Retail)
			{
				AdRequest request = new AdRequest.Builder()
					.Build();
				m_bannerView.LoadAd(request);
					
					
			}else{
				AdRequest request = new AdRequest.Builder()
					.AddTestDevice("YOUR_TEST_DEVICE_ID")
					.Build();
				m_bannerView.LoadAd(request);
				
				
			}

		// Set right after LoadAd, before the load finishes or fails, so later calls never create a
		// second BannerView.
		m_bRequestDone = true;
		
			GameInfo.Instance.DebugText("RequestBanner Done");


		}
		
	}
	
	public void RequestInterstitialDefault()
	{

		// Each call replaces the current interstitial with a new one on the default ad unit.
		if (Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork) {
		
			string adUnitId = "YOUR_DEFAULT_INTERSTITIAL_AD_UNIT_ID";
			interstitial = new InterstitialAd (adUnitId);

			// Register for ad events.
			interstitial.AdLoaded += HandleInterstitialLoaded;
			interstitial.AdFailedToLoad += HandleInterstitialFailedToLoad;
			interstitial.AdOpened += HandleInterstitialOpened;
			interstitial.AdClosing += HandleInterstitialClosing;
			interstitial.AdClosed += HandleInterstitialClosed;
			interstitial.AdLeftApplication += HandleInterstitialLeftApplication;

			// Create empty ad request.
			if(GameInfo.Instance.GAMEINFOCONFIGURATION == GameInfo.GameInfoConfiguration.GameInfo_Retail)
			{
				AdRequest request = new AdRequest.Builder ()
					.Build();
				interstitial.LoadAd (request);

				
			}else{
				AdRequest request = new AdRequest.Builder ()
						.AddTestDevice ("YOUR_TEST_DEVICE_ID")
						.Build ();
				interstitial.LoadAd (request);


			}

			GameInfo.Instance.DebugText("RequestInterstitialDefault Done");
		}
	}

	public void ShowInterstitial()
	{
		
		GameInfo.Instance.DebugText("ShowInterstitial Done 1 ");
		// Returns quietly when no interstitial has been requested yet.
		if(interstitial == null)
		{
			return;
		}
		if (Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork) {
			
			// An ad that is still loading or failed to load is skipped, and no new request is made
			// here.
			if (interstitial.IsLoaded ()) {
				GameInfo.Instance.DebugText("ShowInterstitial Done");

				GoogleAnalyticsManager.Instance.logEvent("game", "Interstitial", "Show",0);
				interstitial.Show ();
			}
			else{

				GameInfo.Instance.DebugText("ShowInterstitial not loaded");
			}


		}
		
	}

	public void RequestInterstitial()	
	{

		// Creates an interstitial only while none exists; later calls leave the current one as it
		// is.
		if ( interstitial == null  && Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork) {
		string adUnitId = "YOUR_INTERSTITIAL_AD_UNIT_ID";
		interstitial = new InterstitialAd(adUnitId);

		// Register for ad events.
		interstitial.AdLoaded += HandleInterstitialLoaded;
		interstitial.AdFailedToLoad += HandleInterstitialFailedToLoad;
		interstitial.AdOpened += HandleInterstitialOpened;
		interstitial.AdClosing += HandleInterstitialClosing;
		interstitial.AdClosed += HandleInterstitialClosed;
		interstitial.AdLeftApplication += HandleInterstitialLeftApplication;


		
		AdRequest request = createAdRequest();
		interstitial.LoadAd(request);
			GameInfo.Instance.DebugText("RequestInterstitial Done");
		}
	}
	


	
	// Returns an ad request with custom ad targeting.
	private AdRequest createAdRequest()
	{

		// Test devices are added here in every build configuration, along with fixed targeting
		// values.
		return new AdRequest.Builder()
			.AddTestDevice(AdRequest.TestDeviceSimulator)
				.AddTestDevice("YOUR_TEST_DEVICE_ID")
				.AddKeyword("game")
			.SetGender(Gender.Male)
			.SetBirthday(new DateTime(1985, 1, 1))
			.TagForChildDirectedTreatment(false)
				.AddExtra("color_bg", "9B30FF")
				.Build();
	}
	
	// Callbacks from the ad client
	// Ad event fired when the ad client has received an ad.
	public void HandleAdLoaded(object sender, EventArgs args)
	{
		GoogleAnalyticsManager.Instance.logEvent("game", "Banner", "Loaded",0);
		GameInfo.Instance.DebugText("HandleAdLoaded event received");

	}
	
	// Ad event fired when the ad client failed to receive an ad.
	public void HandleAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
	{
		GameInfo.Instance.DebugText("HandleFailedToReceiveAd event received with message: "
		          + args.Message);
	}
	
	// Ad event fired when the banner ad is opened.
	public void HandleAdOpened(object sender, EventArgs args)
	{
		GameInfo.Instance.DebugText("HandleAdOpened event received");
		GoogleAnalyticsManager.Instance.logEvent("game", "Banner", "Opened",0);
	}
	
	// Ad event fired when the banner ad is closing.
	void HandleAdClosing(object sender, EventArgs args)
	{
		GameInfo.Instance.DebugText("HandleAdClosing event received");
	}
	
	// Ad event fired when the banner ad is closed.
	public void HandleAdClosed(object sender, EventArgs args)
	{
		GameInfo.Instance.DebugText("HandleAdClosed event received");
	}
	
	// Ad event fired when the ad is leaving the application.
	public void HandleAdLeftApplication(object sender, EventArgs args)
	{
		
	}

	// Ad event fired when the ad client received an ad.
	public void HandleInterstitialLoaded(object sender, EventArgs args)
	{
		GoogleAnalyticsManager.Instance.logEvent("game", "Interstitial", "Loaded",0);
	}
	
	// Ad event fired when the ad client failed to receive an ad.
	public void HandleInterstitialFailedToLoad(object sender, AdFailedToLoadEventArgs args)
	{
	}
	
	// Ad event fired when the interstitial is opened.
	public void HandleInterstitialOpened(object sender, EventArgs args)
	{

		// Posts FACEBOOK_CONNECT_ERROR with -1. The same post is sent again on closing and on
		// closed.
		EventManager.Instance.PostNotification(EVENT_TYPE.FACEBOOK_CONNECT_ERROR, this, -1);

		GoogleAnalyticsManager.Instance.logEvent("game", "Interstitial", "Opened",0);
		GameInfo.Instance.DebugText("HandleInterstitialOpened event received");
	}
	
	// Ad event fired when the interstitial is closing.
	void HandleInterstitialClosing(object sender, EventArgs args)
	{
		EventManager.Instance.PostNotification(EVENT_TYPE.FACEBOOK_CONNECT_ERROR, this, -1);
		GameInfo.Instance.DebugText("HandleInterstitialClosing event received");
	}
	
	// Ad event fired when the interstitial is closed.
	public void HandleInterstitialClosed(object sender, EventArgs args)
	{
		EventManager.Instance.PostNotification(EVENT_TYPE.FACEBOOK_CONNECT_ERROR, this, -1);
				GameInfo.Instance.DebugText("HandleInterstitialClosed event received");
	}
	
	// Ad event fired when the interstitial is leaving the application.
	public void HandleInterstitialLeftApplication(object sender, EventArgs args)
	{
		
	}
	
	/// <summary>
	/// Null until RequestBanner has run on a local area network; the show and hide calls are
	/// guarded by m_bRequestDone.
	/// </summary>
	BannerView m_bannerView;
}
