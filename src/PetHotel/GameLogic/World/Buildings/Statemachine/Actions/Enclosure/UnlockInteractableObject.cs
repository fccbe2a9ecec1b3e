/*
 * State-entry action that unlocks one interactable object inside an enclosure. It finds the
 * enclosure's record in the local player's buildings and asks that record for the object's record.
 * It then sets the object's record unlocked. If an effect prefab and a live controller exist, it
 * spawns the effect from the pool under the object's transform.
 */
namespace PetHotel.GameLogic.World.Buildings.Statemachine.Actions.Enclosure
{
    using PetHotel.GameLogic.Player;
    using UnityEngine;

    [AddComponentMenu("PetHotel/Enclosure/Unlock Interactable Object")]
    public sealed class UnlockInteractableObject : AbstractEnclosureAction
    {
        [SerializeField]
        [HideInInspector]
        InteractableObjectSettings interactableObject;

        [SerializeField]
        GameObject effect;

        public override void OnStateEnter()
        {
            base.OnStateEnter();

            // Both settings must be assigned; otherwise nothing beyond the base state entry
            // happens.
            if (enclosure && interactableObject)
            {
                EnclosureRecord enclosureRecord = LocalPlayer.Instance.Record.Buildings.FindFirstEnclosure(b => b.Settings == enclosure);
                if (enclosureRecord)
                {
                    // The result is still null-checked, so a missing record skips the unlock.
                    InteractableObjectRecord objectRecord = enclosureRecord.LoadOrCreateInteractableObject(interactableObject);
                    if (objectRecord)
                    {
                        objectRecord.IsUnlocked = true;

                        // The unlock flag is stored whether or not a controller exists; only the
                        // effect depends on one.
                        if (effect && objectRecord.Controller)
                        {
                            InteractableObject controller = objectRecord.Controller.InteractableObject;
                            GameObjectPool.Instantiate(effect, controller.transform);
                        }
                    }
                }
            }
        }
    }
}
