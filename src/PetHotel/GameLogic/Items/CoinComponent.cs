/*
 * Marker component that tags an item as a coin, with no data.
 */
using UnityEngine;

namespace PetHotel.GameLogic.Items
{
    [AddComponentMenu("Coin")]
    [DisallowMultipleComponent(typeof(CoinComponent))]
    public sealed class CoinComponent : AbstractItemComponent
    {
        // Empty
    }
}
