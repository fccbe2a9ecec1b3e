namespace elbeRo.IAP
{
    /// <summary>
    /// A store's in-app billing: connect with the product skus, then purchase, consume and query the inventory.
    /// Results arrive through the implementing manager's events.
    /// </summary>
    public interface IInAppPurchaseManager
    {
        void Initialize(string key, string[] skus);
        void Purchase(string sku);
        void Consume(string sku);
        void QueryInventory(string[] skus);
    }
}
