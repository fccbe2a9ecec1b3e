/*
 * State-entry action that marks the configured enclosure unlocked in the local player's saved
 * buildings. When an effect prefab and a live controller both exist, it also spawns the effect
 * from the pool under the enclosure's transform.
 */
namespace PetHotel.GameLogic.World.Buildings.Statemachine.Actions.Enclosure
{
    using PetHotel.GameLogic.Player;
    using UnityEngine;
    using UnityEngine.Serialization;

    [AddComponentMenu("PetHotel/Enclosure/Unlock")]
    public sealed class UnlockEnclosure : AbstractEnclosureAction
    {
        [SerializeField]
        GameObject effect;

        public override void OnStateEnter()
        {
            base.OnStateEnter();

            // An unassigned or destroyed enclosure skips the whole action after base entry.
            if (enclosure)
            {
                // Only the first record whose settings match is unlocked.
                EnclosureRecord enclosureRecord = LocalPlayer.Instance.Record.Buildings.FindFirstEnclosure(b => b.Settings == enclosure);
                if (enclosureRecord)
                {
                    enclosureRecord.IsUnlocked = true;
                    // The unlock is already stored at this point; only the visual effect needs a
                    // controller.
                    if (effect && enclosureRecord.Controller)
                    {
                        GameObjectPool.Instantiate(effect, enclosureRecord.Controller.Enclosure.transform);
                    }
                }
            }
        }
    }
}
