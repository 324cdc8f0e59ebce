namespace GoogleMobileAds.Api
{
    using System;

    /// <summary>
    /// Event args passed to the OnAdFailedToLoad event.
    /// </summary>
    public class AdFailedToLoadEventArgs : EventArgs
    {
        /// <summary>
        /// Gets the message associated with why an ad failed to load.
        /// </summary>
        public string Message
        {
            // Auto-property; stays null unless the code raising the event sets it.
            get;
            set;
        }
    }
}
