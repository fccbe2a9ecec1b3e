/*
 * Describes an owner as an asset: portrait, fixed localized name, owner type and gender,
 * defaulting to a male Family owner. GetOwnerBySetup filters on the type and gender. When a random
 * name is wanted, GetRandomOwnerNameLocaId maps type and gender to a localization key group and
 * asks Localizer for a random id from it. Family owners use one group whatever their gender.
 * Police, Fireman and Lifeguard share the adult groups.
 */
namespace PetHotel.GameLogic.Owner {
    using elbeRo;
    using elbeRo.Attributes;
    using elbeRo.Database;
    using UnityEngine;

    public sealed class OwnerSettings : IdAsset {

        [SerializeField]
        [Preview(typeof(Sprite))]
        private Sprite portraitImage;

        [SerializeField]
        [LocalizedString]
        private string ownerName;

        [SerializeField]
        private OwnerType type = OwnerType.Family;
        
        [SerializeField]
        private Agent.Gender gender = Agent.Gender.Male;

        public Sprite Portrait {
            get { return portraitImage; }
        }

        public string OwnerName {
            get { return ownerName; }
        }

        public OwnerType OwnerType {
            get { return type; }
        }

        public Agent.Gender Gender {
            get { return gender; }
        }

        /// <summary>
        /// Example: a female Kid gives a random id from "Owner.Name.Kid.Female". For Kid, Adult,
        /// the uniformed types and Elder, a gender other than exactly Male or Female breaks out of
        /// the switch and returns null, as does any type not listed. A null owner throws on the
        /// field access.
        /// </summary>
        public static string GetRandomOwnerNameLocaId(OwnerSettings owner) {
            switch (owner.type) {
                case OwnerType.Family:
                    return Localizer.GetRandomLocaID("Owner.Name.Family");
                case OwnerType.Kid:
                    switch (owner.gender) {
                        case Agent.Gender.Male:
                            return Localizer.GetRandomLocaID("Owner.Name.Kid.Male");
                        case Agent.Gender.Female:
                            return Localizer.GetRandomLocaID("Owner.Name.Kid.Female");
                    }
                    break;

                case OwnerType.Adult:
                case OwnerType.Police:
                case OwnerType.Fireman:
                case OwnerType.Lifeguard:
                    switch (owner.gender) {
                        case Agent.Gender.Male:
                            return Localizer.GetRandomLocaID("Owner.Name.Adult.Male");
                        case Agent.Gender.Female:
                            return Localizer.GetRandomLocaID("Owner.Name.Adult.Female");
                    }
                    break;
                
                case OwnerType.Elder:
                    switch (owner.gender) {
                        case Agent.Gender.Male:
                            return Localizer.GetRandomLocaID("Owner.Name.Elder.Male");
                        case Agent.Gender.Female:
                            return Localizer.GetRandomLocaID("Owner.Name.Elder.Female");
                    }
                    break;
            }
            return null;
        }
    }
}
