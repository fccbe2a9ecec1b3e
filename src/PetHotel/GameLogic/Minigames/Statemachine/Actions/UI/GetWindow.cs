using PetHotel.GameLogic;
using elbeRo.Statemachine;
using elbeRo.UI.Menu;
using UnityEngine;
using System;
namespace PetHotel.GameLogic.Minigames.Statemachine.Actions.UI
{
	/// <summary>
	/// Get Window.
	/// </summary>
	[AddComponentMenu("PetHotel/UI/Get Window")]
	public class GetWindow : AbstractAction
	{
		#region Serialized fields

		/// <summary>
		/// The name of the window.
		/// </summary>
		[SerializeField]
		[HideInInspector]
		protected string windowName;
		/// <summary>
		/// The result.
		/// </summary>
		[SerializeField]
		[Parameter( AllowedType = ParameterAttribute.Type.ParameterReference )]
		GameObjectParameter
			result;

		#endregion

		#region Statemachine

		/// <summary>
		/// Handle the behaviour on entering the state.
		/// </summary>
		public override void OnStateEnter()
		{
			// Runs once per state entry. If no window's object name matches windowName, result
			// keeps whatever value it had before.
			base.OnStateEnter();

			var
				windows = MonoBehaviourSingleton<MenuManager>.Instance.GetComponentsInChildren<IWindow>();
			for ( int
				i = 0; i < windows.Length; i++ )
			{
				// Matches on the GameObject name, so the first child window with that name wins
				// and the loop stops there.
				if ( windows[ i ].Object.name == windowName )
				{
					result.Value = windows[ i ].Object as GameObject;
					break;
				}
			}
		}

		#endregion
	}
}
