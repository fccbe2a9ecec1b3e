using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Host;
using PetHotel.GameLogic.Player;
using UnityEngine;
using Xunit;

/// <summary>
/// README's "A whole play" as written: its two starts, the second on the first one's data folder, typed through the
/// start's own commands on the objects FirstScene builds; the screens show README's excerpts in their order.
/// </summary>
public class PlayTests : SceneTest
{
	readonly TextWriter console = Console.Out;

	public override void Dispose()
	{
		Console.SetOut(console);
		base.Dispose();
	}

	/// <summary>
	/// One start as the host runs it, fed these lines; returns what it printed. Its end takes the player in memory with
	/// it (shut down while its scene stands, as the HUD's Home button does) and the game's flag of a quitting application.
	/// </summary>
	static string Run(IEnumerable<string> lines)
	{
		var output = new StringWriter();
		Console.SetOut(output);
		Start(0f);
		foreach (var line in lines)
			if (!Program.Run(line))
				break;
		LocalPlayer.Instance.Shutdown();
		FrameLoop.Quit();
		typeof(CachedMonoBehaviour).GetProperty("IsApplicationShuttingDown").SetValue(null, false);
		return output.ToString();
	}

	[Fact]
	public void TheWholePlayOfTheReadmeShowsItsStepsAndTheSavedGameAtTheNextStart()
	{
		var directory = new DirectoryInfo(AppContext.BaseDirectory);
		while (!File.Exists(Path.Combine(directory.FullName, "README.md")))
			directory = directory.Parent;
		var play = File.ReadAllLines(Path.Combine(directory.FullName, "README.md")).SkipWhile(l => l != "## A whole play")
			.TakeWhile((l, i) => i == 0 || !l.StartsWith("## ")).ToList();
		var starts = new List<List<string>>();
		List<string> typed = null;
		foreach (var line in play)
			if (line.EndsWith("<<'EOF'"))
				starts.Add(typed = new List<string>());
			else if (line == "    EOF")
				typed = null;
			else if (typed != null)
				typed.Add(line);
		var excerpts = play.SkipWhile(l => !l.Contains("What `screen` shows")).Skip(1)
			.TakeWhile(l => l.Length == 0 || l.StartsWith("    ")).Where(l => l.StartsWith("      ")).Select(l => l.Trim()).ToList();
		Assert.Equal(2, starts.Count);
		Assert.NotEmpty(excerpts);

		var shown = string.Concat(starts.Select(Run));
		int at = 0;
		foreach (var excerpt in excerpts)
		{
			at = shown.IndexOf(excerpt, at, StringComparison.Ordinal);
			Assert.True(at >= 0, "not shown in its order: " + excerpt);
		}
	}
}
