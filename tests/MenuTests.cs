/*
 * Drives the Menu scene by clicking buttons through the text they show; Click fails if no such
 * text is on screen. Persistent.ingameMenu decides which page the scene opens on. The constructor
 * leaves it on the intro, and tests set it to the main menu or the difficulty menu to skip ahead.
 * Other tests open the menu from inside Game, check that it pauses time and locks the cursor, and
 * check that saved options are read back from the test's own data folder after Host.Reset.
 */
using UnityEngine;
using Xunit;

public class MenuTests : GameTest {
	private void StartOnMainMenu() {
		Persistent.ingameMenu = Persistent.MENUSTART_MAINMENU;
		Start("Menu");
		Assert.True(Shows("[START GAME]"));
	}

	[Fact]
	public void IntroLeadsThroughTheStoryToTheGame() {
		Start("Menu");
		// The intro sound is logged on the first frame. After 1 s the menu texture shows, and
		// within 5 s more the main menu and its title music follow.
		Assert.Contains("sound SakariIntro", Host.log);
		Host.Run(1);
		Assert.True(Shows("<MenuTexture>"));
		RunUntil("[START GAME]", 5);
		Assert.Contains("sound TitleMusic", Host.log);

		Click("START GAME");
		Assert.True(Shows("[VETERAN]"));
		Click("MEDIUM");
		Assert.True(Shows("<Story1>"));
		// The first story page moves on by time after about 5 s, while the later ones move on only
		// with Fire1.
		Host.Run(5.1f);
		Assert.True(Shows("<Story2>"));
		Host.Press("Fire1");
		Assert.True(Shows("<Story3>"));
		Host.Press("Fire1");
		Assert.True(Shows("Loading..."));
		// The level changes one frame after "Loading..." is shown, with the chosen difficulty
		// stored in Persistent.
		Host.Frame();
		Assert.Equal("Game", Application.loadedLevelName);
		Assert.Equal(Persistent.DIFF_MEDIUM, Persistent.difficulty);
		NoErrors();
	}

	[Fact]
	public void BootcampSkipsTheStory() {
		Persistent.ingameMenu = Persistent.MENUSTART_DIFFMENU;
		Start("Menu");
		Click("BOOTCAMP");
		Assert.True(Shows("Loading..."));
		// Bootcamp loads within 0.06 s and never shows a story page.
		Host.Run(0.06f);
		Assert.Equal("Game", Application.loadedLevelName);
		Assert.Equal(Persistent.DIFF_BOOTCAMP, Persistent.difficulty);
		Assert.DoesNotContain("<Story1>", Host.screen);
	}

	[Fact]
	public void OptionsAreSavedOnBackAndReadAgain() {
		StartOnMainMenu();
		Click("OPTIONS");
		// Sliders 1 to 4 set sfx volume, music volume, mouse sensitivity on x and on y, in that
		// order, as the reload below checks. Both volumes take effect before Back is clicked.
		Host.SetSlider(1, 0.5f);
		Host.SetSlider(2, 0.2f);
		Host.SetSlider(3, 0.4f);
		Host.SetSlider(4, 0.9f);
		Click("Invert Vertical Mouse Movement");
		Assert.True(Shows("[x] Invert Vertical Mouse Movement"));
		Assert.Equal(0.5f, AudioListener.volume);
		Assert.Equal(0.2f, MusicScript.GetInstance().audio.volume);
		Click("Back");
		Assert.True(Shows("[START GAME]"));

		// Another run, with a new Persistent
		Host.Reset(folder);
		Start("Menu");
		Settings s = Persistent.GetInstance().settings;
		Assert.Equal(new object[] { 0.5f, 0.2f, 0.4f, 0.9f, true }, new object[] { s.sfxVolume, s.musicVolume, s.mouseSensX, s.mouseSensY, s.mouseInvertedY });

		Click("OPTIONS");
		// Restore Defaults brings every value back to a fresh Settings, and inverted Y back to
		// false.
		Click("Restore Defaults");
		s = Persistent.GetInstance().settings;
		Settings defaults = new Settings();
		Assert.Equal(new object[] { defaults.sfxVolume, defaults.musicVolume, defaults.mouseSensX, defaults.mouseSensY, false }, new object[] { s.sfxVolume, s.musicVolume, s.mouseSensX, s.mouseSensY, s.mouseInvertedY });
	}

