/*
 * Loads the Score scene with its arguments: won or lost, the round score, then the counts that
 * earn 50 points each. Uploads and reads go to boards.txt in the test's own folder, and the tables
 * show each entry as rank, name and score. Other tests swap in bare scenes through Host.Register
 * to check that each missing reference is named.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class ScoreTests : GameTest {
	[Fact]
	public void WonRoundCountsItsBonusesUploadsAndHighlightsItsRank() {
		WriteBoards("0\tAda\t5000\n");
		Start("Score", "won", "1000", "30", "5", "4", "2");
		// The bonus counters start at 0 and count up. Within 40 s the total reaches its end and
		// Next appears.
		Assert.True(Shows("ROUND SCORE") && Shows("0 x 50"));
		RunUntil("[Next]", 40);
		// 1000 + 30 x 50 + 5 x 50 + 4 x 50 + 2 x 50
		Assert.True(Shows("3050") && Shows("2 x 50"));
		Assert.Contains("sound Score_Final", Host.log);

		Click("Next");
		// The first Next uploads the round. 3050 ranks 2nd behind Ada's 5000, under the name of
		// the user running the test.
		Host.Frame();
		Assert.Contains("3050", File.ReadAllText(Path.Combine(folder, "boards.txt")));
		Assert.Equal(2, GameObject.Find("Score").GetComponent<FLScore>().newGlobalRank);
		Assert.True(Shows("Your score: 3050"));
		Assert.Equal(new[] { "2", System.Environment.UserName, "3050" }, Host.screen.GetRange(Host.screen.IndexOf("3050") - 2, 3));

		Click("Next");
		// The second Next goes back to Menu, on its main page.
		Host.Frame();
		Assert.Equal("Menu", Application.loadedLevelName);
		Assert.True(Shows("[START GAME]"));
		NoErrors();
	}

	[Fact]
	public void LostRoundGoesStraightToTheTable() {
		Start("Score", "lost", "800", "30");
		Assert.True(Shows("Your score: 800"));
		// A lost round skips the bonus tally and uploads nothing, so no board file is created.
		Assert.False(Shows("ROUND SCORE"));
		Assert.False(File.Exists(Path.Combine(folder, "boards.txt")));
	}

	[Fact]
	public void UnreadableBoardsShowAnErrorInBothScreens() {
		WriteBoards("not a board\n");
		Persistent.ingameMenu = Persistent.MENUSTART_MAINMENU;
		Start("Menu");
		Click("HIGHSCORES");
		// A board line that cannot be read shows an error on the menu's table and on the score
		// table alike.
		Assert.True(Shows("Error retrieving data"));
		Start("Score", "lost", "10");
		Assert.True(Shows("Error loading scoreboard"));
	}

	[Fact]
	public void WithoutSteamTheMenuHasNoHighscoresAndTheScoreGoesOnToTheMenu() {
		Persistent.useSteam = false;
		Persistent.ingameMenu = Persistent.MENUSTART_MAINMENU;
		Start("Menu");
		Assert.True(Shows("[CREDITS]"));
		Assert.False(Shows("HIGHSCORES"));
		// Without Steam, the score scene moves on to Menu one frame after it starts.
		Start("Score", "lost", "800");
		Host.Frame();
		Assert.Equal("Menu", Application.loadedLevelName);
	}

	[Fact]
	public void MenusAndScoreNameTheirMissingReferences() {
		// Host.Register replaces a scene's builder with one that creates only the given component,
		// so its missing references are reported as exceptions in the log.
		Host.Register("Menu", () => new GameObject("Menu").AddComponent<FLMenu>());
		Host.Load("Menu");
		Assert.Contains("Exception: Please assign thiswobbleTransform", Host.log);

		// With only overlayTexture set, the error names menuTexture instead.
		Host.Register("Pause", () => new GameObject("Menu").AddComponent<FLMenu>().overlayTexture = new Texture());
		Host.Load("Pause");
		Assert.Contains("Exception: Please assign menuTexture", Host.log);

		Host.Register("Score", () => {
			FLScore score = new GameObject("Score").AddComponent<FLScore>();
			score.guiSkin = new GUISkin();
			score.overlayTexture = new Texture();
		});
		// With guiSkin and overlayTexture set, the score scene names bucketTexture.
		Host.Load("Score");
		Assert.Contains("Exception: bucketTexture missing!", Host.log);
	}
}
