/*
 * Runs the studio's NGUI add-ons on the frame loop and checks them against timed steps.
 * UIAnimation waits out its delay on every show. Animated sprites switch atlas sprites or sheet
 * cells, button tweens follow press and hover, and UIRootHeight and PoolWidget act on the root and
 * on pooled items. UISound plays on presses, UILocalizeSubstitution fills label placeholders, and
 * grids and tables sort, place and pool their children. Atlas builds the shared atlas, and
 * AssertNear compares tween results within a small distance.
 */
using System.Collections.Generic;
using System.Reflection;
using elbeRo.Extensions;
using Host;
using UnityEngine;
using Xunit;

/// <summary>
/// The studio's NGUI components on the frame loop: animations, animated sprites, button tweens, the root's
/// height, pooled widgets, sounds and the widget containers' helpers.
/// </summary>
public class UIComponentTests
{
	public UIComponentTests()
	{
		FrameLoop.Reset();
	}

	static void AssertNear(Vector3 expected, Vector3 actual)
	{
		// Tween results are floats reached over several steps, so this compares them within 0.0001
		// rather than exactly.
		Assert.True(Vector3.Distance(expected, actual) < 1e-4f, "expected " + expected + ", got " + actual);
	}

	[Fact]
	public void UIAnimationPlaysItsClipAfterTheDelayEachTimeItIsShown()
	{
		var popup = Scene.Root("Popup");
		var animation = Scene.Add<Animation>(popup);
		animation.clip = new AnimationClip { name = "PopIn", length = 0.5f };
		Scene.Add<UIAnimation>(popup, "delay", 0.2f);
		Scene.Activate(popup);

		FrameLoop.Run(0.1f);
		Assert.False(animation.isPlaying);
		// At 0.3 s the 0.2 s delay is over and the clip is playing. At 0.8 s its 0.5 s length has
		// also run out.
		FrameLoop.Run(0.2f);
		Assert.True(animation.isPlaying);
		FrameLoop.Run(0.5f);
		Assert.False(animation.isPlaying);

		// Hidden within the delay, the pending play is dropped; shown again, it waits the whole delay anew.
		popup.SetActive(false);
		popup.SetActive(true);
		FrameLoop.Run(0.1f);
		popup.SetActive(false);
		FrameLoop.Run(0.06f);
		popup.SetActive(true);
		FrameLoop.Run(0.1f);
		// About 0.26 s have passed since the first of these shows, but only 0.1 s since the last
		// one, which is under the 0.2 s delay.
		Assert.False(animation.isPlaying);
		FrameLoop.Run(0.16f);
		// With 0.26 s since the last show, the delay has now passed.
		Assert.True(animation.isPlaying);
	}

	static UIAtlas Atlas()
	{
		// The 256-pixel texture width turns pixel cells into UV fractions for the sheet checks.
		var material = new Material(Shader.Find("Unlit/Transparent Colored")) { mainTexture = new Texture2D(256, 256) };
		// The coin sprites are listed out of name order, so the expected frame order shows that
		// they are sorted by name.
		var sprites = new List<UISpriteData>
		{
			new UISpriteData { name = "coin_01", x = 32, width = 32, height = 32 },
			new UISpriteData { name = "coin_00", width = 32, height = 32 },
			new UISpriteData { name = "gem", y = 32, width = 64, height = 32 },
			new UISpriteData { name = "coin_02", x = 64, width = 32, height = 32 },
			new UISpriteData { name = "fire", y = 64, width = 128, height = 64 },
		};
		return Scene.Add<UIAtlas>(Scene.Root("Atlas"), "mMaterial", material, "mSprites", sprites);
	}

