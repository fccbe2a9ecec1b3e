namespace elbeRo.IAP
{
    /// <summary>
    /// A store's in-app billing manager (GoogleInAppBillingManager); its callers call the manager itself.
    /// </summary>
    public interface IInAppPurchaseManager
    {
    }
}
