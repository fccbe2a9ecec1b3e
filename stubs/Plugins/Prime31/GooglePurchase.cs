// Stands in for Prime31's Google in-app billing plugin (not in the tree): GooglePurchase, a product the player owns.
namespace Prime31
{
	public class GooglePurchase
	{
		public string productId { get; private set; }
		public string orderId { get; private set; }

		public GooglePurchase(string productId, string orderId)
		{
			this.productId = productId;
			this.orderId = orderId;
		}

		public override string ToString() { return "<GooglePurchase> productId: " + productId + ", orderId: " + orderId; }
	}
}
