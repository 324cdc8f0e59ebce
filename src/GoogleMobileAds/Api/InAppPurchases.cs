namespace GoogleMobileAds.Api
{
    using GoogleMobileAds.Common;

    /// <summary>
    /// Represents a handler of in-app purchases.
    /// </summary>
    public interface IInAppPurchaseHandler
    {
        /// <summary>
        /// Called when the purchase is finished.
        /// </summary>
        ///
        /// <param param="result">An IInAppPurchaseResult instance.</param>
        void OnInAppPurchaseFinished(IInAppPurchaseResult result);

        /// <summary>
        /// Called when GoogleMobileAds wants to decide whether we allow the purchase.
        /// </summary>
        ///
        /// <param param="sku">The id of the purchase product.</param>
        bool IsValidPurchase(string sku);

        /// <summary>
        /// Gets the android public key for verifying the signature of in-app purchases.
        /// </summary>
        ///
        /// <return>Android public key to be used for verifying in-app purchase signatures.</return>
        string AndroidPublicKey { get; }
    }

    /// <summary>
    /// Represents the result of an in-app purchase.
    /// </summary>
    public interface IInAppPurchaseResult
    {
        /// <summary>
        /// Called when to tell GoogleMobileAds we've finished the purchase process.
        /// </summary>
        void FinishPurchase();

        /// <summary>
        /// Gets the id of the in-app purchase product.
        /// </summary>
        /// <returns>The id of the in-app purchase product.</returns>
        string ProductId { get; }
    }
}
