// The host's part of opening the game's first scene: it creates the objects the scene holds, from the game's own
// classes, and fills their references as the scene would.
using elbeRo.UI.Menu;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Host
{
	public static class FirstScene
	{
		public static void Build()
		{
			// Reachability is pinged on this machine, never on the address the component names.
			var network = Scene.Root("DetectNetworkReachability");
			Scene.Add<DetectNetworkReachability>(network, "pingAddress", "127.0.0.1");

			var input = Scene.Root("EventSystem");
			Scene.Add<UnityEngine.EventSystems.EventSystem>(input);
			Scene.Add<StandaloneInputModule>(input);

			var uiRoot = Scene.Root("UI Root");
			Scene.Add<UIRoot>(uiRoot);
			var fps = Scene.Child(uiRoot, "PerformanceDisplay");
			Scene.Add<UILabel>(fps);
			Scene.Add<PerformanceDisplay>(fps);

			// The menus: the splash screen first, then the main menu.
			var menus = Scene.Root("MenuManager");
			Scene.Add<MenuManager>(menus, "startMenu", "Splash");
			var mainMenu = Scene.Add<Menu>(Scene.Child(menus, "MainMenu"));
			Scene.Add<UISplashScreen>(Scene.Child(menus, "Splash"), "nextMenu", mainMenu);

			Scene.Activate(network, input, uiRoot, menus);
		}
	}
}
