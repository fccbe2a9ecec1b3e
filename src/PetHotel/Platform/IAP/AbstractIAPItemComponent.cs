using UnityEngine;

namespace PetHotel.Platform.IAP
{
	/// <summary>
	/// What a purchase of its IAPItemSettings gives, stored as a sub-asset of the item.
	/// </summary>
	public abstract class AbstractIAPItemComponent : ScriptableObject
	{
		// Empty
	}
}
