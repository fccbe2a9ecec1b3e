/*
 * Each update, sets the bool parameter to whether the pointer currently hovers the animal's agent
 * object. It sets false when no animal controller exists.
 */
using elbeRo.Statemachine;

using PetHotel.Input;

using UnityEngine.EventSystems;

namespace PetHotel.GameLogic.Minigames.Statemachine.Actions.Animals {
  [UnityEngine.AddComponentMenu("PetHotel/Animals/Get Pointer Over")]
  public sealed class GetPointerOver : AbstractAnimalAction {
    [UnityEngine.SerializeField, Parameter(AllowedType = ParameterAttribute.Type.ParameterReference)]
    private BoolParameter over;

    public override void OnStateUpdated() {
      base.OnStateUpdated();

      var animalController = this.AnimalController;
      if(this.AnimalController) {
        // Pointer id 0 is the first touch on mobile and -1 is the left mouse button elsewhere,
        // matching the ids Unity's pointer input modules use.
        var pointerId = UnityEngine.Application.isMobilePlatform ? 0 : -1;
        var pointerEvent = CustomInputModule.Current.GetLastPointerEventDataPublic(pointerId);
        this.over.Value = pointerEvent != null && pointerEvent.hovered.Contains(animalController.AnimalAgent.cachedGameObject);
      } else {
        this.over.Value = false;
      }
    }
  }
}
