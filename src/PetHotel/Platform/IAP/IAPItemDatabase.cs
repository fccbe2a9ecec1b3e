using elbeRo.Database;

namespace PetHotel.Platform.IAP
{
	/// <summary>
	/// Lookup database for all IAPItemSettings assets.
	/// </summary>
	public sealed class IAPItemDatabase : AbstractDatabase<IAPItemSettings>
	{
		/// <summary>
		/// The item sold as sku, or null when the Data object holds none.
		/// </summary>
		public static IAPItemSettings GetIAPItemBySku(string sku)
		{
			AbstractDatabase<IAPItemSettings> database;
			if (!Data.TryGetDatabase(out database))
				return null;
			return database.FindFirst(i => i.Sku == sku);
		}
	}
}
