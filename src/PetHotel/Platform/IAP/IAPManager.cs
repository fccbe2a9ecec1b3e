using System.Linq;
using elbeRo.Database;
using elbeRo.IAP;
using PetHotel.GameLogic.Player;

namespace PetHotel.Platform.IAP
{
	/// <summary>
	/// The game's store: sells the items of the IAPItemDatabase. A purchased item is marked purchased and gives what
	/// its components say: a building, or the buildings of animal types, unlocked for the player.
	/// </summary>
	public sealed class IAPManager : AbstractIAPManager<IAPManager>
	{
		protected override string[] GetArrayOfItemSkus()
		{
			AbstractDatabase<IAPItemSettings> items;
			if (!Data.TryGetDatabase(out items))
				return new string[0];
			return items.Select(i => i.Sku).ToArray();
		}

		protected override void OnPurchased(string sku, bool restored = false)
		{
			IAPItemSettings item = IAPItemDatabase.GetIAPItemBySku(sku);
			// A restored item that this device already holds is not given twice.
			if (!item || (restored && item.IsPurchased))
				return;

			item.IsPurchased = true;

			BuildingComponent building = item.GetComponent<BuildingComponent>();
			if (building)
				LocalPlayer.Instance.UnlockBuildings(building.BuildingSettings.AnimalType);

			AnimalComponent animal = item.GetComponent<AnimalComponent>();
			if (animal)
				LocalPlayer.Instance.UnlockBuildings(animal.Type);
		}
	}
}
