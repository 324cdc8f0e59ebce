namespace GoogleMobileAds.Common
{
    using GoogleMobileAds.Api;

    // This is an internal interface that's implemented and used by this plugin.
    // This is a cross-platform interface that represents an interstitial ad client.
    internal interface IGoogleMobileAdsInterstitialClient
    {
        /// <summary>
        /// Creates an instance of a InterstitialAd.
        /// </summary>
        /// <param name="adUnitId">The ad unit ID of the interstitial ad.</param>
        void CreateInterstitialAd(string adUnitId);

        /// <summary>
        /// Loads an ad into the internal interstitial view object.
        /// </summary>
        /// <param name="request">The request representing the ad load.</param>
        void LoadAd(AdRequest request);

        /// <summary>
        /// Returns true if the ad is loaded.
        /// </summary>
        /// <returns><c>true</c>, if loaded, <c>false</c> otherwise.</returns>
        bool IsLoaded();

        /// <summary>
        /// Shows the ad.
        /// </summary>
        void ShowInterstitial();

        /// <summary>
        /// Destroy the current internal interstitial ad object.
        /// </summary>
        void DestroyInterstitial();

        /// <summary>
        /// Sets the in app purchase handling parameters.
        /// </summary>
        /// <param name="listener">An IInAppPurchaseListener instance.</param>
        /// <param name="androidPublicKey">The Android public key.</param>
        void SetInAppPurchaseParams(IInAppPurchaseListener listener,
                                    string androidPublicKey);
    }

    /// <summary>
    /// In app purchase handling callback.
    /// </summary>
    internal interface IInAppPurchaseListener
    {
        /// <summary>
        /// Hands the finished purchase result on. Calling FinishPurchase on that result tells
        /// GoogleMobileAds the purchase process is done. Purchase signatures are checked against
        /// the Android public key given to SetInAppPurchaseParams, and FireIsValidPurchase decides
        /// whether a sku may be bought.
        /// </summary>
        void FireOnInAppPurchaseFinished(IInAppPurchaseResult result);

        /// <summary>
        /// Asks whether the purchase is valid.
        /// </summary>
        /// <returns><c>true</c>, if the purchase is valid, <c>false</c> otherwise.</returns>
        /// <param name="sku">stock keeping unit to localize items for sale.</param>
        bool FireIsValidPurchase(string sku);
    }
}
