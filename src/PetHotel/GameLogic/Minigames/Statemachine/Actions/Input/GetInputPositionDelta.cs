/*
 * On state entry, writes the last pointer movement delta to a Vector2 parameter, optionally scaled
 * to fractions of the screen. With no stored pointer event, the result is left unchanged.
 */
using elbeRo.Statemachine;

using PetHotel.Input;

using UnityEngine;
using UnityEngine.EventSystems;

namespace PetHotel.GameLogic.Minigames.Statemachine.Actions.Input {
  [UnityEngine.AddComponentMenu("PetHotel/Input/Get Input Position Delta")]
  public sealed class GetInputPositionDelta : AbstractAction {
    [SerializeField, Parameter(AllowedType = ParameterAttribute.Type.ParameterReference)]
    private Vector2Parameter result;

    [SerializeField]
    private bool normalize = true;

    
    public override void OnStateEnter() {
      base.OnStateEnter();

      var pointerId = UnityEngine.Application.isMobilePlatform ? 0 : -1;
      var pointerEvent = CustomInputModule.Current.GetLastPointerEventDataPublic(pointerId);
      if(pointerEvent != null) {
        var delta = pointerEvent.delta;
        // Normalizing divides by screen size, so a delta of (192, 54) pixels on a 1920x1080 screen
        // becomes (0.1, 0.05).
        this.result.Value = this.normalize ? new Vector2(delta.x / Screen.width, delta.y / Screen.height) : delta;
      }
    }
  }
}
