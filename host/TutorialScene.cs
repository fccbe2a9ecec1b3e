// The tutorial's part of the first scene: the TutorialBehaviour with the game's tutorial, its scene parameters
// pointing at the objects of the screens its steps name.
using System.Linq;
using PetHotel.GameLogic.Tutorial;
using UnityEngine;

namespace Host
{
	public static class TutorialScene
	{
		/// <summary>The tutorial's parameters that hold scene objects: name and path under the MenuManager.</summary>
		static readonly string[,] Objects =
		{
			{ "MissionAcceptButton", "MissionStartDialog/AcceptButton" }, { "FoodDragDrop", "MinigameEnclosure/FoodDragDrop" },
			{ "EnclosureBackButton", "MinigameEnclosure/BackButton" },
		};

		public static void Build(GameObject menus)
		{
			var tutorial = Scene.Root("Tutorial");
			var controller = Resources.Load<TutorialStatemachineController>("Statemachines/Tutorial");
			var parameters = Enumerable.Range(0, Objects.GetLength(0)).Select(i =>
			{
				var parameter = new TutorialParameter();
				Scene.Set(parameter, "parameter", controller.GetParameter(Objects[i, 0]));
				Scene.Set(parameter, "value", menus.transform.Find(Objects[i, 1]).gameObject);
				return parameter;
			}).ToArray();
			Scene.Add<TutorialBehaviour>(tutorial, "controller", controller, "parameterList", parameters);
			Scene.Activate(tutorial);
		}
	}
}
