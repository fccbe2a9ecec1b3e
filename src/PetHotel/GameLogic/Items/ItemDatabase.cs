/*
 * Database of ItemSettings assets that adds nothing to its base class.
 */
using elbeRo.Database;

namespace PetHotel.GameLogic.Items
{
    public sealed class ItemDatabase : AbstractDatabase<ItemSettings>
    {
        // Empty
    }
}
