namespace GoogleMobileAds.Common
{
    using GoogleMobileAds.Api;

    /// <summary>
    /// A cross-platform interface that represents a banner view client.
    /// </summary>
    internal interface IGoogleMobileAdsBannerClient
    {
        /// <summary>
        /// Creates an instance of a BannerView.
        /// </summary>
        /// <param name="adUnitId">The ad unit ID of the banner view.</param>
        /// <param name="adSize">The banner view's ad size.</param>
        /// <param name="position">The banner view's position on the screen.</param>
        void CreateBannerView(string adUnitId, AdSize adSize,
                              AdPosition position);

        /// <summary>
        /// Loads an ad into the internal banner view object.
        /// </summary>
        /// <param name="request">The request representing the ad load.</param>
        void LoadAd(AdRequest request);

        /// <summary>
        /// Shows the ad.
        /// </summary>
        void ShowBannerView();

        /// <summary>
        /// Hide the ad.
        /// </summary>
        void HideBannerView();

        /// <summary>
        /// Destroy the current internal banner view object.
        /// </summary>
        void DestroyBannerView();
    }
}
