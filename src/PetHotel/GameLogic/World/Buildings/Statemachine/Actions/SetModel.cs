/*
 * State-entry action that swaps the building's model to the prefab held in a graph parameter. It
 * first spawns an optional pooled effect under the building, then stores the value returned by the
 * controller's SetModel in the result parameter.
 */
namespace PetHotel.GameLogic.World.Buildings.Statemachine.Actions
{
    using elbeRo.Statemachine;
    using UnityEngine;

    [AddComponentMenu("PetHotel/Set Model")]
    public sealed class SetModel : AbstractAction
    {
        [SerializeField]
        GameObjectParameter model;

        [SerializeField]
        [Parameter(Optional = true)]
        GameObjectParameter result;

        [SerializeField]
        GameObject effect;

        public override void OnStateEnter()
        {
            base.OnStateEnter();

            BuildingRuntime runtime = Runtime;
            // Without a live controller nothing is spawned or assigned, so result keeps its
            // previous value.
            if (runtime.Record.Controller)
            {
                // The effect is spawned before the model swap and parented to the building's
                // transform.
                if (effect)
                {
                    GameObjectPool.Instantiate(effect, runtime.Record.Controller.Building.transform);
                }

                result.Value = runtime.Record.Controller.SetModel(model.Value);
            }
        }
    }
}
