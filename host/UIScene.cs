// The screens' part of the first scene: under the MenuManager the game's menus (the main menu, the HUD, the four
// minigame menus) and every dialog, listed in MenuManager.modalDialogs; UICanvas beside them. Each gets the children
// its serialized fields name, as its prefab holds them: a [VerifyNotNull] field left unset gets a child named after
// it (a child of that name already there is kept) with the component the field asks for, art a blank placeholder.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using elbeRo.Database;
using elbeRo.UI.Localization;
using elbeRo.UI.Menu;
using PetHotel.GameLogic.Items;
using PetHotel.GameLogic.World.Buildings;
using PetHotel.UI;
using PetHotel.UI.Dialogs;
using PetHotel.UI.Menus.HUD;
using PetHotel.UI.Menus.MainMenu;
using PetHotel.UI.Menus.MinigameEnclosure;
using PetHotel.UI.Menus.MinigamePet;
using PetHotel.UI.Shared;
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
	public static class UIScene
	{
		const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

		/// <summary>The dialogs, each a child of the MenuManager named after its class without "UI".</summary>
		static readonly Type[] Dialogs =
		{
			typeof(UIShutterMask), typeof(UIOptionsDialog), typeof(UIMessageBoxDialog), typeof(UIMessageBoxYesNoDialog),
			typeof(UIMissionStartDialog), typeof(UIMissionFinishDialog), typeof(UIUnlockBuildingDialog), typeof(UIUpgradeDialog),
			typeof(UILevelUpDialog), typeof(UIShopDialog), typeof(UIIAPShopDialog), typeof(UIQuestsDialog), typeof(UIRewardDialog),
			typeof(UIDailySpinDialog), typeof(UIDayCycleDialog), typeof(UIProgressDialog), typeof(UITutorialDialog),
			typeof(UITutorialFinger), typeof(UITutorialMessage),
		};

		/// <summary>Dialogs a player closes with their close button.</summary>
		static readonly Type[] Closable =
		{
			typeof(UIOptionsDialog), typeof(UIUnlockBuildingDialog), typeof(UIUpgradeDialog), typeof(UILevelUpDialog),
			typeof(UIShopDialog), typeof(UIIAPShopDialog), typeof(UIQuestsDialog), typeof(UIDailySpinDialog), typeof(UIProgressDialog),
		};

		/// <summary>The dialogs' localized headlines.</summary>
		static readonly Dictionary<Type, string> Headlines = new Dictionary<Type, string>
		{
			{ typeof(UIOptionsDialog), "Options.Headline" }, { typeof(UIQuestsDialog), "Quests.Headline" },
			{ typeof(UIUnlockBuildingDialog), "Unlock.Headline" }, { typeof(UIUpgradeDialog), "Upgrade.Headline" },
		};

		/// <summary>The effects the screens make copies of: prefabs of the project, not objects of the scene.</summary>
		static readonly string[] Effects = { "dropItemFX", "dropItemFailFX", "finishEffect", "effect" };

		/// <summary>Builds the screens into the MenuManager and its main menu (made by FirstScene), and the UICanvas root.</summary>
		public static GameObject Build(GameObject menus)
		{
			Scene.Add<Canvas>(menus);
			var mainMenu = menus.GetComponentInChildren<UIMainMenu>(true);
			Fill(mainMenu);
			foreach (var share in new[] { typeof(UIShareFacebookButton), typeof(UIShareTwitterButton) })
				Add(Child(mainMenu.gameObject, share.Name.Substring(2)), share);
			Fill(Scene.Add<UIHUDMenu>(Child(menus, "HUD")));

			// The enclosure menu: the guests' info, the tools (shown while the pen has guests) and the guest's own
			// minigame (shown when it has one) each in their container.
			var enclosure = Scene.Add<UIMinigameEnclosure>(Child(menus, "MinigameEnclosure"));
			var containers = new Dictionary<string, GameObject>();
			foreach (var container in new[] { "infoContainer", "interactionContainer", "customMinigameButton" })
				Scene.Set(enclosure, container, containers[container] = Child(enclosure.gameObject, Capital(container)));
			var infos = containers["infoContainer"];
			Scene.Set(enclosure, "infoAnimalNameText", Scene.Add<Text>(Child(infos, "InfoAnimalNameText")));
			Scene.Set(enclosure, "infoDaysText", Scene.Add<Text>(Child(infos, "InfoDaysText")));
			Scene.Set(enclosure, "satisfactionImage", Scene.Add<Image>(Child(infos, "SatisfactionImage")));
			Scene.Set(enclosure, "satsifacionEffect", Child(infos, "SatisfactionEffect"));
			var targets = new object[] { "food", DragTargetType.Food, "water", DragTargetType.Water, "clean", DragTargetType.Enclosure,
				"treat", DragTargetType.Animal, "customMinigame", DragTargetType.Animal, "pet", DragTargetType.Animal };
			for (int i = 0; i < targets.Length; i += 2)
				Scene.Set(enclosure, targets[i] + "DragDrop", Fill(Scene.Add<UIMinigameEnclosureDragDropItem>(Child(containers[
					i == 8 ? "customMinigameButton" : "interactionContainer"], Capital((string)targets[i]) + "DragDrop"), "dragTarget", targets[i + 1])));
			Scene.Set(enclosure, "customMinigameImage", Scene.Add<Image>(Child(containers["customMinigameButton"], "CustomMinigameImage")));
			Fill(enclosure);
			Fill(Scene.Add<UIMinigameShower>(Child(menus, "MinigameShower")));
			Fill(Scene.Add<UIMinigameCatCare>(Child(menus, "MinigameCatCare")));
			Fill(Scene.Add<UIMinigamePet>(Child(menus, "MinigamePet")));

			var dialogs = new List<GameObject>();
			foreach (var type in Dialogs)
			{
				var dialog = Child(menus, type.Name.Substring(2));
				Scene.Add<CanvasGroup>(dialog);
				var component = Add(dialog, type);
				if (Closable.Contains(type))
				{
					// In the top right corner.
					var close = Button(dialog, "CloseButton");
					close.transform.localPosition = new Vector3(200f, 200f);
					Scene.Set(component, "closeButton", close);
				}
				if (Headlines.ContainsKey(type))
				{
					var headline = Child(dialog, "Headline");
					Scene.Add<Text>(headline);
					Scene.Add<UGUILocalizeLabel>(headline, "key", Headlines[type]);
				}
				Fill(component);
				// Saved inactive: the MenuManager switches each on and off once, so it wakes.
				dialog.SetActive(false);
				dialogs.Add(dialog);
			}
			Scene.Set(menus.GetComponent<MenuManager>(), "modalDialogs", dialogs.ToArray());

			var canvas = Scene.Root("UICanvas");
			canvas.AddComponent<RectTransform>();
			Scene.Add<Canvas>(canvas);
			Fill(Scene.Add<UICanvas>(canvas));
			canvas.transform.Find("SatisfactionMessage").gameObject.SetActive(false);
			// The camera of the UI layer, a pixel a unit, for the code that maps the screens' points through it.
			var ui = Scene.Child(canvas, "UICamera");
			ui.transform.position = new Vector3(Screen.width * 0.5f, Screen.height * 0.5f, -100f);
			var camera = Scene.Add<Camera>(ui);
			camera.orthographic = true;
			camera.orthographicSize = Screen.height * 0.5f;
			camera.cullingMask = 1 << 5;
			camera.clearFlags = CameraClearFlags.Depth;
			camera.depth = 1f;
			return canvas;
		}

		/// <summary>The prefabs and lists the fields name that a plain child does not make.</summary>
		static void FillSpecial(Component component)
		{
			var go = component.gameObject;
			if (component is UIMessageBoxDialog || component is UIIAPShopDialog)
			{
				var prefab = Button(go, component is UIMessageBoxDialog ? "Button" : "Item");
				Scene.Add<Text>(Child(prefab, "Label"));
				Scene.Set(component, component is UIMessageBoxDialog ? "buttonPrefab" : "itemPrefab", prefab);
			}
			else if (component is UIUpgradeDialog)
			{
				var scroll = Child(go, "ScrollView");
				Scene.Add<ScrollRect>(scroll);
				Scene.Set(component, "layoutGroup", Scene.Add<GridLayoutGroup>(Child(scroll, "LayoutGroup")));
				Scene.Set(component, "upgradeItemPrefab", Fill(Scene.Add<UIUpgradeItem>(Child(go, "UpgradeItem"))).gameObject);
			}
			else if (component is UIUpgradeItem)
				Scene.Set(component, "rewardItemPrefab", Fill(Scene.Add<UIUpgradeRewardItem>(Child(go, "RewardItem"))).gameObject);
			else if (component is UISpinningWheel)
			{
				Scene.Add<Rigidbody2D>(go).angularDrag = 1f;
				Scene.Set(component, "itemPrefab", Fill(Scene.Add<UISpinningWheelItem>(Child(go, "Slice"))).gameObject);
			}
			else if (component is UIDailySpinDialog)
			{
				// The prizes: every item of the game's item database, each with its slice's colour.
				var items = Resources.Load<AbstractDatabase>("Data/Items") as IEnumerable<ItemSettings>;
				var prizes = items != null ? items.ToList() : new List<ItemSettings>();
				Scene.Set(component, "items", prizes);
				Scene.Set(component, "colors", prizes.Select((p, i) => (Color32)Color.Lerp(Color.yellow, Color.cyan, (float)i / prizes.Count)).ToArray());
			}
			else if (component is UIQuestsDialog)
				Scene.Set(component, "items", Enumerable.Range(0, 3).Select(i =>
				{
					var item = Child(go, "Item" + i);
					Scene.Add<Animator>(item).runtimeAnimatorController = Resources.Load<RuntimeAnimatorController>("UI/QuestItem");
					return Fill(Scene.Add<UIQuestsDialogItem>(item));
				}).ToArray());
			else if (component is UITutorialFinger)
			{
				var finger = Child(go, "Finger");
				Scene.Add<Animator>(finger);
				Scene.Add<Image>(finger).sprite = Resources.Load<Sprite>("UI/Finger");
			}
			else if (component is UIProgressDialog)
				Scene.Add<Image>(Child(go, "ProgressBar")).type = Image.Type.Filled;
			else if (component is UIMissionFinishDialog)
				Scene.Set(component, "satisfactionIcons", Enumerable.Range(1, 4).Select(i =>
				{
					var icon = Child(go, "SatisfactionIcon" + i);
					Scene.Add<Image>(icon).sprite = Resources.Load<Sprite>("UI/SatisfactionIcon");
					return icon;
				}).ToArray());
			else if (component is UICanvas)
			{
				Scene.Set(component, "collectMessagePrefab", Fill(Scene.Add<UIItemCollectMessage>(Child(go, "CollectMessage"))).gameObject);
				var satisfaction = Child(go, "SatisfactionMessage");
				Scene.Add<CanvasGroup>(satisfaction);
				Scene.Set(component, "satisfactionPrefab", Fill(Scene.Add<UISatisfactionMessage>(satisfaction)).gameObject);
			}
		}

		/// <summary>Fills the component's unset [VerifyNotNull] fields with children and placeholders.</summary>
		static T Fill<T>(T component) where T : Component
		{
			FillSpecial(component);
			for (var type = component.GetType(); type != null && type.Assembly == typeof(UICanvas).Assembly; type = type.BaseType)
				foreach (var field in type.GetFields(Fields))
				{
					if (field.GetValue(component) != null || !field.GetCustomAttributes(true).Any(a => a.GetType().Name.StartsWith("VerifyNotNull")))
						continue;
					object value;
					var fieldType = field.FieldType;
					var name = Capital(field.Name);
					if (fieldType == typeof(GameObject) && Effects.Contains(field.Name))
						value = Resources.Load<GameObject>("Effects/Sparkle");
					else if (fieldType == typeof(GameObject))
						value = name.EndsWith("Button") ? Button(component.gameObject, name) : Child(component.gameObject, name);
					else if (typeof(Component).IsAssignableFrom(fieldType))
					{
						var child = Child(component.gameObject, name);
						var added = Add(child, fieldType == typeof(LayoutGroup) ? typeof(GridLayoutGroup) : fieldType);
						if (added is MonoBehaviour && fieldType.Assembly == typeof(UICanvas).Assembly)
							Fill(added);
						value = added;
					}
					else if (fieldType == typeof(Sprite) || fieldType == typeof(Font))
						value = Resources.Load("UI/" + name, fieldType);
					else
						continue;
					field.SetValue(component, value);
				}
			return component;
		}

		static Component Add(GameObject go, Type type)
		{
			return (Component)typeof(Scene).GetMethod("Add").MakeGenericMethod(type).Invoke(null, new object[] { go, new object[0] });
		}

		/// <summary>A UI object: the child of that name, else a new one with a RectTransform on the UI layer.</summary>
		static GameObject Child(GameObject parent, string name)
		{
			var existing = parent.transform.Find(name);
			if (existing != null)
				return existing.gameObject;
			var go = Scene.Child(parent, name);
			go.AddComponent<RectTransform>();
			go.layer = 5;
			return go;
		}

		/// <summary>A button: its image takes the pointer (a child of that name already there is kept as it is).</summary>
		static GameObject Button(GameObject parent, string name)
		{
			var existing = parent.transform.Find(name);
			if (existing != null)
				return existing.gameObject;
			var go = Child(parent, name);
			Scene.Add<Image>(go);
			return go;
		}

		static string Capital(string name)
		{
			return char.ToUpperInvariant(name[0]) + name.Substring(1);
		}
	}
}
