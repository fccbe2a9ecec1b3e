// The host's part of opening the game's first scene: it creates the objects the scene holds, from the game's own
// classes, and fills their references as the scene would.
using elbeRo.UI.Localization;
using elbeRo.UI.Menu;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Host
{
	public static class FirstScene
	{
		public static void Build()
		{
			// The Localizer with the game's texts, first, so every text of the scene finds it with its asset.
			var localizer = Scene.Root("Localizer");
			Scene.Add<Localizer>(localizer, "localizationAsset", Resources.Load<LocalizationAsset>("Localization"));

			var input = Scene.Root("EventSystem");
			Scene.Add<UnityEngine.EventSystems.EventSystem>(input);
			Scene.Add<PetHotel.Input.CustomInputModule>(input);

			var uiRoot = Scene.Root("UI Root");
			Scene.Add<UIRoot>(uiRoot);
			var fps = Scene.Child(uiRoot, "PerformanceDisplay");
			Scene.Add<UILabel>(fps);
			Scene.Add<PerformanceDisplay>(fps);

			// The menus, under a UI root so a language change reaches them: the splash screen first, then the main
			// menu with its buttons' labels; each plays its music.
			var menus = Scene.Root("MenuManager");
			Scene.Add<UIRoot>(menus);
			Scene.Add<MenuManager>(menus, "startMenu", "Splash");
			var mainMenu = Scene.Add<PetHotel.UI.Menus.MainMenu.UIMainMenu>(Scene.Child(menus, "MainMenu"), "music", Resources.Load<AudioObject>("Audio/Music/MainMenu"));
			foreach (var button in new[] { "Play", "Options", "Achievements" })
			{
				var label = Scene.Child(mainMenu.gameObject, button + "Button");
				Scene.Add<UnityEngine.UI.Text>(label);
				Scene.Add<UGUILocalizeLabel>(label, "key", "MainMenu." + button);
			}
			Scene.Add<UISplashScreen>(Scene.Child(menus, "Splash"), "nextMenu", mainMenu, "music", Resources.Load<AudioObject>("Audio/Music/Splash"));

			var canvas = UIScene.Build(menus);
			// Reachability, on the HUD, whose handler connects the store: its first reading comes as play begins.
			// It is pinged on this machine, never on the address the component names.
			Scene.Add<DetectNetworkReachability>(Scene.Child(menus.transform.Find("HUD").gameObject, "DetectNetworkReachability"), "pingAddress", "127.0.0.1");

			Scene.Activate(localizer, input, uiRoot);
			WorldScene.Build();
			WorldScene.BuildHotel();
			TutorialScene.Build(menus);
			Scene.Activate(menus, canvas);
			ConsoleScene.Build();
		}
	}
}
