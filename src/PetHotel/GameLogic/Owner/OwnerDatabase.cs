/*
 * Database type for OwnerSettings assets, adding nothing to its base.
 */
namespace PetHotel.GameLogic.Owner {
    using elbeRo.Database;

    public sealed class OwnerDatabase : AbstractDatabase<OwnerSettings> {
    }
}