	[Fact]
	public void HelpShowsTwoPagesThenReturns() {
		StartOnMainMenu();
		Click("HELP");
		Assert.True(Shows("== CONTROLS ==") && Shows("<HelpControls>"));
		Click("Next");
		Assert.True(Shows("== GAMEPLAY ==") && Shows("<HelpGameplay>"));
		Click("Next");
		Assert.True(Shows("[START GAME]"));
	}

	[Fact]
	public void CreditsScrollUntilBack() {
		StartOnMainMenu();
		Click("CREDITS");
		Assert.True(Shows("Thank you for playing our game"));
		FLMenu menu = GameObject.Find("Menu").GetComponent<FLMenu>();
		// The scroll position must grow over one second of frames.
		float before = menu.creditsScrollPosition.y;
		Host.Run(1);
		Assert.True(menu.creditsScrollPosition.y > before);
		Click("Back");
		Assert.True(Shows("[START GAME]"));
	}

	[Fact]
	public void HighscoresPageThroughTheFourBoards() {
		// Each board line holds a board index, a name and a score, separated by tabs. Board 0 is
		// EASY and board 1 is MEDIUM.
		WriteBoards("0\tBob\t700\n0\tAda\t900\n1\tCy\t300\n");
		StartOnMainMenu();
		Click("HIGHSCORES");
		Assert.True(Shows("EASY"));
		// Ada's 900 is ranked above Bob's 700 even though the file lists Bob first. Each row shows
		// as three screen lines: rank, name, score.
		int ada = Host.screen.IndexOf("Ada"), bob = Host.screen.IndexOf("Bob");
		Assert.True(ada > 0 && bob > ada);
		Assert.Equal(new[] { "1", "Ada", "900" }, Host.screen.GetRange(ada - 1, 3));
		Assert.Equal(new[] { "2", "Bob", "700" }, Host.screen.GetRange(bob - 1, 3));

		Click("Next");
		Assert.True(Shows("MEDIUM") && Shows("Cy") && !Shows("Ada"));
		Click("Next");
		Assert.True(Shows("HARD"));
		Click("Next");
		Assert.True(Shows("VETERAN"));
		// The Next after VETERAN, the fourth board, goes back to the main menu.
		Click("Next");
		Assert.True(Shows("[START GAME]"));
	}

	[Fact]
	public void IngameMenuPausesResumesAndExits() {
		Start("Game", "EASY");
		Assert.False(Shows("[RESUME GAME]"));
		Host.Press("Cancel");
		Assert.True(Shows("[RESUME GAME]"));
		// The pause menu stops time by setting timeScale to 0.
		Assert.Equal(0, Time.timeScale);
		Click("HELP");
		// Help opened from the pause menu goes back to the pause menu, not to the main menu.
		Click("Next");
		Click("Next");
		Assert.True(Shows("[RESUME GAME]"));

		Click("RESUME GAME");
		// The pause menu is gone only on the frame after Resume, when time runs again and the
		// cursor is locked.
		Host.Frame();
		Assert.False(Shows("[RESUME GAME]"));
		Assert.Equal(1, Time.timeScale);
		Assert.True(Screen.lockCursor);

		Host.Press("Cancel");
		Click("EXIT GAME");
		Host.Frame();
		// Exit loads Menu, which opens on the main page rather than the intro, and frees the
		// cursor.
		Assert.Equal("Menu", Application.loadedLevelName);
		Assert.True(Shows("[START GAME]"));
		Assert.False(Screen.lockCursor);
		NoErrors();
	}
}
