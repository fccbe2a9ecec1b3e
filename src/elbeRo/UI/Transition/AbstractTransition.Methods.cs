/*
 * Declares the abstract hook in which each transition builds its GoTween.
 */
using UnityEngine;

namespace elbeRo.UI.Transition 
{
	public abstract partial class AbstractTransition : CachedMonoBehaviour, IReset
	{
		#region Methods: Protected
		
		protected abstract GoTween CreateTween();

		#endregion
	}
}