	[Fact]
	public void AnimatedSpritesStepThroughTheirFrames()
	{
		var atlas = Atlas();
		var ui = Scene.Root("UI");
		var coin = Scene.Add<UIAnimatedSpritePrefix>(Scene.Child(ui, "Coin"), "mAtlas", atlas, "prefix", "coin_", "fps", 11f);
		var back = Scene.Add<UIAnimatedSpritePrefix>(Scene.Child(ui, "Back"), "mAtlas", atlas, "prefix", "coin_", "fps", 11f,
			"direction", UIAbstractAnimatedSprite.Direction.Reverse);
		var fire = Scene.Add<UIAnimatedSpriteSheet>(Scene.Child(ui, "Fire"), "mAtlas", atlas, "mSpriteName", "fire",
			"sheetWidth", 2, "fps", 11f, "autoStart", false);
		Scene.Activate(ui);

		// A new frame every fifth frame of the loop: the prefix's sprites in name order, forwards and backwards.
		var forwards = new[] { "coin_00", "coin_01", "coin_02", "coin_00" };
		// Reverse starts from the last name and wraps around to it again.
		var backwards = new[] { "coin_02", "coin_01", "coin_00", "coin_02" };
		for (int i = 0; i < forwards.Length; i++)
		{
			Assert.Equal(forwards[i], coin.spriteName);
			Assert.Equal(backwards[i], back.spriteName);
			FrameLoop.Run(0.1f);
		}
		// The widget takes the 32-pixel width of the coin sprite data.
		Assert.Equal(32, coin.width);

		// The sheet shows one cell of its sprite, and plays once when asked.
		var outerUV = typeof(UIBasicSprite).GetField("mOuterUV", BindingFlags.Instance | BindingFlags.NonPublic);
		// A sheetWidth of 2 splits the 128-pixel fire sprite into 64-pixel cells. One cell is 64 /
		// 256 = 0.25 of the texture.
		Assert.Equal(64, fire.width);
		Assert.Equal(0f, ((Rect)outerUV.GetValue(fire)).x);
		bool done = false;
		fire.StartCoroutine(fire.PlayOnce(() => done = true));
		FrameLoop.Run(0.1f);
		// After 0.1 s the sheet shows its second cell, at UV x 0.25.
		Assert.Equal(0.25f, ((Rect)outerUV.GetValue(fire)).x);
		Assert.False(done);
		FrameLoop.Run(0.12f);
		Assert.True(done);
		// After playing once, the sheet invokes the callback and returns to its first cell.
		Assert.Equal(0f, ((Rect)outerUV.GetValue(fire)).x);
	}

	[Fact]
	public void ButtonTweensPlayForwardOnPressAndHoverAndBackOnRelease()
	{
		var button = Scene.Root("Button");
		var sprite = Scene.Add<UISprite>(Scene.Child(button, "Background"));
		Scene.Add<UIButtonPressTweenScale>(button, "time", 0.2f, "scale", new Vector3(0.9f, 0.9f, 0.9f));
		Scene.Add<UIButtonTweenOffset>(button, "time", 0.2f);
		Scene.Add<UIButtonPressTweenWidgetColor>(button, "time", 0.2f, "color", Color.red, "trigger", AbstractUIButtonPressTween.Type.OnHover);
		Scene.Activate(button);
		// The position is set after activation, and the offset tween moves from this spot and then
		// back to it.
		button.transform.localPosition = new Vector3(10f, 10f, 0f);

		button.SendMessage("OnPress", true);
		button.SendMessage("OnHover", true);
		FrameLoop.Run(0.1f);
		// Halfway through the 0.2 s tween, the scale lies strictly between 1 and 0.9.
		Assert.InRange(button.transform.localScale.x, 0.905f, 0.995f);
		FrameLoop.Run(0.12f);
		AssertNear(new Vector3(0.9f, 0.9f, 0.9f), button.transform.localScale);
		// While pressed, the offset tween has moved the button by (2, -2).
		AssertNear(new Vector3(12f, 8f, 0f), button.transform.localPosition);
		// The colour tween reacts to hover, not to press, and tints the child sprite.
		Assert.Equal(Color.red, sprite.color);

		button.SendMessage("OnPress", false);
		button.SendMessage("OnHover", false);
		// Releasing and leaving play all three tweens back to the original scale, position and
		// white colour.
		FrameLoop.Run(0.22f);
		AssertNear(Vector3.one, button.transform.localScale);
		AssertNear(new Vector3(10f, 10f, 0f), button.transform.localPosition);
		Assert.Equal(Color.white, sprite.color);
	}

