using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine's state is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts on a bare engine, with a data folder of its own, the example's scenes, and the
// game's statics at their start.
public abstract class GameTest {
	protected readonly string folder = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString());

	protected GameTest() {
		Host.Reset(folder);
		Program.Register();
		Persistent.ingameMenu = Persistent.MENUSTART_INTRO;
		Persistent.difficulty = Persistent.DIFF_EASY;
		Persistent.totalScore = null;
		Persistent.useSteam = true;
		FLSystem.allowWeaponSwitch = true;
		Weapon.nextState = 0;
	}

	protected static void Start(params string[] args) {
		Program.Start(args);
		Host.Frame();
	}

	protected static bool Shows(string text) {
		return Host.screen.Any(line => line.Contains(text));
	}

	// Runs the game until the screen shows text.
	protected static void RunUntil(string text, float seconds = 30) {
		for (float t = 0; !Shows(text); t += Host.step) {
			Assert.True(t < seconds, "never showed " + text);
			Host.Frame();
		}
	}

	protected static void Click(string text) {
		Assert.True(Host.Click(text), "nothing showed " + text);
	}

	protected static int Count(string printed) {
		return Host.log.Count(line => line == printed);
	}

	protected static void NoErrors() {
		Assert.DoesNotContain(Host.log, line => line.Contains("Exception"));
	}

	protected void WriteBoards(string lines) {
		Directory.CreateDirectory(folder);
		File.WriteAllText(Path.Combine(folder, "boards.txt"), lines);
	}
}
