/*
 * Builds a menu manager whose start menu is a skippable splash that names both a next splash and
 * the main menu. It then checks that a click leaves the first splash for the second one, not for
 * the main menu.
 */
using elbeRo.UI.Menu;
using Host;
using UnityEngine;
using Xunit;

public class SplashScreenTests
{
	[Fact]
	public void SkippableSplashEndsOnAClickAndPrefersTheNextSplash()
	{
		FrameLoop.Reset();
		var menus = Scene.Root("MenuManager");
		Scene.Add<MenuManager>(menus, "startMenu", "Logo");
		var mainMenu = Scene.Add<Menu>(Scene.Child(menus, "MainMenu"));
		var second = Scene.Add<UISplashScreen>(Scene.Child(menus, "Studio"), "nextMenu", mainMenu);
		var first = Scene.Add<UISplashScreen>(Scene.Child(menus, "Logo"), "nextMenu", mainMenu, "nextSplash", second, "skippable", true);
		Scene.Activate(menus);
		FrameLoop.Step();
		Assert.Same(first, MenuManager.Instance.CurrentMenu);

		first.SendMessage("OnClick");
		FrameLoop.Step();
		Assert.Same(second, MenuManager.Instance.CurrentMenu);
		// A destroyed Unity object converts to false, so this checks that the clicked splash was
		// destroyed during the step.
		Assert.False(first);
	}
}
