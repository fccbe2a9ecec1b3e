using elbeRo.Database;

namespace PetHotel.GameLogic.Animals
{
    /// <summary>
    /// Holds the settings of all animals
    /// </summary>
    public sealed class AnimalDatabase : AbstractDatabase<AnimalSettings>
    {
    }
}
