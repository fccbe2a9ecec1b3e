/*
 * Finds the local player's first enclosure built from a given enclosure setting and writes the
 * game object tied to a chore into a parameter. That object is a bowl for food or water, the dirt
 * object for cleaning, or the first animal for treats and petting.
 */
using elbeRo.Statemachine;
using PetHotel.GameLogic.Player;
using PetHotel.GameLogic.Shared.Statemachine.Conditions.Animals;
using PetHotel.GameLogic.World.Buildings;
using UnityEngine;

namespace PetHotel.GameLogic.Shared.Statemachine.Actions.Minigames
{
    [AddComponentMenu("PetHotel/Shared/Minigames/Get Chore Target")]
    public sealed class GetChoreTarget : AbstractSharedAction
    {
        [SerializeField, HideInInspector]
        private EnclosureSettings enclosure;
        [SerializeField]
        private Chore chore;
        [SerializeField]
        private GameObjectParameter result;

        public override void OnStateEnter()
        {
            base.OnStateEnter();

            // If no enclosure matches, the result keeps whatever it held before.
            EnclosureRecord enclosureRecord = LocalPlayer.Instance.Record.Buildings.FindFirstEnclosure(e => e.Settings == enclosure);
            if (enclosureRecord)
            {
                switch (chore)
                {
                    case Chore.Food:
                        result.Value = enclosureRecord.Enclosure.FoodBowl.cachedGameObject;
                        break;
                    case Chore.Water:
                        result.Value = enclosureRecord.Enclosure.WaterBowl.cachedGameObject;
                        break;
                    case Chore.Clean:
                        result.Value = enclosureRecord.Enclosure.Dirt;
                        break;
                    case Chore.Treat:
                        // Treat and Pet both take the first animal's agent object, so the
                        // enclosure needs at least one animal for these chores.
                        result.Value = enclosureRecord.Animals[0].Record.Agent.Transform.gameObject;
                        break;
                    case Chore.Pet:
                        result.Value = enclosureRecord.Animals[0].Record.Agent.Transform.gameObject;
                        break;
                    default:
                        // Any other chore value sets the parameter to null.
                        result.Value = null;
                        break;
                }
            }
        }
    }
}
