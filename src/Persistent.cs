using UnityEngine;

// The script on the persistent prefab, which lives across levels: the settings, the cursor and
// vignette, the menu sounds, and the statics that one level hands on to the next.
[System.Serializable]
public class Persistent : MonoBehaviour {
	public static bool useSteam = true;
	public static bool isStandAlone = true;

	public const int DIFF_BOOTCAMP = 0;
	public const int DIFF_EASY = 1;
	public const int DIFF_MEDIUM = 2;
	public const int DIFF_HARD = 3;
	public const int DIFF_VETERAN = 4;

	// The screen that the Menu scene starts on
	public const int MENUSTART_INTRO = 0;
	public const int MENUSTART_MAINMENU = 1;
	public const int MENUSTART_DIFFMENU = 2;

	public static int ingameMenu = MENUSTART_INTRO;
	public static int difficulty = DIFF_EASY;
	// The round that has just finished, for the Score scene
	public static TotalScore totalScore;

	public Texture cursorTexture;
	public Texture vignetteTexture;
	// The clips that Sounds plays, by their names
	public AudioClip[] menuSounds;
	public Settings settings;

	private static Persistent instance;

	// Makes the one persistent object, unless it is there already.
	public static void Bootstrap(GameObject prefab) {
		if (!instance)
			DontDestroyOnLoad(Instantiate(prefab));
	}

	public static Persistent GetInstance() {
		return instance;
	}

	// Reads the settings, with the defaults where none are saved.
	public void Awake() {
		instance = this;
		settings = new Settings();
		settings.sfxVolume = PlayerPrefs.GetFloat("sfxVolume", settings.sfxVolume);
		settings.musicVolume = PlayerPrefs.GetFloat("musicVolume", settings.musicVolume);
		settings.mouseSensX = PlayerPrefs.GetFloat("mouseSensX", settings.mouseSensX);
		settings.mouseSensY = PlayerPrefs.GetFloat("mouseSensY", settings.mouseSensY);
		settings.mouseInvertedY = PlayerPrefs.GetInt("mouseInvertedY", 0) == 1;
	}

	public void SaveSettings() {
		PlayerPrefs.SetFloat("sfxVolume", settings.sfxVolume);
		PlayerPrefs.SetFloat("musicVolume", settings.musicVolume);
		PlayerPrefs.SetFloat("mouseSensX", settings.mouseSensX);
		PlayerPrefs.SetFloat("mouseSensY", settings.mouseSensY);
		PlayerPrefs.SetInt("mouseInvertedY", settings.mouseInvertedY ? 1 : 0);
		PlayerPrefs.Save();
	}

	public void RenderMouseCursor() {
		Vector3 mouse = Input.mousePosition;
		Graphics.DrawTexture(new Rect(mouse.x, Screen.height - mouse.y, 32, 32), cursorTexture, new Rect(0, 0, 1, 1), 0, 0, 0, 0);
	}

	public void DrawVignette() {
		Graphics.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), vignetteTexture, new Rect(0, 0, 1, 1), 0, 0, 0, 0);
	}

	public static void SetLockCursor(bool locked) {
		Screen.lockCursor = locked;
	}

	public static void CleanExit() {
		Application.Quit();
	}
}
