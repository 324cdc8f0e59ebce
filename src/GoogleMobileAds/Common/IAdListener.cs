namespace GoogleMobileAds.Common
{
    using GoogleMobileAds.Api;

    // This is an internal interface that's implemented and used by this plugin.
    // This is a cross-platform interface for listening to ad events.
    internal interface IAdListener
    {
        void FireAdLoaded();

        /// <summary>
        /// The failure reason arrives only as text; no error code is passed.
        /// </summary>
        void FireAdFailedToLoad(string message);

        void FireAdOpened();

        void FireAdClosing();

        void FireAdClosed();

        void FireAdLeftApplication();
    }
}
