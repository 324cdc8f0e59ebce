/*
 * Checks the ad and analytics flow by posting ad events through EventManager and reading the lines
 * the ad and analytics code prints into Output. Each test begins from GameTest's reset state.
 * Network reachability, the GameInfo configuration or a GAv3 object is set before the call that
 * reads it, usually Program.Start. The counted asserts pin how many requests or shows happened,
 * not just that one did.
 */
using System;
using UnityEngine;
using Xunit;

public class AdsAndAnalyticsTests : GameTest
{
    /// <summary>
    /// Posts with a null sender and -1 as the parameter, the same shape for every ad event these
    /// tests send.
    /// </summary>
    static void Post(EVENT_TYPE ad)
    {
        EventManager.Instance.PostNotification(ad, null, -1);
    }

    [Fact]
    public void BannerIsCreatedOnceAndInterstitialIsShownOnlyWhenLoadedWithAdEventsInAnalytics()
    {
        Program.Start();
        // The start screen has already requested a banner, so this second request must not load
        // another; the count of one below proves it.
        Post(EVENT_TYPE.ADMOD_REQUESTBANNER);
        Post(EVENT_TYPE.ADMOD_HIDEBANNER);
        // Two shows with one preloaded interstitial: only the first finds it loaded, so "shown"
        // appears once.
        Post(EVENT_TYPE.ADMOD_SHOWINTERSTITIAL);
        Post(EVENT_TYPE.ADMOD_SHOWINTERSTITIAL);

        // The newline right after "test devices: " matches a request whose device list is empty,
        // as the default configuration here gives.
        Assert.Equal(1, Count(Output, "banner YOUR_BANNER_AD_UNIT_ID loaded, test devices: " + Environment.NewLine));
        Assert.Equal(1, Count(Output, "banner hidden"));
        Assert.Equal(1, Count(Output, "interstitial YOUR_DEFAULT_INTERSTITIAL_AD_UNIT_ID shown"));
        Assert.Contains("analytics event game / Banner / Loaded / 0", Output);
        Assert.Contains("analytics event game / Interstitial / Loaded / 0", Output);
        Assert.Contains("analytics event game / Interstitial / Show / 0", Output);
        Assert.Contains("analytics event game / Interstitial / Opened / 0", Output);
    }

    [Fact]
    public void OffALocalNetworkNoAdIsRequestedOrShownUntilTheNetworkIsBack()
    {
        // Set before the start, so even the start screen's own banner and interstitial requests
        // are skipped.
        Application.internetReachability = NetworkReachability.NotReachable;
        Program.Start();
        Post(EVENT_TYPE.ADMOD_SHOWBANNER);
        Post(EVENT_TYPE.ADMOD_SHOWINTERSTITIAL);
        Assert.DoesNotContain("banner", Output);
        Assert.DoesNotContain("interstitial", Output);

        // Only the request posted after the network returns is checked.
        Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        Post(EVENT_TYPE.ADMOD_REQUESTBANNER);
        Assert.Contains("banner YOUR_BANNER_AD_UNIT_ID loaded", Output);
    }

    [Fact]
    public void OutsideTheRetailConfigurationAdRequestsCarryTheTestDevice()
    {
        // GameInfo.Instance exists before Program.Start, so the start's ad requests read this
        // configuration.
        GameInfo.Instance.GAMEINFOCONFIGURATION = GameInfo.GameInfoConfiguration.GameInfo_Release;
        Program.Start();

        Assert.Contains("banner YOUR_BANNER_AD_UNIT_ID loaded, test devices: YOUR_TEST_DEVICE_ID", Output);
        Assert.Contains("interstitial YOUR_DEFAULT_INTERSTITIAL_AD_UNIT_ID loaded, test devices: YOUR_TEST_DEVICE_ID", Output);
    }

    [Fact]
    public void TargetedInterstitialIsRequestedOnlyWhileThereIsNone()
    {
        // Init plus one frame without Program.Start; the targeted request carries SIMULATOR and
        // the test device, and the second request is dropped because one is already loaded.
        AdModManager.Instance.Init();
        Engine.Frame();
        Post(EVENT_TYPE.ADMOD_REQUESTINTERSTITIAL);
        Post(EVENT_TYPE.ADMOD_REQUESTINTERSTITIAL);

        Assert.Equal(1, Count(Output, "interstitial YOUR_INTERSTITIAL_AD_UNIT_ID loaded, test devices: SIMULATOR, YOUR_TEST_DEVICE_ID"));
    }

    [Fact]
    public void AnalyticsEventsReachGAv3OnlyOnALocalNetwork()
    {
        Program.Start();
        Program.Click("Play");
        Program.Click("Back");
        // Leaving the network before the second Play means only the first StartButton event is
        // counted.
        Application.internetReachability = NetworkReachability.NotReachable;
        Program.Click("Play");

        Assert.Equal(1, Count(Output, "analytics event game / GameManager / StartButton / 0"));
    }

    [Fact]
    public void WithoutGAv3AnalyticsAreDropped()
    {
        // Loading Map_0 directly skips the start, so no GAv3 object exists; Quit still opens the
        // level map but prints no analytics.
        Load("Map_0");
        Program.Click("Quit");

        Assert.Equal("LevelMap", Application.loadedLevelName);
        Assert.DoesNotContain("analytics", Output);
    }

    [Fact]
    public void ScreensExceptionsTimingsAndSocialHitsFindGAv3BeforeAnyEvent()
    {
        // GAv3 exists before anything is logged, and each kind of hit is logged with no event sent
        // first.
        new GameObject("GAv3").AddComponent<GoogleAnalyticsV3>();
        GoogleAnalyticsManager analytics = GoogleAnalyticsManager.Instance;
        analytics.logScreen("LevelMap");
        analytics.logException("no card", false);
        analytics.logTiming("game", 4, "hint", "Map_0");
        analytics.logSocial("facebook", "share", "Map_0");

        Assert.Contains("analytics screen LevelMap", Output);
        Assert.Contains("analytics exception no card", Output);
        Assert.Contains("analytics timing game / 4 / hint / Map_0", Output);
        Assert.Contains("analytics social facebook / share / Map_0", Output);
    }
}
