/*
 * Each test starts the scene and runs 3.5 s, then opens the console and clears its log. It works
 * the console by tapping keys and clicking buttons, stepping a frame after each. Drawn reads the
 * texts that GUI.drawn holds for one kind of control. Log takes the button texts between Clear Log
 * and Copy, which are the log's lines. StartGame clicks the main menu's play button, so tests that
 * need LocalPlayer get a running game.
 */
using System;
using System.Linq;
using PetHotel.Debugging;
using PetHotel.Extensions;
using PetHotel.GameLogic.Items;
using PetHotel.GameLogic.Player;
using UnityEngine;
using Xunit;

/// <summary>
/// The developer console of the first scene: the backslash key opens it (its log, of the start's lines, is cleared),
/// and each frame runs its OnGUI on the keys typed and the buttons clicked.
/// </summary>
public class DeveloperConsoleTests : SceneTest
{
	public DeveloperConsoleTests()
	{
		Start(3.5f);
		Input.TapKey(KeyCode.Backslash);
		Frame();
		Frame();
		Click("Clear Log");
	}

	void Frame()
	{
		FrameLoop.Step();
	}

	void Click(string button)
	{
		// GUI.Click returns false when no control with that path was drawn, and the test then
		// fails with the button's name.
		Assert.True(GUI.Click("GUI/" + button), button + " is not drawn");
		Frame();
	}

	/// <summary>Types into the log page's command line, a key a frame ("\r" is Return), then draws a frame more.</summary>
	void Type(string keys)
	{
		foreach (char c in keys)
		{
			// The cast works because Unity's letter key codes equal their lowercase ASCII values
			// and Return equals 13, '\r'.
			Input.TapKey((KeyCode)c);
			Frame();
		}
		Frame();
	}

	static string[] Drawn(string kind)
	{
		return GUI.drawn.Where(d => d.kind == kind).Select(d => d.text).ToArray();
	}

	/// <summary>
	/// When the log is empty, as just after the constructor's clear, nothing lies between Clear Log
	/// and Copy, so the result is empty.
	/// </summary>
	static string[] Log { get { return Drawn("button").SkipWhile(t => t != "Clear Log").Skip(1).TakeWhile(t => t != "Copy").ToArray(); } }

	void StartGame()
	{
		Click("MenuManager/MainMenu/PlayButton", 3f);
		Assert.True(LocalPlayer.Instance.IsInitialized);
		Frame();
	}

	[Fact]
	public void HelpListsTheCommands()
	{
		// The first ten buttons are Close, the page tabs and Clear Log. Typed text shows in the
		// command field, and Return logs the echoed command and then help's answer.
		Assert.Equal(new[] { "Close", "Log", "Player", "Hotel", "Animals", "Achievements", "General", "Inventory", "Quests", "Clear Log" },
			Drawn("button").Take(10));
		Type("help");
		Assert.Equal(new[] { "help" }, Drawn("field"));
		Type("\r");
		Assert.Equal(new[] { "Command: help", "help\nrosebud - 1000 credits\nplayerprefs - playerprefs commands\nscreenshot - screen shot commands\n"
			+ "achievements - achievements commands\nstats - game client stats commands\n" }, Log);
	}

	[Fact]
	public void AnUnknownCommandIsLoggedAndRunsNothing()
	{
		// helpme is not a command, so only its echo line is logged.
		Type("helpme\r");
		Assert.Equal(new[] { "Command: helpme" }, Log);
	}

	[Fact]
	public void TheLogPageListsWhatWasLoggedAndClearLogEmptiesIt()
	{
		Debug.LogWarning("bowl empty");
		Frame();
		Assert.Equal(new[] { "bowl empty" }, Log);

		// Clicking a log line shows its text followed by a blank line, and Copy puts that same
		// text on the clipboard.
		Click("bowl empty");
		Assert.Contains("bowl empty\n\n", Drawn("text"));
		Click("Copy");
		Assert.Equal("bowl empty\n\n", GUIUtility.systemCopyBuffer);
		Click("Clear Log");
		Assert.Empty(Log);
	}

