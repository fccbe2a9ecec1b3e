/*
 * Flags that select whether a transition runs on tween-in, tween-out or both.
 */
using System;

using UnityEngine;

namespace elbeRo.UI.Transition 
{
	public abstract partial class AbstractTransition : CachedMonoBehaviour, IReset
	{
		#region Types

		[Flags] 
		public enum TransitionType
		{
			In		= 1 << 0,
			Out		= 1 << 1
		}

		#endregion
	}
}
