/*
 * On state entry, finds the UI rect under the last pointer event and converts the pointer's screen
 * position to a world point on that rect. It writes both the rect's object and the point to
 * parameters.
 */
using elbeRo.Statemachine;

using PetHotel.Input;

using UnityEngine;
using UnityEngine.EventSystems;

namespace PetHotel.GameLogic.Minigames.Statemachine.Actions.Input {
  [UnityEngine.AddComponentMenu("PetHotel/Input/Get Input Position")]
  public sealed class GetInputPosition : AbstractAction {
    [SerializeField, Parameter(AllowedType = ParameterAttribute.Type.ParameterReference)]
    private Vector3Parameter position;

    [SerializeField, Parameter(AllowedType = ParameterAttribute.Type.ParameterReference)]
    private GameObjectParameter surface;

    [SerializeField]
    private bool onSurface = true;

    
    public override void OnStateEnter() {
      base.OnStateEnter();

      RectTransform surfaceRect = null;

      var pointerId = UnityEngine.Application.isMobilePlatform ? 0 : -1;
      var pointerEvent = CustomInputModule.Current.GetLastPointerEventDataPublic(pointerId);
      // Applies only when onSurface is set and the hovered object has a RectTransform. Otherwise
      // surfaceRect stays null and neither output is changed.
      if (this.onSurface && pointerEvent != null && pointerEvent.pointerEnter != null && (pointerEvent.pointerEnter.transform as RectTransform) != null) {
        surfaceRect = pointerEvent.pointerEnter.transform as RectTransform;
        this.surface.Value = surfaceRect.gameObject;
      }

      if (pointerEvent != null && surfaceRect) {
        Vector3 worldPosition;
        // Projects through the press camera onto the rect's plane. If the ray misses that plane,
        // the previous position is kept.
        if (RectTransformUtility.ScreenPointToWorldPointInRectangle(surfaceRect, pointerEvent.position, pointerEvent.pressEventCamera, out worldPosition)) {
          this.position.Value = worldPosition;
        }
      }
    }
  }
}
