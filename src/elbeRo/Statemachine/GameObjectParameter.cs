using UnityEngine;

namespace elbeRo.Statemachine
{
	/// <summary>
	/// A game object constant, or a link to one of the controller's parameters when not constant, which keeps it in
	/// its object slot (as StringParameter).
	/// </summary>
	[System.Serializable]
	public sealed class GameObjectParameter : AbstractParameter
	{
		[SerializeField]
		private GameObject value;

		public GameObject Value
		{
			get
			{
				if (!IsConstant && parameter != null)
					return parameter.ObjectValue as GameObject;
				return value;
			}
			set
			{
				if (!IsConstant && parameter != null)
					parameter.ObjectValue = value;
			}
		}

		public static implicit operator GameObject(GameObjectParameter parameter)
		{
			return parameter.Value;
		}
	}
}//#End of namespace
