/*
 * Turns every collider under a menu off (Block) or back on (Deblock), inactive children included,
 * except those in the optional ignore list. The two methods mirror each other.
 */
using System.Collections.Generic;

using UnityEngine;

using elbeRo.UI.Menu;

public static class UIMenuExtension
{
	public static void Block(this Menu menu, List<Collider> ignoredColliders = null)
	{
		Collider[] colliders = menu.GetComponentsInChildren<Collider>(true);

		int i = colliders.Length;
		while(--i > -1)
		{
			Collider cldr = colliders[i];
			// A null list affects all colliders. Contains is a linear search, so cost grows with
			// the list size.
			if(ignoredColliders == null || ignoredColliders.Contains(cldr) == false)
			{
				cldr.enabled = false;
			}
		}
	}

	public static void Deblock(this Menu menu, List<Collider> ignoredColliders = null)
	{
		Collider[] colliders = menu.GetComponentsInChildren<Collider>(true);

		int i = colliders.Length;
		while(--i > -1)
		{
			Collider cldr = colliders[i];
			if(ignoredColliders == null || ignoredColliders.Contains(cldr) == false)
			{
				cldr.enabled = true;
			}
		}
	}
}
