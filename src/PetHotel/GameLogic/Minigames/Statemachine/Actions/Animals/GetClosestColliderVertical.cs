/*
 * Finds the collider on the animal's own layer that lies straight below the pointer, measured in
 * the animal's frame. It runs on state entry and, if everyFrame is set, on each update.
 */
using elbeRo.Statemachine;

using UnityEngine;

namespace PetHotel.GameLogic.Minigames.Statemachine.Actions.Animals {
using GameLogic.Animals;

  [UnityEngine.AddComponentMenu("PetHotel/Animals/Get Closest Collider (Vertical)")]
  public sealed class GetClosestColliderVertical : AbstractAnimalAction {
    [SerializeField]
    private ObjectParameter result;

    [SerializeField]
    private bool everyFrame = true;

    public override void OnStateEnter() {
      base.OnStateEnter();

      this.GetClosestCollider();
    }

    public override void OnStateUpdated() {
      base.OnStateUpdated();

      if (this.everyFrame) {
        this.GetClosestCollider();
      }
    }

    /// <summary>
    /// Does nothing when the parameter holds no animal or no live controller.
    /// </summary>
    private void GetClosestCollider() {
      var controller = this.AnimalController;
      if (controller == null) {
        return;
      }
      var agent = controller.Agent as AbstractAnimalAgent;
      var camera = UnityEngine.Camera.main;
      var distance = Vector3.Distance(camera.transform.position, agent.cachedTransform.position);
      var inputPosition = InputHelper.GetInputScreenPosition();
      var worldPoint = camera.ScreenToWorldPoint(new Vector3(inputPosition.x, inputPosition.y, distance));
      // The input point is taken at the agent's depth from the camera, then moved into agent-local
      // space so its local x can be zeroed. For example, a local (0.3, 1.2, -0.4) becomes (0, 1.2,
      // -0.4), snapping it onto the plane through the agent's centre.
      var point = agent.cachedTransform.InverseTransformPoint(worldPoint);
      point.x = 0;
      worldPoint = agent.cachedTransform.TransformPoint(point);
      var ray = new Ray(worldPoint, Vector3.down);
      this.result.Value = SphereCastTarget(ray, 0.1f, agent.cachedGameObject.layer);
    }

    private Collider SphereCastTarget(Ray ray, float radius, int layer) {
      RaycastHit hit;
      // The layer mask includes only the agent's layer, so hits on other objects are ignored. The
      // sphere has radius 0.1 and the range is unlimited.
      if (Physics.SphereCast(ray, radius, out hit, float.PositiveInfinity, LayerMaskUtils.OnlyIncluding(layer))) {
        return hit.collider;
      }
      return null;
    }
  }
}
