/*
 * Holds a shared constant string that marks that no animator parameter is selected.
 */
using UnityEngine;
		
namespace elbeRo.General
{
    public static class AnimatorUtils
    {
        public const string noParameter = "<None>";
    }
}
