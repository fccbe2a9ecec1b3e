using System.Collections.Generic;
using elbeRo.Database;
using UnityEngine;

namespace PetHotel.Platform.IAP
{
	/// <summary>
	/// A product of the store. What a purchase gives is told by its component sub-assets. Whether it is purchased
	/// is kept in the player's prefs under its id, so it survives a restart.
	/// </summary>
	public sealed class IAPItemSettings : IdAsset
	{
		[SerializeField]
		private string sku;

		[SerializeField]
		private List<AbstractIAPItemComponent> components = new List<AbstractIAPItemComponent>();


		public string Sku { get { return sku; } }

		public bool IsPurchased
		{
			get { return PlayerPrefsManager.GetBool("IAP." + Id + ".IsPurchased"); }
			set { PlayerPrefsManager.SetBool("IAP." + Id + ".IsPurchased", value); }
		}


		public T GetComponent<T>() where T : AbstractIAPItemComponent
		{
			for (int i = 0, n = components.Count; i < n; ++i)
			{
				T component = components[i] as T;
				if (component)
					return component;
			}
			return null;
		}

		/// <summary>
		/// Asks the store for the item; IAPManager gives it when the purchase succeeds.
		/// </summary>
		public void Purchase()
		{
			IAPManager.Instance.PurchaseItem(sku);
		}
	}
}
