using GoogleMobileAds.Common;

namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Interface that defines a type of purchase.
    /// </summary>
    public interface IInAppPurchaseResult
    {
        /// <summary>
        /// Must be called once the purchase has been completed and the app is ready to
        /// consume the purchase.
        /// </summary>
        void FinishPurchase();

        /// <summary>
        /// Gets the product Identifier.
        /// </summary>
        string ProductId { get; }
    }

    /// <summary>
    /// Interface that defines an ad clicked to start a purchase flow handler.
    /// </summary>
    public interface IInAppPurchaseHandler
    {
        /// <summary>
        /// Handles what should happen after an ad is clicked to start a purchase.
        /// </summary>
        /// <param name="result">The product ID of the stock keeping unit being purchased.
        ///     </param>
        void OnInAppPurchaseFinished(IInAppPurchaseResult result);

        /// <summary>
        /// Lets the handler approve or reject a purchase by its SKU.
        /// </summary>
        bool IsValidPurchase(string sku);

        /// <summary>
        /// The Android public key that the interstitial client receives in SetInAppPurchaseParams.
        /// </summary>
        string AndroidPublicKey { get; }
    }
}
