/*
 * Pooled event naming the menu switched to and the previous one; both reset to null when pooled.
 */
using UnityEngine;


using elbeRo.UI.Menu;

public class MenuSwitchEvent : GameEvent
{
	public Menu PreviousMenu
	{
		get;
		set;
	}
	
	public Menu Menu
	{
		get;
		set;
	}

	public override void OnReturnedToPool()
	{
		base.OnReturnedToPool();
		this.Menu = null;
		this.PreviousMenu = null;
	}
}
