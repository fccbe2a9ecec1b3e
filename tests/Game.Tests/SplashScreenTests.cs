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
		var second = Scene.Add<UISplashScreen>(Scene.Child(menus, "Studio"), "nextMenu", mainMenu, "duration", 1f);
		var first = Scene.Add<UISplashScreen>(Scene.Child(menus, "Logo"), "nextMenu", mainMenu, "nextSplash", second, "skippable", true);
		Scene.Activate(menus);
		FrameLoop.Step();
		Assert.Same(first, MenuManager.Instance.CurrentMenu);

		first.SendMessage("OnClick");
		FrameLoop.Step();
		Assert.Same(second, MenuManager.Instance.CurrentMenu);
		Assert.False(first);

		// Not skippable: a click changes nothing, the duration ends it.
		second.SendMessage("OnClick");
		FrameLoop.Run(0.5f);
		Assert.Same(second, MenuManager.Instance.CurrentMenu);
		FrameLoop.Run(0.6f);
		Assert.Same(mainMenu, MenuManager.Instance.CurrentMenu);
	}
}
