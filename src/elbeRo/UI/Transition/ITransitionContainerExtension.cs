/*
 * Lets any ITransitionContainer be driven as a group by forwarding TweenIn, TweenOut and GoTo to
 * the list extensions on its Transitions. onComplete then fires once, after all qualifying
 * transitions finish.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

namespace elbeRo.UI.Transition 
{
    public static class ITransitionContainerExtension
    {
        #region Extension Methods: ICollection<UITween> --

        public static void TweenIn(this ITransitionContainer container, System.Action onComplete = null)
        {
            container.Transitions.TweenIn(onComplete);
        }

        public static void TweenOut(this ITransitionContainer container, System.Action onComplete = null)
        {
            container.Transitions.TweenOut(onComplete);
        }

        public static void GoTo(this ITransitionContainer container, float normalizedTime)
        {
            container.Transitions.GoTo(normalizedTime);
        }
        #endregion
    }

}
