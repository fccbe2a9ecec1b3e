/*
 * Quest event that relies entirely on AbstractQuestEvent for its data.
 */
namespace PetHotel.Events.Quests
{
    public sealed class QuestSucceeded : AbstractQuestEvent
    {
    }
}
