/*
 * Checks one chore on the enclosure record whose settings match the configured enclosure,
 * comparing its state with the equals parameter; the condition fails when no record matches.
 */
using UnityEngine;
using elbeRo.Statemachine;
using PetHotel.GameLogic.Player;
using PetHotel.GameLogic.World.Buildings;

namespace PetHotel.GameLogic.Shared.Statemachine.Conditions.Animals
{
    [AddComponentMenu("PetHotel/Shared/Animals/Chore Status")]
    public sealed class ChoreStatus : AbstractSharedCondition
    {
        [SerializeField]
        [HideInInspector]
        private EnclosureSettings enclosure;

        [SerializeField]
        private Chore chore;
        
        [SerializeField]
        private BoolParameter equals = true;

        public override bool Validate ()
        {
            // find enclosure
            EnclosureRecord enclosureRecord = LocalPlayer.Instance.Record.Buildings.FindFirstEnclosure (e => e.Settings == enclosure);
            if (enclosureRecord) {
                // A chore value with no case here falls through to false.
                switch (chore) {
                case Chore.Food:
                    return (enclosureRecord.FoodBowlState == BowlState.Filled) == equals;
                    
                case Chore.Water:
                    return (enclosureRecord.WaterBowlState == BowlState.Filled) == equals;
                    
                // Inverted on purpose: with equals true this passes when the enclosure is not
                // dirty, that is, when the cleaning chore is done.
                case Chore.Clean:
                    return enclosureRecord.IsDirty == !equals;
                    
                case Chore.Treat:
                    return enclosureRecord.UsedTreat == equals;
                    
                case Chore.Pet:
                    return enclosureRecord.PetAnimal == equals;
                }
            }

            return false;
        }
    }
}