	[Fact]
	public void PlayerAndPlayerPrefsCommandsSaveAndDeleteTheSavegame()
	{
		StartGame();
		// The 5 credits added before --save are in the saved record. The 5 added after it are
		// dropped by --load.
		LocalPlayer.Instance.Record.AddCredits(5);
		Type("player --save\r");
		int saved = LocalPlayer.LoadRecord().Credits;
		Assert.Equal(LocalPlayer.Instance.Record.Credits, saved);

		LocalPlayer.Instance.Record.AddCredits(5);
		Type("player --load\r");
		Assert.Equal(saved, LocalPlayer.Instance.Record.Credits);

		Type("playerprefs --help\r");
		Type("playerprefs --deleteall\r");
		Assert.False(PlayerPrefs.HasKey("PlayerRecord"));
		var answers = new[] { "Savegame saved.", "Savegame loaded.", "--deleteall - delete all, --delete KEY - delete a key", "PlayerPrefs all deleted" };
		// Intersect keeps the log's order, so the answers must appear in this order and "try
		// --help" must not appear at all.
		Assert.Equal(answers, Log.Intersect(answers.Append("try --help")));
	}

	[Fact]
	public void RosebudAddsCreditsThatTheHudShows()
	{
		StartGame();
		int credits = LocalPlayer.Instance.Record.Credits;
		Type("rosebud\r");
		Assert.Contains("1000 Credits Added", Log);
		// After 2.5 s both the record and the HUD's credits text, formatted by ToCredits, show
		// 1000 more.
		FrameLoop.Run(2.5f);
		Assert.Equal(credits + 1000, LocalPlayer.Instance.Record.Credits);
		Assert.Equal((credits + 1000).ToCredits(), GameObject.Find("MenuManager/HUD/CreditsText").GetComponent<UnityEngine.UI.Text>().text);
	}

	[Fact]
	public void TheInventoryPageAddsAnItemToThePlayer()
	{
		StartGame();
		var food = Resources.Load<ItemSettings>("Data/Items/PetFood");
		int count = LocalPlayer.Instance.GetNumberOfItems(food);
		Click("Inventory");
		// Clicking an item on the Inventory page adds three of it, and the page's count line shows
		// the change on the next frame.
		Click(Localizer.Get(food.Name));
		Assert.Equal(count + 3, LocalPlayer.Instance.GetNumberOfItems(food));
		Frame();
		Assert.Contains("3x " + Localizer.Get(food.Name), Drawn("text"));
	}

	[Fact]
	public void StatsToggleOnTheGeneralPageAndOffByCommand()
	{
		Click("General");
		Click("Toggle Stats");
		Assert.Contains("Statistics", Drawn("text"));
		Assert.Contains("Graphics:", Drawn("text"));

		Click("Log");
		// The stats command turns the display off again, and "Statistics" is no longer drawn.
		Type("stats --show 0\r");
		Assert.DoesNotContain("Statistics", Drawn("text"));
	}


	[Fact]
	public void PlayerPageResetsTheSavedSpinAndInventoryBeforeTheGameStarts()
	{
		// The test changes the saved record before any game starts: the spin time goes a day ahead
		// and an item is added. The Player page's buttons then reset both in the save.
		var record = LocalPlayer.LoadRecord();
		record.NextSpinTime = DateTime.Now.AddDays(1);
		record.AddItem(new ItemRecord(Resources.Load<ItemSettings>("Data/Items/PetFood")));
		LocalPlayer.SaveRecord(record);
		Click("Player");
		Click("Reset Daily Spin");
		Click("Clear Inventory");
		Assert.True(LocalPlayer.LoadRecord().NextSpinTime <= DateTime.Now);
		Assert.Empty(LocalPlayer.LoadRecord().Items);
	}
}
