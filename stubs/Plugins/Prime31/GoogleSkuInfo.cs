// Stands in for Prime31's Google in-app billing plugin (not in the tree): GoogleSkuInfo, a product as the store lists it.
namespace Prime31
{
	public class GoogleSkuInfo
	{
		public string productId { get; private set; }
		public string title { get; private set; }
		public string description { get; private set; }
		public string price { get; private set; }
		public long priceAmountMicros { get; private set; }
		public string priceCurrencyCode { get; private set; }

		/// <summary>A product the store lists by its sku alone, with no price.</summary>
		public GoogleSkuInfo(string productId)
		{
			this.productId = title = productId;
			description = price = priceCurrencyCode = string.Empty;
		}

		public override string ToString() { return "<GoogleSkuInfo> productId: " + productId + ", title: " + title + ", price: " + price; }
	}
}
