/*
 * An in-game developer console built on a generic console base, drawn each OnGUI pass with Unity's
 * immediate-mode GUI as a set of toolbar pages: a log viewer with a command line, player data,
 * hotel, animals, achievements, general and inventory tools, and quests. While enabled it collects
 * every log message through LogCallback. Command lines are split into words, and the first word
 * picks a handler from a static table filled by RegisterCommand. Most pages use the live player
 * record when LocalPlayer is initialized and otherwise load the saved record, then write changes
 * back through LocalPlayer. An optional stats window averages recent frame times and shows memory
 * figures.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using elbeRo.Database;
using elbeRo.Serialization;
using elbeRo.Statemachine;
using PetHotel.Database;
using PetHotel.GameLogic.Animals;
using PetHotel.GameLogic.Items;
using PetHotel.GameLogic.Missions;
using PetHotel.GameLogic.Player;
using PetHotel.GameLogic.Quests;
using PetHotel.GameLogic.Quests.Records;
using PetHotel.GameLogic.Tutorial;
using PetHotel.GameLogic.World.Buildings;
using PetHotel.GameLogic.World.Buildings.Statemachine;
using PetHotel.Platform;
using PetHotel.Platform.Ads;
using PetHotel.Platform.Social.Achievements;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Object = UnityEngine.Object;

namespace PetHotel.Debugging
{
	using GameLogic.World;

	[AddComponentMenu("PetHotel/Debugging/Developer Console")]
	public sealed class DeveloperConsole : AbstractDeveloperConsole<DeveloperConsole>
	{
		/// <summary>
		/// Signature for console command handlers; they receive the words after the command name
		/// and return text that ExecuteCommand writes to the log.
		/// </summary>
		public delegate string CommandDelegate(params string[] args);

		#region Attributes

		/// <summary>
		/// One captured log entry, filled by HandleLogCallback and shown by DrawLogs.
		/// </summary>
		private struct Log
		{
			public string message;
			public string stackTrace;
			public LogType type;
		}

		private Vector2 logScrollPosition = Vector2.zero;
		private Vector2 stackTraceScrollPosition = Vector2.zero;
		/// <summary>
		/// Grows with every log message while the console is enabled; only the Clear Log button
		/// empties it.
		/// </summary>
		private List<Log> logs = new List<Log>();
		/// <summary>
		/// Static, so registrations are shared by all instances; maps a command's first word to its
		/// handler, which may be a multicast delegate.
		/// </summary>
		private static Dictionary<string, CommandDelegate> consoleCommandDelegates = new Dictionary<string, CommandDelegate>();
		/// <summary>
		/// Index into Localizer.Instance.Languages for the language grid; it starts at 0 whatever
		/// the current language is.
		/// </summary>
		private int languageIndex;
		/// <summary>
		/// Nullable so that no selection differs from a default Log; set by clicking a log line and
		/// reset by Clear Log.
		/// </summary>
		private Log? selectedLog;
		private string command = string.Empty;
		/// <summary>
		/// Every executed command line, newest last. commandIndex points into it for Up/Down
		/// browsing and is set to Count, one past the newest, after each execution or edit.
		/// </summary>
		private static List<string> commandStack = new List<string>();
		private static int commandIndex = 0;
		private GUIStyle logListStyle;
		private bool showStats = false;
		private readonly StringBuilder stringBuilder = new StringBuilder(400);
		/// <summary>
		/// DrawLogs indexes this by log type, so each LogType that can arrive needs an entry here.
		/// </summary>
		private static readonly Dictionary<LogType, Color> logTypeColors = new Dictionary<LogType, Color> { { LogType.Assert, Color.white }, { LogType.Error, Color.red }, { LogType.Exception, Color.red }, { LogType.Log, Color.white }, { LogType.Warning, Color.yellow } };

		#region GUI Attributes

		#region Inventory

		private Vector2 inventoryScrollPosition;
		private Vector2 itemListScrollPosition;
		/// <summary>
		/// Built lazily on the first draw of the Inventory page, sorted by displayed name;
		/// allItemContents holds the matching labels at the same indices, so a grid index maps
		/// straight back to allItems.
		/// </summary>
		private ItemSettings[] allItems;
		private GUIContent[] allItemContents;

		#endregion

		#region Quest

		private Vector2 questScrollPosition;
		private Vector2 questListScrollPosition;
		/// <summary>
		/// Filled once like the item cache, with allQuestContents parallel to allQuests.
		/// </summary>
		private QuestSettings[] allQuests;
		private GUIContent[] allQuestContents;

		#endregion

		#region Hotel

		private Vector2 buildingsScrollPosition;

		#endregion

		#region Animals

		/// <summary>
		/// Filled once from the animal settings database on the first draw of the Animals page.
		/// </summary>
		private List<AnimalSettings> animalSettings;
		private Vector2 animalsScrollPosition;

		#endregion

		#region Achievements

		private Vector2 achievementsScrollPosition;

		#endregion

		#endregion

		#endregion

		#region Init

		/// <summary>
		/// Registering a name again adds the handler to the existing multicast delegate instead of
		/// replacing it; when invoked all handlers run and only the last return value reaches the
		/// log.
		/// </summary>
		public static void RegisterCommand(string command, CommandDelegate commandDelegate)
		{
			if (consoleCommandDelegates.ContainsKey(command))
			{
				consoleCommandDelegates[command] += commandDelegate;
			}
			else
			{
				consoleCommandDelegates[command] = commandDelegate;
			}
		}

		/// <summary>
		/// The raw line enters the history even when no handler matches. Example: "give 5 apple"
		/// looks up "give" and passes ["5", "apple"]; an unknown word only produces the echo log
		/// line.
		/// </summary>
		private static void ExecuteCommand(string command)
		{
			Debug.Log("Command: " + command);

			commandStack.Add(command);
			// Split command into arguments
			var splitCommand = command.Split(' ');
			if (splitCommand.Length > 0)
			{
				if (consoleCommandDelegates.ContainsKey(splitCommand[0]))
				{
					// The arguments are all pieces after the first; two spaces in a row give an
					// empty-string argument, e.g. "a  b" passes ["", "b"].
					var comArgs = Regex.Split(command, " ").Skip(1).ToArray();
					// The returned text goes to the Unity log, so it reaches the log list through
					// HandleLogCallback while the console is enabled.
					Debug.Log(consoleCommandDelegates[splitCommand[0]](comArgs));
				}
			}
		}

		/// <summary>
		/// Each toolbar entry pairs a page label with the method that draws that page; entries are
		/// added in this order.
		/// </summary>
		protected override void OnAwake()
		{
			base.OnAwake();

			// Create a toolbar
			AddToolbarEntry("Log", DrawLogs);
			AddToolbarEntry("Player", DrawPlayerPrefs);

			AddToolbarEntry("Hotel", DrawHotelGUI);
			AddToolbarEntry("Animals", DrawAnimalsGUI);
			AddToolbarEntry("Achievements", DrawAchievementsGUI);

			AddToolbarEntry("General", DrawGeneralGUI);
			AddToolbarEntry("Inventory", DrawInventoryGUI);
			AddToolbarEntry("Quests", DrawQuestsGUI);

			logListStyle = new GUIStyle();
			logListStyle.normal.textColor = Color.white;
			logListStyle.fontSize = fontSize;
			// A hover background texture is set so the log line under the pointer gets a visible
			// background.
			logListStyle.hover.background = logListStyle.onHover.background = new Texture2D(2, 2);
			logListStyle.padding.left = logListStyle.padding.right = logListStyle.padding.top = logListStyle.padding.bottom = 1;
			logListStyle.wordWrap = true;

			RuntimeGameSettings.Initialize();
		}

		#endregion

		#region Callbacks

		/// <summary>
		/// Paired with the unsubscribe in OnDisable, so logs are collected only while the console
		/// is enabled.
		/// </summary>
		protected override void OnEnable()
		{
			LogCallback.OnLogCallback += HandleLogCallback;

			base.OnEnable();
		}

		/// <summary>
		/// Removes the handler so a disabled console stops receiving log messages.
		/// </summary>
		protected override void OnDisable()
		{
			LogCallback.OnLogCallback -= HandleLogCallback;
		}

		protected override void OnGUI()
		{
			base.OnGUI();

			// The stats window is drawn over the base console GUI whichever page is selected.
			if (showStats)
			{
				DrawStats();
			}
		}

		protected override void OnApplicationQuit()
		{
			base.OnApplicationQuit();

			// Leaves time running at normal speed on quit, whatever scale was set before.
			Time.timeScale = 1f;
		}

		#endregion

		#region GUI

		/// <summary>
		/// Log page: a clickable list of captured messages colored by type, a stack-trace pane for
		/// the selected entry with a copy button, then the command line with history keys.
		/// </summary>
		private void DrawLogs()
		{
			GUILayout.BeginHorizontal();

			// Clear button
			if (GUILayout.Button("Clear Log"))
			{
				selectedLog = null;
				logs.Clear();
			}

			GUILayout.FlexibleSpace();

			GUILayout.EndHorizontal();

			// ListView
			logScrollPosition = GUILayout.BeginScrollView(logScrollPosition, "box");
			Color col = GUI.contentColor;
			// Every entry is drawn on each GUI pass, so the cost grows with logs.Count.
			for (int i = 0; i < logs.Count; ++i)
			{
				var log = logs[i];
				// contentColor is switched per line and restored after the loop so later controls
				// keep the previous color.
				GUI.contentColor = logTypeColors[log.type];
				if (GUILayout.Button(log.message, logListStyle))
				{
					selectedLog = log;
				}
			}
			GUI.contentColor = col;
			GUILayout.EndScrollView();

			// Stacttrace View
			GUILayout.BeginHorizontal();

			// The stack-trace pane is fixed at a quarter of the screen height.
			stackTraceScrollPosition = GUILayout.BeginScrollView(stackTraceScrollPosition, "box",
																 GUILayout.Height(Screen.height * 0.25f));

			if (selectedLog.HasValue)
			{
				Color previousColor = GUI.contentColor;
				GUI.contentColor = logTypeColors[selectedLog.Value.type];
				GUILayout.Label(selectedLog.Value.message + "\n\n" + selectedLog.Value.stackTrace,
								GUILayout.ExpandWidth(true));
				GUI.contentColor = previousColor;
			}
			else
			{
				GUILayout.Label(string.Empty, GUILayout.ExpandWidth(false));
			}

			GUILayout.EndScrollView();

			// Copy button
			if (GUILayout.Button("Copy", GUILayout.ExpandWidth(false)))
			{
				if (selectedLog != null && selectedLog.HasValue)
				{
					// Copies the same text the pane shows: message, a blank line, then the stack
					// trace.
					Type type = typeof(GUIUtility);
					// The clipboard is written through the public static systemCopyBuffer
					// property found by reflection.
					PropertyInfo property = type.GetProperty("systemCopyBuffer", BindingFlags.Public | BindingFlags.Static);
					property.SetValue(null, selectedLog.Value.message + "\n\n" + selectedLog.Value.stackTrace, null);
				}
			}

			GUILayout.EndHorizontal();

			// Keys are handled before the text field is drawn, and only while the field named
			// commandInput has focus.
			if (Event.current.type == EventType.KeyDown && GUI.GetNameOfFocusedControl() == "commandInput")
			{
				// Return is matched both as a keyboard event and by keyCode below, so either form
				// executes the line; empty lines are ignored and never enter the history.
				if (Event.current == Event.KeyboardEvent("return"))
				{
					if (!String.IsNullOrEmpty(command))
					{
						ExecuteCommand(command);

						command = String.Empty;
						commandIndex = commandStack.Count;
					}
				}
				else
				{
					switch (Event.current.keyCode)
					{
						case KeyCode.Return:
							if (!String.IsNullOrEmpty(command))
							{
								ExecuteCommand(command);

								command = String.Empty;
								commandIndex = commandStack.Count;
							}
							break;
						// Up moves toward older entries, clamped to the list. With 3 entries and
						// index 3: Up gives 2 (newest), then 1, then stays at 0. With an empty
						// history the text is left unchanged.
						case KeyCode.UpArrow:
							--commandIndex;
							commandIndex = Mathf.Clamp(commandIndex, 0, commandStack.Count - 1);
							command = commandStack.Count > 0 && commandIndex >= 0 ? commandStack[commandIndex] : command;
							break;
						// Down moves toward newer entries but stops at the newest one; it never
						// steps past it to an empty line.
						case KeyCode.DownArrow:
							++commandIndex;
							commandIndex = Mathf.Clamp(commandIndex, 0, commandStack.Count - 1);
							command = commandStack.Count > 0 && commandIndex >= 0 ? commandStack[commandIndex] : command;
							break;
					}
				}
			}

			// Command line
			GUILayout.BeginHorizontal();

			// This name must match the focus checks above and below.
			GUI.SetNextControlName("commandInput");
			var newCommand = GUILayout.TextField(command, GUILayout.ExpandWidth(true));
			// Editing the text resets the history cursor to one past the newest entry, so the next
			// Up starts again from the newest command.
			if (command != newCommand)
			{
				command = newCommand;
				commandIndex = commandStack.Count;
			}

			// When nothing has focus, the command field takes it, so typing goes straight into the
			// console.
			if (GUI.GetNameOfFocusedControl() == string.Empty)
			{
				GUI.FocusControl("commandInput");
			}

			if (GUILayout.Button("OK", GUILayout.ExpandWidth(false)))
			{
				if (!String.IsNullOrEmpty(command))
				{
					ExecuteCommand(command);

					command = String.Empty;
					commandIndex = commandStack.Count;
				}
			}

			GUILayout.EndHorizontal();

			GUI.contentColor = Color.white;

		}

		/// <summary>
		/// Player page: language choice, wiping saved data, a review request, and direct edits to
		/// the player record.
		/// </summary>
		private void DrawPlayerPrefs()
		{
			GUILayout.BeginVertical();

			// Language
			GUILayout.BeginHorizontal();
			// Languages are laid out in three columns.
			int index = GUILayout.SelectionGrid(languageIndex, Localizer.Instance.Languages, 3);
			if (languageIndex != index)
			{
				languageIndex = index;
				Localizer.Instance.CurrentLanguage = Localizer.Instance.Languages[languageIndex];
			}

			GUILayout.EndHorizontal();

			if (GUILayout.Button("Clear PlayerPrefs"))
			{
				// Deletes both local PlayerPrefs data and cloud saves.
				PlayerPrefsManager.DeleteAll();
				CloudSave.DeleteAll();
			}

			if (GUILayout.Button("Request Review"))
			{
				LocalPlayer.ReviewRequest();
			}

			if (GUILayout.Button("Reset Daily Spin"))
			{
				// When the player is not initialized, a record is loaded instead, changed and saved.
				var playerRecord = LocalPlayer.Instance.IsInitialized ? LocalPlayer.Instance.Record : LocalPlayer.LoadRecord();
				// When no record can be obtained, nothing is changed.
				if (playerRecord)
				{
					// NextSpinTime is set to the current local time and the record is saved right
					// away.
					playerRecord.NextSpinTime = DateTime.Now;
					LocalPlayer.SaveRecord(playerRecord);
				}
			}

			if (GUILayout.Button("Clear Inventory"))
			{
				var playerRecord = LocalPlayer.Instance.IsInitialized ? LocalPlayer.Instance.Record : LocalPlayer.LoadRecord();
				if (playerRecord)
				{
					playerRecord.Items.Clear();
					LocalPlayer.SaveRecord(playerRecord);
				}
			}

			if (GUILayout.Button("Skip Tutorial"))
			{
				var playerRecord = LocalPlayer.Instance.IsInitialized ? LocalPlayer.Instance.Record : LocalPlayer.LoadRecord();
				if (playerRecord)
				{
					// Only the first tutorial record is affected. With a live runtime, the running
					// statemachine is moved to "Save at End"; otherwise the record's own state is
					// set from the tutorial's statemachine.
					var tutorialRecord = playerRecord.Tutorials.FirstOrDefault();
					if (tutorialRecord)
					{
						var runtime = tutorialRecord.GetRuntime();
						if (runtime)
						{
							var state = runtime.TutorialStatemachine.FindStateByName("Save at End");
							runtime.SetState(state);
						}
						else
						{
							var state = tutorialRecord.Tutorial.TutorialStatemachine.FindStateByName("Save at End");
							tutorialRecord.SetState(state);
						}
					}
				}

				// After the tutorial step every enclosure of every building is cleaned; this part
				// reads LocalPlayer.Instance.Record directly, so it needs an initialized player.
				var buildings = new List<BuildingRecord>();
				buildings.AddRange(LocalPlayer.Instance.Record.Buildings);
				foreach (var b in buildings)
				{
					b.ForEachEnclosure(delegate (EnclosureRecord e)
					{
						LocalPlayer.Instance.CleanEnclosure(e);
					});
				}
			}

			GUILayout.BeginHorizontal();

			// The label uses a dot as a thousands separator; the amount is ten thousand.
			if (GUILayout.Button("Add 10.000 Credits"))
			{
				LocalPlayer.Instance.AddCredits(10000);
			}

			if (GUILayout.Button("Remove 10.000 Credits"))
			{
				LocalPlayer.Instance.RemoveCredits(10000);
			}

			GUILayout.EndHorizontal();

			GUILayout.EndVertical();
		}

		private void DrawGeneralGUI()
		{
			if (GUILayout.Button("Toggle Stats"))
			{
				// Flips the flag that OnGUI checks before drawing the stats window.
				ShowStats(!showStats);
			}

			if (GUILayout.Button("Validate Supersonic Integration"))
			{
				SupersonicManager.Instance.ValidateIntegration();
			}
		}

		/// <summary>
		/// Inventory page: the player's items on the left with add, remove and remove-all buttons,
		/// and on the right a grid of every database item to add.
		/// </summary>
		private void DrawInventoryGUI()
		{
			var playerRecord = LocalPlayer.Instance.IsInitialized ? LocalPlayer.Instance.Record : LocalPlayer.LoadRecord();
			if (playerRecord)
			{
				var inventory = playerRecord.Items;
				GUILayout.BeginHorizontal();

				GUILayout.BeginVertical("box");
				GUILayout.Label("Inventory");

				inventoryScrollPosition = GUILayout.BeginScrollView(inventoryScrollPosition, false, true, GUILayout.Width(500f));

				// use an array so we can modify the list
				var inventoryItems = inventory.ToArray();
				foreach (var item in inventoryItems)
				{
					GUILayout.BeginHorizontal();

					if (GUILayout.Button("+", GUILayout.Width(24f)))
					{
						LocalPlayer.Instance.AddItem(item);
					}

					// The minus button is disabled at zero count; GUI.enabled is reset right after
					// so later controls stay active.
					GUI.enabled = item.Count > 0;
					if (GUILayout.Button("-", GUILayout.Width(24f)))
					{
						LocalPlayer.Instance.RemoveItem(item);
					}
					GUI.enabled = true;

					// Uses the localized name when the localizer knows the ID, otherwise the raw
					// name.
					GUILayout.Label(String.Format("{0}x {1}", item.Count, Localizer.Instance.ContainsLocaID(item.ItemSettings.Name) ? Localizer.Get(item.ItemSettings.Name, null) : item.ItemSettings.Name));

					if (GUILayout.Button("x", GUILayout.Width(24f)))
					{
						// Removes one at a time until the count reaches zero; this relies on
						// RemoveItem lowering item.Count on each call.
						while (item.Count > 0)
						{
							LocalPlayer.Instance.RemoveItem(item);
						}
					}

					GUILayout.EndHorizontal();
				}
				GUILayout.EndScrollView();
				GUILayout.EndVertical();

				GUILayout.BeginVertical("box");
				GUILayout.Label("All Items");

				itemListScrollPosition = GUILayout.BeginScrollView(itemListScrollPosition, false, true);

				AbstractDatabase<ItemSettings> itemDb;
				if (Data.TryGetDatabase(out itemDb))
				{
					if (allItems == null)
					{
						// Sorted with the language active on first draw; the cache is not rebuilt
						// when the language changes later.
						allItems = itemDb.OrderBy(item => (Localizer.Instance.ContainsLocaID(item.Name) ? Localizer.Get(item.Name, null) : item.Name)).ToArray();
						allItemContents = allItems.Select(item => new GUIContent(Localizer.Instance.ContainsLocaID(item.Name) ? Localizer.Get(item.Name, null) : item.Name)).ToArray();
					}

					// Passing -1 means no cell is shown as selected, so the grid returns the
					// clicked index only on the click and -1 otherwise; each click adds a new
					// ItemRecord.
					int selection = GUILayout.SelectionGrid(-1, allItemContents, 2);
					if (selection >= 0)
					{
						LocalPlayer.Instance.AddItem(new ItemRecord(allItems[selection]));
					}

				}

				GUILayout.EndScrollView();

				GUILayout.EndVertical();

				GUILayout.EndHorizontal();
			}
		}

		/// <summary>
		/// Quests page: the player's quests on the left, all quest settings on the right; a click
		/// accepts a new QuestRecord for the chosen settings.
		/// </summary>
		private void DrawQuestsGUI()
		{
			var playerRecord = LocalPlayer.Instance.IsInitialized ? LocalPlayer.Instance.Record : LocalPlayer.LoadRecord();
			if (playerRecord)
			{
				var quests = playerRecord.Quests;
				GUILayout.BeginHorizontal();

				GUILayout.BeginVertical("box");
				GUILayout.Label("Quests");

				questScrollPosition = GUILayout.BeginScrollView(questScrollPosition, false, true, GUILayout.Width(500f));

				// use an array so we can modify the list
				var questArray = quests.ToArray();
				foreach (var quest in questArray)
				{
					GUILayout.BeginVertical(GUI.skin.window, GUILayout.Width(400f));
					DrawQuestGUI(quest);
					GUILayout.EndVertical();
				}
				GUILayout.EndScrollView();
				GUILayout.EndVertical();

				GUILayout.BeginVertical("box");
				GUILayout.Label("All Quests");

				questListScrollPosition = GUILayout.BeginScrollView(questListScrollPosition, false, true);

				AbstractDatabase<QuestSettings> questDb;
				if (Data.TryGetDatabase(out questDb))
				{
					if (allQuests == null)
					{
						// Sorted by raw name, not by localized name as the items are.
						allQuests = questDb.OrderBy(quest => quest.Name).ToArray();
						allQuestContents = allQuests.Select(quest => new GUIContent(quest.Name)).ToArray();
					}

					int selection = GUILayout.SelectionGrid(-1, allQuestContents, 2);
					if (selection >= 0)
					{
						LocalPlayer.Instance.AcceptQuest(new QuestRecord(allQuests[selection], 0));
					}

				}

				GUILayout.EndScrollView();

				GUILayout.EndVertical();

				GUILayout.EndHorizontal();
			}
		}

		/// <summary>
		/// Draws one quest as a box titled with its settings' name.
		/// </summary>
		private void DrawQuestGUI(QuestRecord questRecord)
		{
			GUILayout.BeginVertical(GUI.skin.box);

			GUI.color = Color.white;
			GUILayout.Label(questRecord.Settings.name);
			GUI.color = Color.white;

			if (GUILayout.Button("Finish"))
			{
			}

			if (GUILayout.Button("Trigger"))
			{
			}

			if (GUILayout.Button("Restart"))
			{
			}

			GUILayout.EndVertical();
		}

		/// <summary>
		/// Hotel page: day and mission controls, a Finish All action, and a row of panels, one per
		/// building.
		/// </summary>
		private void DrawHotelGUI()
		{
			if (LocalPlayer.Instance.IsInitialized)
			{
				if (GUILayout.Button("Cycle Day"))
				{
					LocalPlayer.Instance.TryCycleDay();
				}

				if (GUILayout.Button("Start Random Mission"))
				{
					// Always asks for a dog mission.
					StartRandomMission(AnimalType.Dog);
				}
			}

			if (LocalPlayer.Instance.IsInitialized)
			{
				// Iterates a copy of the player's building list.
				var buildings = new List<BuildingRecord>();
				buildings.AddRange(LocalPlayer.Instance.Record.Buildings);

				if (GUILayout.Button("Finish All"))
				{
					// Three passes per building: fill every food bowl, fill every water bowl, then
					// clean every enclosure.
					foreach (var b in buildings)
					{
						b.ForEachEnclosure(delegate (EnclosureRecord e)
										  {
											  e.FoodBowlState = BowlState.Filled;
										  });

						b.ForEachEnclosure(delegate (EnclosureRecord e)
										  {
											  e.WaterBowlState = BowlState.Filled;
										  });

						b.ForEachEnclosure(delegate (EnclosureRecord e)
										  {
											  LocalPlayer.Instance.CleanEnclosure(e);
										  });
					}
				}

				buildingsScrollPosition = GUILayout.BeginScrollView(buildingsScrollPosition);
				GUILayout.BeginHorizontal();
				foreach (var b in buildings)
				{
					GUILayout.BeginVertical(GUI.skin.window, GUILayout.Width(400f));
					DrawBuildingGUI(b);
					GUILayout.EndVertical();
				}
				GUILayout.EndHorizontal();
				GUILayout.EndScrollView();
			}
		}

		/// <summary>
		/// Panel for one building; the player record is fetched on each draw and saved after each
		/// action.
		/// </summary>
		private void DrawBuildingGUI(BuildingRecord buildingRecord)
		{
			GUILayout.BeginVertical(GUI.skin.box);

			GUI.color = Color.white;
			GUILayout.Label(buildingRecord.Settings.name);
			GUI.color = Color.white;

			var playerRecord = LocalPlayer.Instance.IsInitialized ? LocalPlayer.Instance.Record : LocalPlayer.LoadRecord();

			if (GUILayout.Button("Unlock"))
			{
				// Passes the building's animal type to UnlockBuildings rather than the building
				// itself.
				LocalPlayer.Instance.UnlockBuildings(buildingRecord.Settings.AnimalType);
				LocalPlayer.SaveRecord(playerRecord);
			}

			if (GUILayout.Button("Clean"))
			{
				buildingRecord.ForEachEnclosure(delegate (EnclosureRecord enclosure)
										  {
											  LocalPlayer.Instance.CleanEnclosure(enclosure);
										  });
				LocalPlayer.SaveRecord(playerRecord);
			}

			if (GUILayout.Button("Level Up"))
			{
				// The requested level is the current level plus one.
				var level = buildingRecord.GetCurrentLevel() + 1;
				var upgradeState = buildingRecord.GetUpgradeState(level);
				if (upgradeState)
				{
				}
				LocalPlayer.SaveRecord(playerRecord);
			}

			GUILayout.EndVertical();
		}

		/// <summary>
		/// Starts a mission only in the first enclosure that is empty, unlocked and whose
		/// AnimalType flags all lie within the requested type; if none is found, nothing happens.
		/// </summary>
		private void StartRandomMission(AnimalType animalType)
		{
			if (LocalPlayer.Instance.IsInitialized)
			{
				var enclosure = BuildingManager.FindFirstEnclosure(delegate (EnclosureController e)
														  {
															  // Example: an enclosure typed Dog with a Dog request
															  // gives Dog & Dog == Dog and is taken; an enclosure
															  // combining Dog with another flag gives just Dog,
															  // which differs from its own type, so it is skipped.
															  return e.IsEmpty && e.IsUnlocked && (e.AnimalType & animalType) == e.AnimalType;
														  });
				if (enclosure)
				{
					Singleton<MissionManager>.Instance.StartRandomMission(LocalPlayer.Instance, enclosure.Record, null);
				}
			}
		}

		/// <summary>
		/// Localizer warnings are suppressed while this page is drawn and turned back on at the
		/// end.
		/// </summary>
		private void DrawAnimalsGUI()
		{
			Localizer.Instance.SuppressWarnings = true;

			if (LocalPlayer.Instance.IsInitialized)
			{
				AbstractDatabase<AnimalSettings> animalSettingsDb;
				Data.TryGetDatabase(out animalSettingsDb);
				if (animalSettings == null)
				{
					animalSettings = animalSettingsDb.FindAll(s => true);
				}

				animalsScrollPosition = GUILayout.BeginScrollView(animalsScrollPosition);
				GUILayout.BeginHorizontal();

				var animals = new List<AnimalRecord>();
				animals.AddRange(LocalPlayer.Instance.Record.Animals);
				foreach (var a in animals)
				{
					GUILayout.BeginVertical(GUI.skin.window, GUILayout.Width(400f));
					DrawAnimalGUI(a);
					GUILayout.EndVertical();
				}
				GUILayout.EndHorizontal();
				GUILayout.EndScrollView();
			}

			Localizer.Instance.SuppressWarnings = false;
		}

		/// <summary>
		/// Panel for one animal: satisfaction, removal, mission days, bowls and dirtiness of its
		/// enclosure.
		/// </summary>
		private void DrawAnimalGUI(AnimalRecord animalRecord)
		{
			GUILayout.BeginVertical(GUI.skin.box);

			GUI.color = Color.white;
			GUILayout.Label(animalRecord.GetLocalizedName());
			GUI.color = Color.white;

			GUILayout.BeginHorizontal();
			GUILayout.Label("Satisfaction");
			GUILayout.FlexibleSpace();
			// Satisfaction is shown against a fixed maximum of 4.
			GUILayout.Label(animalRecord.Attributes.satisfaction + "/" + 4);
			if (GUILayout.Button("+", GUILayout.Width(25f)))
			{
				animalRecord.AddRemoveSatisfaction(1);
			}
			if (GUILayout.Button("-", GUILayout.Width(25f)))
			{
				animalRecord.AddRemoveSatisfaction(-1);
			}
			GUILayout.EndHorizontal();

			if (GUILayout.Button("Kill"))
			{
				// The animal is removed from the record first, then its scene object is destroyed
				// when one exists.
				LocalPlayer.Instance.Record.RemoveAnimal(animalRecord);
				if (animalRecord.Controller != null)
				{
					AnimalManager.DestroyAnimal((AnimalController)animalRecord.Controller);
				}
			}

			// The mission buttons and the Current Day buttons are disabled when the animal has no
			// mission; GUI.enabled stays off until it is reset below.
			GUI.enabled = animalRecord.Mission != null;
			if (GUILayout.Button("Finish Mission"))
			{
				// Moves the mission to its last day before trying to finish it.
				animalRecord.Mission.CurrentDay = animalRecord.Mission.Duration;
				LocalPlayer.Instance.TryFinishMission(animalRecord.Mission, null);
			}

			GUILayout.BeginHorizontal();
			GUILayout.Label("Current Day");
			GUILayout.FlexibleSpace();
			GUILayout.Label(animalRecord.Mission != null ? animalRecord.Mission.CurrentDay + "/" + animalRecord.Mission.Duration : "-");
			if (GUILayout.Button("+", GUILayout.Width(25f)))
			{
				animalRecord.Mission.CurrentDay++;
			}
			if (GUILayout.Button("-", GUILayout.Width(25f)))
			{
				animalRecord.Mission.CurrentDay--;
			}
			GUILayout.EndHorizontal();
			GUI.enabled = true;

			// The buttons O, o and . set the bowl to Filled, WasFilled and Empty; the Water row
			// repeats this for the water bowl.
			GUILayout.BeginHorizontal();
			GUILayout.Label("Food");
			GUILayout.FlexibleSpace();
			if (GUILayout.Button("O"))
			{
				animalRecord.Enclosure.FoodBowlState = BowlState.Filled;
			}
			if (GUILayout.Button("o"))
			{
				animalRecord.Enclosure.FoodBowlState = BowlState.WasFilled;
			}
			if (GUILayout.Button("."))
			{
				animalRecord.Enclosure.FoodBowlState = BowlState.Empty;
			}
			GUILayout.EndHorizontal();

			GUILayout.BeginHorizontal();
			GUILayout.Label("Water");
			GUILayout.FlexibleSpace();
			if (GUILayout.Button("O"))
			{
				animalRecord.Enclosure.WaterBowlState = BowlState.Filled;
			}
			if (GUILayout.Button("o"))
			{
				animalRecord.Enclosure.WaterBowlState = BowlState.WasFilled;
			}
			if (GUILayout.Button("."))
			{
				animalRecord.Enclosure.WaterBowlState = BowlState.Empty;
			}
			GUILayout.EndHorizontal();

			GUILayout.BeginHorizontal();
			if (GUILayout.Button("Dirty"))
			{
				animalRecord.Enclosure.IsDirty = true;
			}
			if (GUILayout.Button("Clean"))
			{
				animalRecord.Enclosure.IsDirty = false;
			}
			GUILayout.EndHorizontal();

			GUILayout.EndVertical();
		}

		/// <summary>
		/// Achievements page: each achievement with its progress and buttons that report 100 to
		/// unlock or 0 to lock it.
		/// </summary>
		private void DrawAchievementsGUI()
		{
			achievementsScrollPosition = GUILayout.BeginScrollView(achievementsScrollPosition);
			// Unity's object bool check skips the list when the manager is missing or destroyed.
			if ((AchievementsManager)MonoBehaviourSingleton<AchievementsManager>.Instance)
			{
				foreach (AchievementSettings achievement in MonoBehaviourSingleton<AchievementsManager>.Instance.Achievements)
				{
					GUILayout.BeginHorizontal(GUI.skin.box);

					GUILayout.Label(achievement.Title);
					GUILayout.FlexibleSpace();

					GUILayout.Label(achievement.Progress + "/" + achievement.TargetValue, GUILayout.MinWidth(100f));

					if (GUILayout.Button("Unlock"))
					{
						MonoBehaviourSingleton<AchievementsManager>.Instance.ReportAchievement(achievement.AchievementsId, 100, true);
					}

					if (GUILayout.Button("Lock"))
					{
						MonoBehaviourSingleton<AchievementsManager>.Instance.ReportAchievement(achievement.AchievementsId, 0, true);
					}

					GUILayout.EndHorizontal();
				}
			}
			GUILayout.EndScrollView();

		}

		#endregion

		#region Utility

		/// <summary>
		/// Appends every message; nothing here trims the list.
		/// </summary>
		private void HandleLogCallback(string message, string stackTrace, LogType type)
		{
			this.logs.Add(new Log
						  {
							  message = message,
							  stackTrace = stackTrace,
							  type = type
						  });
		}

		#endregion

		#region Stats

		public void ShowStats(bool show)
		{
			showStats = show;
		}

		const int numSamples = 60;
		/// <summary>
		/// Ring buffer of the last 60 unscaled delta times; index is the next slot to write and
		/// wraps back to 0.
		/// </summary>
		private float[] deltaTimes = new float[numSamples];
		private int index = 0;

		private void DrawStats()
		{
			// One sample is stored per call, and DrawStats runs on each OnGUI call, which Unity
			// makes once per GUI event.
			deltaTimes[index++] = Time.unscaledDeltaTime;
			index %= numSamples;

			float sum = 0;
			for (int i = 0; i < numSamples; i++)
			{
				sum += deltaTimes[i];
			}
			// The mean uses all 60 slots, so empty slots count as zero until the buffer fills;
			// after 30 samples of 0.016 s the mean is 0.008 s.
			sum /= numSamples;

			// A 300 by 120 window placed 10 pixels from the right edge and 19 from the top.
			GUILayout.BeginArea(new Rect(Screen.width - 300f - 10, 19, 300f, 120), "Statistics", GUI.skin.window);

			GUILayout.Label("Graphics:");

			// Max avoids dividing by zero. Example: a mean of 0.02 s shows "50.0 FPS (20.0ms)".
			string fps = string.Format("{0:F1} FPS ({1:F1}ms)", 1f / Mathf.Max(sum, 0.00001f), sum * 1000f);
			GUI.Label(new Rect(170, 19, 120, 20), fps);

			stringBuilder.Clear();
			// Profiler values are in bytes; dividing by 1048576 gives megabytes.
			stringBuilder.Append(string.Format("  Mono Heap Size: {0:F2} MB\n", Profiler.GetMonoHeapSize() / 1048576f));
			stringBuilder.Append(string.Format("  Total Allocated Memory: {0:F2} MB\n", Profiler.GetTotalAllocatedMemory() / 1048576f));
			stringBuilder.Append (string.Format ("  Reserved Memory: {0:F2} MB\n", Profiler.GetTotalReservedMemory() / 1048576f)); // reserved by unity allocator
			stringBuilder.Append (string.Format ("  Unused Reserved Memory: {0:F2} MB\n", Profiler.GetTotalUnusedReservedMemory() / 1048576f)); // allocated but not being used
			GUILayout.Label(stringBuilder.ToString());

			GUILayout.EndArea();
		}
		#endregion

	}
}
