/*
 * Holds a store product's title, description, display price, price value and currency code, all
 * kept as strings.
 */
using UnityEngine;

namespace elbeRo.IAP
{
	public struct IAPData {
		public string title;
		public string description;
		public string price;
		public string priceValue;
		public string currencyCode;

		public IAPData(string title, string description, string price, string priceValue, string currencyCode) {
			this.title = title;
			this.description = description;
			this.price = price;
			this.priceValue = priceValue;
			this.currencyCode = currencyCode;
		}
	}
}
