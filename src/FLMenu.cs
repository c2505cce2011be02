/*
 * Runs the game's menus with Unity's immediate-mode GUI, both in the "Menu" scene and as the pause
 * menu inside a level. Awake decides which scene it is in, checks the assigned textures,
 * bootstraps Persistent and picks the first menu state, reading Persistent.ingameMenu in the menu
 * scene. The single menuState field drives everything: Update animates the wobble, intro timer and
 * story slides for the current state, and OnGUI scales a window to a 1024-unit-tall virtual screen
 * and hands drawing to the matching Do*Menu method. Those methods change state through SelectMenu,
 * which also plays the sound and sets up the camera. Choosing a difficulty runs the story slides,
 * which end in a loading screen and a coroutine that loads the "Game" scene.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class FLMenu : MonoBehaviour
{
    /// <summary>
    /// True only in the scene named "Menu". It decides whether the wobble and vignette run, which
    /// state Awake starts in, and where each Back button returns.
    /// </summary>
    private bool isMainMenu;
    public GUISkin guiSkin;
    public GameObject persistentPrefab;
    public Texture menuTexture;
    public Texture storyTexture1;
    public Texture storyTexture2;
    public Texture storyTexture3;
    public Texture loadingTexture;
    /// <summary>
    /// Filled in Awake from the three story fields, so storyIndex 0 to 2 selects a slide directly.
    /// </summary>
    private Texture[] storyTextures;
    /// <summary>
    /// Values 0 to 2 show a story slide; any value above 2 makes ShowStory draw the loading screen
    /// instead.
    /// </summary>
    private int storyIndex;
    /// <summary>
    /// Seconds spent in the current intro or story slide. Intro and Story both use it, and it is
    /// reset whenever the story advances.
    /// </summary>
    private float storyTimer;
    public float storyTime;
    private float logoTime;
    public Rect mainMenuRect;
    public int mainMenuSpacer;
    public Vector2 ingameMenuSize;
    public int ingameMenuSpacer;
    public Vector2 optionsMenuSize;
    public int optionsMenuSpacer;
    public int optionsMenuSliderWidth;
    public Vector2 difficultyMenuSize;
    public float difficultyMenuSpacer;
    private Vector2 introLogoSize;
    public MenuState menuState;
    public Transform wobbleTransform;
    public float wobbleMouseMultiplier;
    public float wobbleMouseMargin;
    public float wobbleMouseDecay;
    public float wobbleTimeMultiplier;
    public float wobbleTimeAmplitude;
    /// <summary>
    /// x is the mouse-driven tilt in degrees, kept within ±wobbleMouseMargin. y is the time-driven
    /// sine roll.
    /// </summary>
    private Vector2 wobbleVector;
    /// <summary>
    /// Rotation of wobbleTransform captured in Awake. Each frame's wobble is composed onto it, so
    /// the offsets never accumulate into the transform.
    /// </summary>
    private Quaternion wobbleRotation;
    private GameObject menuBackground;
    public int meuk;
    /// <summary>
    /// Tooltip seen on the previous repaint. Comparing against it makes the hover sound play once
    /// per change of hovered button, not every frame.
    /// </summary>
    private string lastToolTip;
    public Vector2 creditsMenuSize;
    public Vector2 creditsScrollPosition;
    public float creditsScrollSpeed;
    public Rect creditsMenuScrollViewRect;
    public Rect creditsMenuScrollViewInsideRect;
    public Rect creditsMenuLabelRect;
    public Rect creditsMenuButtonRect;
    public Vector2 helpMenuSize;
    public Rect helpMenuLabelRect;
    public Rect helpMenuButtonRect;
    public Texture helpTextureControls;
    public Texture helpTextureGameplay;
    /// <summary>
    /// 0 shows the controls page, 1 the gameplay page, and reaching 2 leaves the help menu.
    /// </summary>
    private int helpMenuIndex;
    public Vector2 highscoreMenuSize;
    public Vector2 highscorePlacer;
    /// <summary>
    /// Column edges of the highscore table in window units: the first column runs from x to y, the
    /// second from y to z, and the third from z to w.
    /// </summary>
    public Vector4 highscoreTableSpacing;
    public float spacer2;
    public int highscoreMaxNameLength;
    public Color overlayColor;
    public Texture overlayTexture;
    public Rect backButtonRect;
    /// <summary>
    /// Index of the leaderboard on show, from 0 to 3. Language.difficultyTexts uses it for the
    /// header and SteamPlugin uses it for the request.
    /// </summary>
    public int steamHighScoreMenu;

    public FLMenu()
    {
        isMainMenu = false;
        storyIndex = 0;
        storyTimer = 0;
        storyTime = 5;
        logoTime = 5;
        mainMenuRect = new Rect(60, 60, 160, 256);
        mainMenuSpacer = 10;
        ingameMenuSize = new Vector2(430, 370);
        ingameMenuSpacer = 10;
        optionsMenuSize = new Vector2(310, 380);
        optionsMenuSpacer = 0;
        optionsMenuSliderWidth = 128;
        difficultyMenuSize = new Vector2(310, 380);
        difficultyMenuSpacer = 10;
        introLogoSize = new Vector2(489, 140);
        menuState = MenuState.MainMenu;
        wobbleMouseMultiplier = 10;
        wobbleMouseMargin = 10;
        wobbleMouseDecay = 1;
        wobbleTimeMultiplier = 1;
        wobbleTimeAmplitude = 5;
        wobbleVector = Vector2.zero;
        meuk = 0;
        lastToolTip = string.Empty;
        creditsMenuSize = new Vector2(1000, 800);
        creditsScrollPosition = Vector2.zero;
        creditsScrollSpeed = 4;
        creditsMenuScrollViewRect = new Rect(20, 20, 960, 680);
        creditsMenuScrollViewInsideRect = new Rect(0, 0, 960, 2000);
        creditsMenuLabelRect = new Rect(0, 0, 960, 2000);
        creditsMenuButtonRect = new Rect(760, 720, 200, 40);
        helpMenuSize = new Vector2(1000, 800);
        helpMenuLabelRect = new Rect(40, 0, 920, 800);
        helpMenuButtonRect = new Rect(760, 720, 200, 20);
        helpMenuIndex = 0;
        highscoreMenuSize = new Vector2(1000, 800);
        // x is the top edge of the highscore banner in window units, and y is the scale applied to
        // its pixel size.
        highscorePlacer = new Vector2(-44, 1.25f);
        highscoreTableSpacing = new Vector4(45, 570, 988, 1000);
        spacer2 = 10;
        highscoreMaxNameLength = 16;
        overlayColor = new Color(0.5f, 0.5f, 0.5f, 0.5f);
        backButtonRect = new Rect(810, 600, 170, 32);
        steamHighScoreMenu = 0;
    }

    /// <summary>
    /// All menus are laid out for a screen 1024 units tall and scaled by Screen.height / 1024. For
    /// example, at 768 pixels high every unit becomes 0.75 pixels.
    /// </summary>
    private static float virtualHeight = 1024f;
    /// <summary>
    /// Each entry pairs a button label with its boxed difficulty value. The difficulty menu draws
    /// the entries in this order.
    /// </summary>
    private static object[][] difficulties = new object[][]
    {
        new object[]{"BOOTCAMP",Persistent.DIFF_BOOTCAMP},
        new object[]{"EASY",Persistent.DIFF_EASY},
        new object[]{"MEDIUM",Persistent.DIFF_MEDIUM},
        new object[]{"HARD",Persistent.DIFF_HARD},
        new object[]{"VETERAN",Persistent.DIFF_VETERAN}
    };

    public void Awake()
    {
        // The scene name is the only thing that tells the main menu apart from the in-game pause
        // menu.
        isMainMenu = Application.loadedLevelName == "Menu";
        // The wobble transform is needed only in the menu scene. All other assignments are checked
        // in both scenes, and the first missing one stops Awake with an exception.
        if (isMainMenu && !wobbleTransform) throw new Exception("Please assign thiswobbleTransform");
        if (!overlayTexture) throw new Exception("Please assign overlayTexture");
        if (!menuTexture) throw new Exception("Please assign menuTexture");
        if (!persistentPrefab) throw new Exception("Please assign persistentPrefab");
        if (!storyTexture1) throw new Exception("Please assign storyTexture1");
        if (!storyTexture2) throw new Exception("Please assign storyTexture2");
        if (!storyTexture3) throw new Exception("Please assign storyTexture3");
        if (!loadingTexture) throw new Exception("Please assign loadingTexture");
        if (!helpTextureControls) throw new Exception("Please assign helpTextureControls");
        if (!helpTextureGameplay) throw new Exception("Please assign helpTextureGameplay");

        storyTextures = new Texture[3]
        {   
            storyTexture1,
            storyTexture2,
            storyTexture3
        };

        if (isMainMenu) wobbleRotation = wobbleTransform.rotation;

        // Must come before the Persistent reads below, such as ingameMenu in SetMode.
        Persistent.Bootstrap(persistentPrefab);

        // Lookup by absolute hierarchy path. If nothing is found, menuBackground stays null and
        // SetMode passes null to Utils.SetEnabled.
        GameObject menu = GameObject.Find("/MenuPrefab/Menu_FBX");
        if (menu) menuBackground = menu;

        if (isMainMenu)
        {
            // Persistent.ingameMenu carries the requested start mode between scenes. For example,
            // EXIT GAME in DoIngameMenu sets it to MENUSTART_MAINMENU before loading "Menu".
            SetMode(Persistent.ingameMenu);

            Sounds.SetPlayerAudio(Camera.main.audio);
            Persistent.SetLockCursor(false);
        }

        else menuState = MenuState.IngameMenu;

        // Runs in both scenes, after the mode is set.
        Sounds.InitSounds(Sounds.SOUNDS_MENU);
    }

    /// <summary>
    /// Maps a Persistent.MENUSTART_* value to a menu state. The main menu and difficulty modes show
    /// the 3D background on white, parent the camera to the "Camera" object and start the title
    /// music. The intro hides the background on black, so the logo fades in on its own.
    /// </summary>
    private void SetMode(int mode)
    {
        if (mode == Persistent.MENUSTART_MAINMENU)
        {
            menuState = MenuState.MainMenu;
            Utils.SetEnabled(menuBackground, true);
            Camera.main.backgroundColor = Color.white;

            Camera.main.transform.parent = GameObject.Find("Camera").transform;
            StartMusic();
        }

        else if (mode == Persistent.MENUSTART_INTRO)
        {
            menuState = MenuState.Intro;
            Utils.SetEnabled(menuBackground, false);
            Camera.main.backgroundColor = Color.black;
        }

        else if (mode == Persistent.MENUSTART_DIFFMENU)
        {
            menuState = MenuState.Difficulty;
            Utils.SetEnabled(menuBackground, true);
            Camera.main.backgroundColor = Color.white;

            Camera.main.transform.parent = GameObject.Find("Camera").transform;
            StartMusic();
        }
    }

    /// <summary>
    /// Runs after every Awake, so the Persistent instance bootstrapped in Awake already exists.
    /// </summary>
    public void Start() => Persistent.GetInstance().settings.Validate();

    private void StartMusic()
    {
        MusicScript music = MusicScript.GetInstance();

        // A missing music object only logs a message; the menu still works without it.
        if (music) music.SetMode(MusicMode.TITLE, 0);
        else Debug.Log("music is not present!");
    }

    /// <summary>
    /// Waiting one frame lets the current frame, whose OnGUI draws the loading screen, finish
    /// before the blocking scene load.
    /// </summary>
    public IEnumerator NextLevelCoroutine()
    {
        yield return null;
        Application.LoadLevel("Game");
    }

    public void Update()
    {
        MenuState state = menuState;

        if (state == MenuState.MainMenu)
        {
            if (wobbleTransform)
            {
                // Vertical mouse movement pushes the tilt, clamped to ±wobbleMouseMargin degrees
                // (±10 by default).
                wobbleVector.x = Mathf.Clamp((Input.GetAxis("Mouse Y") * wobbleMouseMultiplier) + wobbleVector.x, wobbleMouseMargin * -1, wobbleMouseMargin);
                // Exponential decay back to level. With a decay of 1 at 50 fps, the tilt keeps 1 -
                // 0.02 = 98% of its value each frame.
                wobbleVector.x = wobbleVector.x * (1 - (Time.deltaTime * wobbleMouseDecay));

                // Independent roll oscillation of ±wobbleTimeAmplitude degrees (5 by default),
                // with a period of 2π / wobbleTimeMultiplier seconds.
                wobbleVector.y = Mathf.Sin(Time.time * wobbleTimeMultiplier) * wobbleTimeAmplitude;

                Quaternion quat = Quaternion.Euler(wobbleVector.x, 0, wobbleVector.y);
                wobbleTransform.rotation = quat * wobbleRotation;
            }
        }

        else if (state == MenuState.Intro)
        {
            // The exact zero check holds only on the first intro frame, because the timer is
            // increased right after, so the intro sound plays once.
            if (storyTimer == 0) Sounds.PlayerPlay("SakariIntro", Sounds.VOLUME_INTRO);

            storyTimer = storyTimer + Time.deltaTime;
            // The intro ends after logoTime seconds, or on a click once more than half a second
            // has passed since startup.
            if (storyTimer > logoTime || (Input.GetButtonDown("Fire1") && Time.time > 0.5f))
            {
                SetMode(Persistent.MENUSTART_MAINMENU);
                StartMusic();
            }
        }

        else if (state == MenuState.Story)
        {
            storyTimer = storyTimer + Time.deltaTime;
            // Each slide lasts storyTime seconds or until a click. After the third slide the index
            // reaches 3, the loading screen takes over and the next scene loads.
            if (storyTimer > storyTime || Input.GetButtonDown("Fire1"))
            {
                storyIndex = storyIndex + 1;
                storyTimer = 0;

                if (storyIndex > 2) StartCoroutine(NextLevelCoroutine());
            }
        }
    }

    private static void SetMatrix(Vector2 offset, Vector2 scale)
    {
        // Every later GUI call in this OnGUI pass is scaled by scale and moved by offset, so the
        // windows can be laid out in virtual units starting at (0, 0).
        GUI.matrix = Matrix4x4.TRS(new Vector3(offset.x, offset.y, 0), Quaternion.identity, new Vector3(scale.x, scale.y, 1));
    }

    private void UpdateMouseOver()
    {
        // Only checked on Repaint, so the comparison runs once per frame instead of once per
        // event.
        if (Event.current.type == EventType.Repaint && GUI.tooltip != lastToolTip)
        {
            // Moving off all buttons clears the tooltip without a sound. Moving onto any button
            // plays the hover sound.
            if (GUI.tooltip != string.Empty) Sounds.PlayerPlay("MouseOver", Sounds.VOLUME_MENU_MOUSEOVER);
            lastToolTip = GUI.tooltip;
        }
    }

    public void OnGUI()
    {
        GUI.skin = guiSkin;
        Persistent persistent;

        if (Event.current.type == EventType.Repaint)
        {
            persistent = Persistent.GetInstance();

            persistent.RenderMouseCursor();

            if (isMainMenu) persistent.DrawVignette();
        }

        // The state's enum value becomes the GUI window id, so each menu state gets its own
        // window.
        int id = (int)menuState;
        Vector2 scaleVector = new Vector2(Screen.height / virtualHeight, Screen.height / virtualHeight);

        MenuState state = menuState;

        if (state == MenuState.MainMenu)
        {
            // Pins the main menu to the right edge and centres it vertically. For example, on a
            // 1024x768 screen with scale 0.75 the offset is (1024 - 0.75·220, (768 - 0.75·256)/2)
            // = (859, 288), so mainMenuRect.x acts as the right margin.
            SetMatrix(new Vector2(Screen.width - (scaleVector.x * (mainMenuRect.width + mainMenuRect.x)), (Screen.height - (scaleVector.y * mainMenuRect.height)) / 2), scaleVector);
            GUI.Window(id, new Rect(0, 0, mainMenuRect.width, mainMenuRect.height), windowId => DoMainMenu(), string.Empty, GUI.skin.GetStyle("windowmain"));
        }

        else if (state == MenuState.Help)
        {
            // Same centring as the other windows: half of the screen left over after scaling the
            // window size.
            SetMatrix(new Vector2(0.5f * (Screen.width - (scaleVector.x * helpMenuSize.x)), 0.5f * (Screen.height - (scaleVector.y * helpMenuSize.y))), scaleVector);
            string title = helpMenuIndex == 0 ? "CONTROLS" : "GAMEPLAY";
            GUI.Window(id, new Rect(0, 0, helpMenuSize.x, helpMenuSize.y), windowId => DoHelpMenu(), title, GUI.skin.GetStyle("window"));
        }

        else if (state == MenuState.Options)
        {
            SetMatrix(new Vector2(0.5f * (Screen.width - (scaleVector.x * optionsMenuSize.x)), 0.5f * (Screen.height - (scaleVector.y * optionsMenuSize.y))), scaleVector);
            GUI.Window(id, new Rect(0, 0, optionsMenuSize.x, optionsMenuSize.y), windowId => DoOptionsMenu(), "OPTIONS", GUI.skin.GetStyle("window"));
        }

        else if (state == MenuState.Credits)
        {
            SetMatrix(new Vector2(0.5f * (Screen.width - (scaleVector.x * creditsMenuSize.x)), 0.5f * (Screen.height - (scaleVector.y * creditsMenuSize.y))), scaleVector);
            GUI.Window(id, new Rect(0, 0, creditsMenuSize.x, creditsMenuSize.y), windowId => DoCreditsMenu(), "CREDITS", GUI.skin.GetStyle("window"));
        }

        else if (state == MenuState.Highscore)
        {
            SetMatrix(new Vector2(0.5f * (Screen.width - (scaleVector.x * highscoreMenuSize.x)), 0.5f * (Screen.height - (scaleVector.y * highscoreMenuSize.y))), scaleVector);
            // Without Steam no highscore window is drawn in this state. The HIGHSCORES button only
            // appears when useSteam is set.
            if (Persistent.useSteam) GUI.Window(id, new Rect(0, 0, highscoreMenuSize.x, highscoreMenuSize.y), windowId => DoHighscoreMenuSteam(), string.Empty, GUI.skin.GetStyle("window"));
        }

        else if (state == MenuState.Difficulty)
        {
            SetMatrix(new Vector2(0.5f * (Screen.width - (scaleVector.x * difficultyMenuSize.x)), 0.5f * (Screen.height - (scaleVector.y * difficultyMenuSize.y))), scaleVector);
            GUI.Window(id, new Rect(0, 0, difficultyMenuSize.x, difficultyMenuSize.y), windowId => DoDifficultyMenu(), string.Empty, GUI.skin.GetStyle("window"));
        }

        else if (state == MenuState.IngameMenu)
        {
            SetMatrix(new Vector2(0.5f * (Screen.width - (scaleVector.x * ingameMenuSize.x)), 0.5f * (Screen.height - (scaleVector.y * ingameMenuSize.y))), scaleVector);
            GUI.Window(id, new Rect(0, 0, ingameMenuSize.x, ingameMenuSize.y), windowId => DoIngameMenu(), string.Empty, GUI.skin.GetStyle("window"));
        }

        else if (state == MenuState.Story) ShowStory();

        else if (state == MenuState.Intro) ShowIntro();
    }

    private static void PlaySelectSound() => Sounds.PlayerPlay("Select", Sounds.VOLUME_MENU_SELECT);

    /// <summary>
    /// All menu changes go through here. Going to Difficulty, which only START GAME does, plays the
    /// start sound instead of the select sound.
    /// </summary>
    private void SelectMenu(MenuState state)
    {
        menuState = state;
        if (state == MenuState.Difficulty) Sounds.PlayerPlayOneShot("StartGame", Sounds.VOLUME_MENU_STARTGAME);
        else PlaySelectSound();
        // The story slides are drawn full screen over a white background, so the camera is
        // unparented and the 3D menu background is hidden.
        if (state == MenuState.Story)
        {
            Camera.main.transform.parent = null;
            Camera.main.backgroundColor = Color.white;
            Utils.SetEnabled(menuBackground, false);
        }
    }

    /// <summary>
    /// The text is also used as the tooltip. UpdateMouseOver relies on this to notice the pointer
    /// moving between buttons.
    /// </summary>
    private static GUIContent CreateContent(string text) => new GUIContent(text, text);

    public void DoMainMenu()
    {
        GUILayout.BeginVertical();

        BeginX();
        if (GUILayout.Button(CreateContent("START GAME"))) SelectMenu(MenuState.Difficulty);
        EndX();

        GUILayout.Space(mainMenuSpacer);

        BeginX();
        if (GUILayout.Button(CreateContent("HELP")))
        {
            helpMenuIndex = 0;
            SelectMenu(MenuState.Help);
        }
        EndX();

        GUILayout.Space(mainMenuSpacer);

        BeginX();
        if (GUILayout.Button(CreateContent("OPTIONS"))) SelectMenu(MenuState.Options);
        EndX();

        GUILayout.Space(mainMenuSpacer);

        BeginX();
        if (GUILayout.Button(CreateContent("CREDITS"))) SelectMenu(MenuState.Credits);
        EndX();

        GUILayout.Space(mainMenuSpacer);

        // The highscores are Steam's leaderboards, so without Steam there is nothing to show.
        if (Persistent.useSteam)
        {
            BeginX();
            if (GUILayout.Button(CreateContent("HIGHSCORES")))
            {
                SteamPlugin.RequestLeaderboard(0, true);
                SelectMenu(MenuState.Highscore);
            }
            EndX();

            GUILayout.Space(mainMenuSpacer);
        }

        // The EXIT button exists only when isStandAlone is set.
        if (Persistent.isStandAlone)
        {
            BeginX();
            if (GUILayout.Button(CreateContent("EXIT"))) Persistent.CleanExit();
            EndX();
        }

        GUILayout.EndVertical();

        UpdateMouseOver();
    }

    public void DoDifficultyMenu()
    {
        GUILayout.BeginVertical();

        foreach (object[] arr in difficulties)
        {
            BeginX();
            if (GUILayout.Button(CreateContent((string)arr[0])))
            {
                object diff = arr[1];
                // object.Equals compares the boxed values. An == between two object references
                // would compare identities instead.
                if (Equals(diff, Persistent.DIFF_BOOTCAMP))
                {
                    Persistent.difficulty = Persistent.DIFF_BOOTCAMP;
                    SelectMenu(MenuState.Story);
                    // Bootcamp skips the slides. With storyIndex 3 ShowStory draws the loading
                    // screen at once, and a timer above storyTime makes the next Update increase
                    // the index and start the scene load.
                    storyIndex = 3;
                    storyTimer = storyTime + 1;
                }

                else
                {
                    Persistent.difficulty = (int)diff;
                    SelectMenu(MenuState.Story);
                    // Every other difficulty starts at the first slide with a fresh timer.
                    storyIndex = 0;
                    storyTimer = 0;
                }
            }
            EndX();
            GUILayout.Space(difficultyMenuSpacer);
        }

        BeginX();
        if (GUILayout.Button(CreateContent("BACK"))) SelectMenu(isMainMenu ? MenuState.MainMenu : MenuState.IngameMenu);
        EndX();

        GUILayout.EndVertical();

        UpdateMouseOver();
    }

    /// <summary>
    /// BeginX and EndX put flexible space on both sides of a row, which centres the controls
    /// between them. Every BeginX must be matched by an EndX.
    /// </summary>
    private static void BeginX()
    {
        GUILayout.BeginHorizontal();
        GUILayout.FlexibleSpace();
    }

    private static void EndX()
    {
        GUILayout.FlexibleSpace();
        GUILayout.EndHorizontal();
    }

    public void DoOptionsMenu()
    {
        GUILayout.BeginVertical();

        Persistent persistent = Persistent.GetInstance();
        Settings s = persistent.settings;
        // This is the skin's shared Label style, so the alignment set here stays in effect for
        // other labels. That is why the credits menu and DrawText set their own alignment before
        // drawing.
        GUIStyle style = GUI.skin.GetStyle("Label");
        style.alignment = TextAnchor.MiddleCenter;
        GUILayoutOption option = GUILayout.Width(optionsMenuSliderWidth);

        GUILayout.Label("SFX Volume", style);
        BeginX();
        float previous = s.sfxVolume;
        // The SFX slider stops at 0.01, while the music slider below can reach 0.
        s.sfxVolume = GUILayout.HorizontalSlider(s.sfxVolume, 0.01f, 1.0f, option);
        // Validation runs only when a slider actually moved, not on every GUI event.
        if (previous != s.sfxVolume) s.ValidateSFXVolume();
        EndX();

        GUILayout.Space(optionsMenuSpacer);

        GUILayout.Label("Music Volume", style);
        BeginX();
        float newMusicVol = GUILayout.HorizontalSlider(s.musicVolume, 0.0f, 1.0f, option);
        if (newMusicVol != s.musicVolume)
        {
            s.musicVolume = newMusicVol;
            s.ValidateMusicVolume();
        }
        EndX();

        GUILayout.Space(optionsMenuSpacer);

        GUILayout.Label("Horizontal Mouse Sensitivity", style);
        BeginX();
        // The sensitivity sliders are stored as they are, without a validate call.
        s.mouseSensX = GUILayout.HorizontalSlider(s.mouseSensX, 0.3f, 1.0f, option);
        EndX();

        GUILayout.Space(optionsMenuSpacer);

        GUILayout.Label("Vertical Mouse Sensitivity", style);
        BeginX();
        s.mouseSensY = GUILayout.HorizontalSlider(s.mouseSensY, 0.3f, 1.0f, option);
        EndX();

        BeginX();
        bool previousInverted = s.mouseInvertedY;
        s.mouseInvertedY = GUILayout.Toggle(s.mouseInvertedY, "Invert Vertical Mouse Movement");
        // The Toggle returns the new state, so comparing it with the old value detects a click and
        // plays the select sound.
        if (previousInverted != s.mouseInvertedY) PlaySelectSound();
        EndX();

        GUILayout.Space(optionsMenuSpacer);

        GUILayout.BeginHorizontal();
        GUILayout.FlexibleSpace();

        if (GUILayout.Button(CreateContent("Restore Defaults")))
        {
            PlaySelectSound();
            // Swaps in a fresh Settings object and validates it. These defaults are saved only
            // when Back is pressed.
            persistent.settings = new Settings();
            persistent.settings.Validate();
        }

        if (GUILayout.Button(CreateContent("Back")))
        {
            SelectMenu(isMainMenu ? MenuState.MainMenu : MenuState.IngameMenu);
            // Settings reach storage only through this Back button.
            persistent.SaveSettings();
        }

        GUILayout.EndHorizontal();

        GUILayout.EndVertical();

        UpdateMouseOver();
    }

    public void DoCreditsMenu()
    {
        GUIStyle style = GUI.skin.GetStyle("Label");
        style.alignment = TextAnchor.UpperCenter;

        creditsScrollPosition = GUI.BeginScrollView(creditsMenuScrollViewRect, creditsScrollPosition, creditsMenuScrollViewInsideRect, false, false);
        GUI.Label(creditsMenuLabelRect, "\n\n\n\n\n\n\n\n\n\n\nThank you for playing our game\n\nProgramming\nJordan Vale\n\nArtwork/Animation\nRobin Ashby\n\nGameplay/Level Design\nCasey Thorn\n\nMarketing/Management\nMorgan Reed\n\nMusic/SoundFX\nTaylor Quinn\n\nSpecial Thanks to:\nJamie Vale\nAlex Stone\nSam Ward\n\nOur family and friends who have supported us\n\nThe Blender Foundation\nwww.blender.org\n\n\nWe care about your opinion!\n Post your thoughts about the game on www.game-site.example ");
        GUI.EndScrollView();
        // The scroll position is advanced after the scroll view is drawn, once a frame on the
        // repaint, so the credits creep upward by creditsScrollSpeed units per second.
        // BeginScrollView clamps the position to the content height of 2000.
        if (Event.current.type == EventType.Repaint) creditsScrollPosition.y = creditsScrollPosition.y + (Time.deltaTime * creditsScrollSpeed);

        if (GUI.Button(creditsMenuButtonRect, CreateContent("Back"))) SelectMenu(isMainMenu ? MenuState.MainMenu : MenuState.IngameMenu);

        UpdateMouseOver();
    }

    public void DoHelpMenu()
    {
        // helpMenuIndex is 0 or 1 here; it reaches 2 only in the same call that leaves this menu.
        Texture texture = helpMenuIndex == 0 ? helpTextureControls : helpTextureGameplay;
        GUI.Label(helpMenuLabelRect, texture);

        if (GUI.Button(helpMenuButtonRect, CreateContent("Next")))
        {
            helpMenuIndex = helpMenuIndex + 1;
            // Two pages: the first Next goes from controls to gameplay, and the second returns to
            // the menu this one was opened from.
            if (helpMenuIndex == 2) SelectMenu(isMainMenu ? MenuState.MainMenu : MenuState.IngameMenu);
            else PlaySelectSound();
        }

        UpdateMouseOver();
    }

    /// <summary>
    /// Changes the alignment of the shared Label style, and the change outlasts this call.
    /// </summary>
    public void DrawText(Rect rect, string text, TextAnchor textAnchor)
    {
        GUIStyle style = GUI.skin.GetStyle("Label");
        style.alignment = textAnchor;
        GUI.Label(rect, text, style);
    }

    public void DoHighscoreMenuSteam()
    {
        // Converts the banner's UV size into pixels of a 1024-wide texture and scales it by
        // highscorePlacer.y. The next line then centres it on the window's middle.
        Rect imgRect = new Rect(
            highscoreMenuSize.x / 2,
            highscorePlacer.x,
            highscorePlacer.y * FLScore.highscoreUV.width * 1024,
            highscorePlacer.y * FLScore.highscoreUV.height * 1024);

        imgRect.x -= 0.5f * imgRect.width;
        // overlayColor tints the texture as it is drawn.
        Graphics.DrawTexture(imgRect, overlayTexture, FLScore.highscoreUV, 0, 0, 0, 0, overlayColor);

        GUIStyle style = GUI.skin.GetStyle("Label");
        float offset = imgRect.y + imgRect.height + spacer2;

        // Despite their names, nameRect shows the rank in the first column and positionRect the
        // name in the second. With the default spacing the columns are 525, 418 and 12 units wide,
        // and the score is right-aligned to edge w.
        Rect nameRect = new Rect(highscoreTableSpacing.x, offset, highscoreTableSpacing.y - highscoreTableSpacing.x, style.lineHeight + spacer2);
        Rect positionRect = new Rect(highscoreTableSpacing.y, offset, highscoreTableSpacing.z - highscoreTableSpacing.y, style.lineHeight + spacer2);
        Rect scoreRect = new Rect(highscoreTableSpacing.z, offset, highscoreTableSpacing.w - highscoreTableSpacing.z, style.lineHeight + spacer2);
        // The header covers all columns and is given three spacers of height to set it apart from
        // the rows.
        Rect headerRect = new Rect(highscoreTableSpacing.x, offset, highscoreTableSpacing.w - highscoreTableSpacing.x, style.lineHeight + 3 * spacer2);

        DrawText(headerRect, Language.difficultyTexts[steamHighScoreMenu], TextAnchor.UpperCenter);

        offset += headerRect.height;
        // After the title is drawn, the header rect shrinks to one row and is reused for the
        // status message.
        headerRect.height = style.lineHeight + spacer2;
        nameRect.y = positionRect.y = scoreRect.y = headerRect.y = offset;

        var leaderboard = SteamPlugin.GetLeaderboard(steamHighScoreMenu);

        // A missing board or any of the three loading states shows the waiting text. The board is
        // requested again each time Next is pressed.
        if (leaderboard == null || leaderboard.state == SteamPlugin.LBS_INIT || leaderboard.state == SteamPlugin.LBS_LOADING_BOARD || leaderboard.state == SteamPlugin.LBS_LOADING_ENTRIES)
        {
            DrawText(headerRect, "Retrieving scoreboard data", TextAnchor.MiddleCenter);
        }

        else if (leaderboard.state == SteamPlugin.LBS_DONE)
        {
            // Each entry moves all three column rects down by one row height (lineHeight +
            // spacer2).
            for (int i = 0; i < leaderboard.entryCount; i++)
            {
                LeaderboardEntry entry = leaderboard.entries[i];
                DrawText(nameRect, string.Empty + entry.GetPosition(), TextAnchor.UpperLeft);
                DrawText(positionRect, entry.GetName(), TextAnchor.UpperLeft);
                DrawText(scoreRect, string.Empty + entry.GetScore(), TextAnchor.UpperRight);

                offset += nameRect.height;
                nameRect.y = positionRect.y = scoreRect.y = offset;
            }
        }

        else if (leaderboard.state == SteamPlugin.LBS_ERROR) DrawText(nameRect, "Error retrieving data", TextAnchor.MiddleCenter);

        if (GUI.Button(backButtonRect, CreateContent("Next")))
        {
            steamHighScoreMenu = steamHighScoreMenu + 1;
            // Pages through boards 0 to 3. After the fourth, the index resets to 0, so the next
            // visit starts at the first board, and the menu closes.
            if (steamHighScoreMenu > 3)
            {
                steamHighScoreMenu = 0;
                SelectMenu(isMainMenu ? MenuState.MainMenu : MenuState.IngameMenu);
            }
            else SteamPlugin.RequestLeaderboard(steamHighScoreMenu, true);
        }

        UpdateMouseOver();
    }

    public void DoIngameMenu()
    {
        FLSystem system = null;

        GUILayout.BeginVertical();

        BeginX();
        if (GUILayout.Button(CreateContent("RESUME GAME")))
        {
            PlaySelectSound();
            system = FLSystem.GetInstance();
            // If FLSystem has no instance, RESUME only plays the sound.
            if (system) system.StopIngameMenu();
        }
        EndX();

        GUILayout.Space(ingameMenuSpacer);

        BeginX();
        if (GUILayout.Button(CreateContent("HELP")))
        {
            helpMenuIndex = 0;
            SelectMenu(MenuState.Help);
        }
        EndX();

        GUILayout.Space(ingameMenuSpacer);

        BeginX();
        if (GUILayout.Button(CreateContent("OPTIONS"))) SelectMenu(MenuState.Options);
        EndX();

        GUILayout.Space(ingameMenuSpacer);

        BeginX();
        if (GUILayout.Button(CreateContent("EXIT GAME")))
        {
            system = FLSystem.GetInstance();
            if (system)
            {
                system.StopIngameMenu();
                system.Terminate();
                // Tells the menu scene's Awake to open the main menu instead of the intro or
                // difficulty menu.
                Persistent.ingameMenu = Persistent.MENUSTART_MAINMENU;
                Application.LoadLevel("Menu");
            }
        }
        EndX();

        GUILayout.EndVertical();

        UpdateMouseOver();
    }

    public void ShowStory()
    {
        if (storyIndex <= 2)
        {
            // The slides are 1024x640, a ratio of 1.6. Comparing this with the screen's ratio
            // picks pillarboxing, letterboxing or a full-screen fit.
            float screenRatio = (float)Screen.width / Screen.height;
            float imageRatio = 1024.0f / 640.0f;
            float ratio = imageRatio / screenRatio;

            Rect rect = new Rect(0, 0, Screen.width, Screen.height);
            if (ratio < 1.0f)
            {
                // A screen wider than 1.6 is pillarboxed. For example, at 1920x1080 the ratio is
                // 1.6/1.778 = 0.9, so 192 px of width is removed and the image is drawn 1728 px
                // wide from x = 96.
                float w = (1.0f - ratio) * Screen.width;
                rect.x = 0.5f * w;
                rect.width -= w;
            }
            else if (ratio > 1.0f)
            {
                // A screen narrower than 1.6 is letterboxed. For example, at 1280x1024 the ratio
                // is 1.6/1.25 = 1.28, so the image is 1024/1.28 = 800 px high and 224 px of height
                // is removed, split between top and bottom.
                float h = (1.0f - 1.0f / ratio) * Screen.height;
                rect.y = 0.5f * h;
                rect.height -= h;
            }

            Graphics.DrawTexture(rect, storyTextures[storyIndex], Utils.UVRect1024(0, 0, 1024, 640), 0, 0, 0, 0);

           }
        else
        {
            // Picks one cell of a 4x4 grid in the loading texture. Cell 13 gives u = (13 % 4)·0.25
            // = 0.25 and v = 0.75 - 3·0.25 = 0, with V counted from the bottom.
            int loadingCell = 13;
            Rect cellUV = new Rect((loadingCell % 4) * 0.25f, 0.75f - (loadingCell / 4) * 0.25f, 0.25f, 0.25f);

            // The loading icon is a square one eighth of the screen height, for example 128 px on
            // a 1024-high screen, centred on the screen.
            float s = 0.125f * Screen.height;

            Rect rect = new Rect(0.5f * (Screen.width - s), 0.5f * (Screen.height - s), s, s);
            Graphics.DrawTexture(rect, loadingTexture, cellUV, 0, 0, 0, 0);

            // Moves to the icon's horizontal centre and 80% down the screen. Half the text width
            // is subtracted below so the label is centred under the icon.
            rect.x = rect.x + (0.5f * s);
            rect.y = 0.8f * Screen.height;

            if (storyIndex > 2)
            {
                GUIStyle style = GUI.skin.GetStyle("Label");

                string text = "Loading...";
                Vector2 size = style.CalcScreenSize(style.CalcSize(new GUIContent(text)));

                Color tempColor = style.normal.textColor;
                // The shared Label style is turned black for this label and set back to its old
                // colour afterwards, so other labels keep their colour.
                style.normal.textColor = Color.black;
                rect.x -= 0.5f * size.x;
                rect.width = size.x;
                rect.height = size.y;
                GUI.Label(rect, text);
                style.normal.textColor = tempColor;
            }
        }
    }

    public void ShowIntro()
    {
        // The logo appears 0.2 s into the intro and is scaled and centred like the menus.
        if (storyTimer > 0.2f)
        {
            float scale = Screen.height / virtualHeight;
            Vector2 size = scale * introLogoSize;

            Rect rect = new Rect(0.5f * (Screen.width - size.x), 0.5f * (Screen.height - size.y), size.x, size.y);

            Color c = new Color(0.5f, 0.5f, 0.5f, 0);
            float pct = (storyTimer / logoTime);

            // An ease-out fade: alpha = 1 - (1 - t)². For example, 2.5 s into a 5 s logoTime gives
            // t = 0.5 and alpha = 0.75, and the fade reaches full opacity at logoTime.
            c.a = 1 - (1 - pct) * (1 - pct);

            Graphics.DrawTexture(rect, menuTexture, Utils.UVRect1024(466, 820, 489, 140), 0, 0, 0, 0, c);
        }
    }

    public void Main()
    {
    }
}
