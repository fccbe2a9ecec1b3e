/*
 * Reports which of the animal's own colliders the pointer ray hits first. The colliders are
 * collected once on state entry, then re-tested on entry and, if everyFrame is set, on every
 * update.
 */
using elbeRo.Statemachine;

using UnityEngine;

namespace PetHotel.GameLogic.Minigames.Statemachine.Actions.Animals {
  using GameLogic.Animals;

  [UnityEngine.AddComponentMenu("PetHotel/Animals/Get Closest Touched Collider")]
  public sealed class GetClosestTouchedCollider : AbstractAnimalAction {
    [SerializeField]
    private ObjectParameter result;

    [SerializeField]
    private bool everyFrame = true;

    /// <summary>
    /// Starts empty so the search yields null until an agent's colliders are collected. It keeps
    /// the previous state's colliders when no agent is found.
    /// </summary>
    Collider[] cachedCollider = new Collider[0];

    
    public override void OnStateEnter() {
      base.OnStateEnter();

      var animalController = this.AnimalController;
      if(animalController) {
        var agent = animalController.Agent as AbstractAnimalAgent;
        if (agent) {
          this.cachedCollider = agent.GetComponentsInChildren<Collider>();
        } 
      }

      this.GetClosestCollider(this.cachedCollider);
    }

    public override void OnStateUpdated() {
      base.OnStateUpdated();

      if (this.everyFrame) {
        this.GetClosestCollider(this.cachedCollider);  
      }
    }

    private void GetClosestCollider(Collider[] colliders) {
      var ray = UnityEngine.Camera.main.ScreenPointToRay(InputHelper.GetInputScreenPosition());
      this.result.Value = this.RaycastTarget(ray, colliders);
    }

    private Collider RaycastTarget(Ray ray, Collider[] colliders) {
      Collider target = null;
      float targetDistance = float.PositiveInfinity;
      for (int i = 0, m = colliders.Length; i < m; i++) {
        var collider = colliders[i];
        RaycastHit hit;
        collider.Raycast(ray, out hit, float.PositiveInfinity);
        // A miss leaves hit at its default with no collider, so comparing it to the tested
        // collider filters out misses. With hits at 2.5 and 1.8, the one at 1.8 wins.
        if (hit.collider == collider && hit.distance < targetDistance) {
          targetDistance = hit.distance;
          target = collider;
        }
      }
      return target;
    }
  }
}