	[Fact]
	public void PooledWidgetsGetTheirColoursBackAndTheRootItsHeight()
	{
		var root = Scene.Root("UI Root");
		var uiRoot = Scene.Add<UIRoot>(root, "manualHeight", 720);
		// On the first step, UIRootHeight turns 720 into 720 × 16 / 15 = 768.
		Scene.Add<UIRootHeight>(root);
		var item = Scene.Child(root, "Item");
		var label = Scene.Add<UILabel>(Scene.Child(item, "Label"));
		var icon = Scene.Add<UISprite>(Scene.Child(item, "Icon"));
		// The icon is inactive when pooled, but its colour is reset as well.
		icon.gameObject.SetActive(false);
		Scene.Add<PoolWidget>(item);
		Scene.Activate(root);
		FrameLoop.Step();

		// Taller than 480 pixels: the height grows by 16/15 in whole units.
		Assert.Equal(768, uiRoot.manualHeight);

		label.color = Color.green;
		icon.color = Color.clear;
		// Returning the item to the pool sets the colours of both child widgets back to white.
		GameObjectPool.ReturnToPool(item);
		Assert.Equal(Color.white, label.color);
		Assert.Equal(Color.white, icon.color);
	}

	[Fact]
	public void UISoundPlaysOnceAPress()
	{
		var click = Resources.Load<AudioObject>("Audio/Sfx/ButtonClick");
		var button = Scene.Root("Button");
		Scene.Add<UISound>(button, "audioObject", click, "trigger", UISound.Trigger.OnPress);
		Scene.Activate(button);

		button.SendMessage("OnPress", true);
		// The second press without a release, and the click, add no sound.
		button.SendMessage("OnPress", true);
		button.SendMessage("OnClick");
		Assert.Single(Object.FindObjectsOfType<AudioObjectComponent>());
		button.SendMessage("OnPress", false);
		// Only a new press after a release starts a second sound.
		button.SendMessage("OnPress", true);
		var sounds = Object.FindObjectsOfType<AudioObjectComponent>();
		Assert.Equal(2, sounds.Length);
		Assert.All(sounds, s => Assert.Same(click, s.CurrentAudioObject));
	}

	[Fact]
	public void UILocalizeSubstitutionFillsTheLabelsPlaceholdersWhateverTextItGets()
	{
		var go = Scene.Root("Level");
		var label = Scene.Add<UILabel>(go);
		label.text = "Level {level} of {max}";
		var substitution = Scene.Add<UILocalizeSubstitution>(go, "substitutions", new[] { new LocalizationSubstitution { key = "max", replacement = "10" } });
		Scene.Activate(go);
		FrameLoop.Step();
		// A placeholder with no value yet stays as written.
		Assert.Equal("Level {level} of 10", label.text);

		// The value is kept and applied to whatever text the label gets later, on the next step.
		substitution.SetValue("level", 3);
		label.text = "Stufe {level} von {max}";
		FrameLoop.Step();
		Assert.Equal("Stufe 3 von 10", label.text);
	}

	[Fact]
	public void WidgetContainersSortRepositionAndClearTheirItems()
	{
		var list = Scene.Root("List");
		var grid = Scene.Add<UIGrid>(Scene.Child(list, "Grid"), "cellWidth", 50f);
		var table = Scene.Add<UITable>(Scene.Child(list, "Table"));
		foreach (var name in new[] { "Cat", "Ape", "Bat" })
		{
			Scene.Add<UIWidget>(Scene.Child(grid.gameObject, name));
			Scene.Add<UIWidget>(Scene.Child(table.gameObject, name), "mWidth", 20);
		}
		Scene.Activate(list);

		// Alphabetic order with 50-unit cells puts Ape at 0, Bat at 50 and Cat at 100.
		grid.SetSorting(UIGrid.Sorting.Alphabetic);
		table.SetSorting(UIGrid.Sorting.Custom);
		// The custom comparison sorts names in descending order, so the table lays out Cat, Bat,
		// Ape. With 20-wide widgets, their x positions are 10, 30 and 50.
		table.SetCustomSortMethod((a, b) => b.name.CompareTo(a.name));
		Assert.Equal(UIGrid.Sorting.Custom, table.GetSorting());
		grid.Reposition();
		table.Reposition();
		Assert.Equal(new Vector3(100f, 0f, 0f), grid.transform.Find("Cat").localPosition);
		Assert.Equal(new Vector3(10f, -50f, 0f), table.transform.Find("Cat").localPosition);
		Assert.Equal(new Vector3(50f, -50f, 0f), table.transform.Find("Ape").localPosition);

		grid.ClearItems<UIWidget>();
		// Including inactive children, every widget left under the grid is in the pool, and none
		// is still active.
		Assert.All(grid.GetComponentsInChildren<UIWidget>(true), w => Assert.True(GameObjectPool.Contains(w.gameObject)));
		Assert.Equal(0, grid.GetComponentsInChildren<UIWidget>().Length);
	}
}
