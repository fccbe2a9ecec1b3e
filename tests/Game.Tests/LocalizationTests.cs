/*
 * Tests how the Localizer looks up texts, picks the start language, re-translates labels and draws
 * random ids, each after starting the first scene with a chosen system language. The local Start
 * sets Application.systemLanguage before SceneTest.Start, so the language is in place when the
 * scene first runs. Labels in one test are built at runtime under "UI Root" and are localized
 * after one frame step.
 */
using System;
using System.Collections.Generic;
using elbeRo.Localization;
using elbeRo.UI.Localization;
using Host;
using UnityEngine;
using Xunit;

/// <summary>
/// The texts of the first scene through the Localizer and its asset from src/Resources.
/// </summary>
public class LocalizationTests : SceneTest
{
	/// <summary>
	/// Hides SceneTest.Start; the language has to be set first, as
	/// TheSystemLanguagePicksTheStartLanguage expects the start language to follow it.
	/// </summary>
	static void Start(SystemLanguage language)
	{
		Application.systemLanguage = language;
		SceneTest.Start(0f);
	}

	[Fact]
	public void GetAnswersInTheCurrentLanguageAndFallsBackToTheDefault()
	{
		Start(SystemLanguage.English);
		Assert.Equal("Play", Localizer.Get("MainMenu.Play"));
		Assert.Equal("Spielen", Localizer.Get("MainMenu.Play", "German"));
		// Substitute fills the LEVEL placeholder of the German text with 3, giving "Stufe 3".
		Assert.Equal("Stufe 3", Localizer.Get("Level", "German").Substitute("LEVEL", 3));

		// Pet names are English only; an unknown language also gets the default one.
		Localizer.Instance.CurrentLanguage = "German";
		// With German current, this English-only key still resolves to the English default, while
		// Contains reports it absent for the current language.
		Assert.Equal("Luna", Localizer.Get("Animal.Name.Cat.Female.1"));
		Assert.False(Localizer.Contains("Animal.Name.Cat.Female.1"));
		Assert.Equal("Quests", Localizer.Get("Quests.Headline", "French"));

		// An unknown key comes back as the key itself, and an empty key as an empty string.
		Assert.Equal("No.Such.Text", Localizer.Get("No.Such.Text"));
		Assert.False(Localizer.ContainsKey("No.Such.Text"));
		Assert.Equal(string.Empty, Localizer.Get(""));
	}

	[Fact]
	public void TheSystemLanguagePicksTheStartLanguage()
	{
		Start(SystemLanguage.German);
		FrameLoop.Run(3.5f);
		Assert.Equal("German", Localizer.Instance.CurrentLanguage);
		Assert.Equal("Spielen", Text("MenuManager/MainMenu/PlayButton"));
		Assert.Equal(new[] { "English", "German" }, Localizer.Instance.Languages);
	}

	[Fact]
	public void SwitchingTheLanguageRelocalizesEveryLabel()
	{
		Start(SystemLanguage.English);
		FrameLoop.Run(3.5f);
		var uiRoot = GameObject.Find("UI Root");

		var level = Scene.Child(uiRoot, "Level");
		Scene.Add<UILabel>(level);
		// The parameter pairs the LEVEL placeholder with "3", so the label reads "Level 3" in
		// English and "Stufe 3" in German.
		var parameter = new UILocalizeLabel.UILocalizeLabelParameter { key = "LEVEL", value = "3" };
		Scene.Add<UILocalizeLabel>(level, "key", "Level", "parameters", new[] { parameter });

		var headline = Scene.Child(uiRoot, "Headline");
		Scene.Add<UILabel>(headline);
		var selector = new LocalizationSelector();
		Scene.Set(selector, "locaID", "Options.Headline");
		Scene.Add<UILocalizeSelectionLabel>(headline, "localization", selector);

		var popup = Scene.Child(uiRoot, "Duration");
		var list = Scene.Add<UIPopupList>(popup);
		list.items.AddRange(new[] { "Day", "Days" });
		list.value = "Days";
		Scene.Add<UILabel>(Scene.Child(popup, "Label"));
		Scene.Add<UILocalizePopUpList>(popup);
		// One frame lets the three localize components write their first texts.
		FrameLoop.Step();
		Assert.Equal("Level 3", level.GetComponent<UILabel>().text);
		Assert.Equal("Options", headline.GetComponent<UILabel>().text);
		Assert.Equal("Days", GameObject.Find("UI Root/Duration/Label").GetComponent<UILabel>().text);

		var changes = new List<string>();
		Action onChanged = () => changes.Add(Localizer.Instance.CurrentLanguage);
		Localizer.OnLanguageChangedEvent += onChanged;
		// The event is static, so the handler comes off in finally and never reaches later tests.
		try
		{
			Localizer.Instance.CurrentLanguage = "German";
		}
		finally
		{
			Localizer.OnLanguageChangedEvent -= onChanged;
		}

		// The switch raises the event exactly once, with German already current.
		Assert.Equal(new[] { "German" }, changes);
		Assert.Equal("Stufe 3", level.GetComponent<UILabel>().text);
		Assert.Equal("Optionen", headline.GetComponent<UILabel>().text);
		Assert.Equal("Tage", GameObject.Find("UI Root/Duration/Label").GetComponent<UILabel>().text);
		Assert.Equal("Erfolge", Text("MenuManager/MainMenu/AchievementsButton"));

		// The popup list re-translates on a later value change too, not only on a language switch.
		list.value = "Day";
		Assert.Equal("Tag", GameObject.Find("UI Root/Duration/Label").GetComponent<UILabel>().text);
	}

	[Fact]
	public void RandomLocaIdsComeFromTheMatchingIds()
	{
		Start(SystemLanguage.English);
		var drawn = new HashSet<string>();
		// Two ids match the prefix, so forty draws are expected to hit both of them.
		for (int i = 0; i < 40; i++)
			drawn.Add(Localizer.GetRandomLocaID("Animal.Name.Cat.Female"));
		Assert.Equal(new[] { "Animal.Name.Cat.Female.1", "Animal.Name.Cat.Female.2" }, new SortedSet<string>(drawn));
		// A prefix that matches no id gives null.
		Assert.Null(Localizer.GetRandomLocaID("Animal.Name.Unicorn"));
	}
}
