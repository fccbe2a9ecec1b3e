/*
 * Scene-wide singleton that exposes one Spawnpoint, assigned in the inspector, for other code to
 * read.
 */
#region

using elbeRo.Attributes;
using UnityEngine;

#endregion

namespace PetHotel.GameLogic.World.Buildings
{
    [AddComponentMenu("PetHotel/GameLogic/World/Buildings/Bathroom")]
    public class Bathroom : WeakMonoBehaviourSingleton<Bathroom>
    {
        [SerializeField]
        private Spawnpoint spawnpoint;

        public   Spawnpoint Spawnpoint
        {
            get { return spawnpoint; }
        }
    }
}
