// The engine's host part, which this project does not have: builds the game's scenes in code,
// with blank placeholder textures and clips, starts one, and feeds the game typed commands, one
// a line, printing what the game prints.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;

public static class Program {
	/// <summary>
	/// Each name's position is its Persistent difficulty value, from DIFF_BOOTCAMP 0 to
	/// DIFF_VETERAN 4, so Start turns a typed name into the value with Array.IndexOf.
	/// </summary>
	private static string[] difficulties = { "BOOTCAMP", "EASY", "MEDIUM", "HARD", "VETERAN" };
	// The Game scene's prefabs that "spawn" places
	public static GameObject rocketPrefab, bomberPrefab;

	public static void Main(string[] args) {
		Host.output = Console.WriteLine;
		// The data folder is GAME_DATA when that variable is set, else game-data under the user's
		// local application data folder.
		Host.Reset(Environment.GetEnvironmentVariable("GAME_DATA") ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "game-data"));
		// Scenes are registered before Start, because Start ends with Host.Load of a scene by its
		// name.
		Register();
		Start(args);
		string line;
		// Runs until the game sets Host.quit or standard input ends; Command gets each line
		// trimmed, so leading spaces never reach its split.
		while (!Host.quit && (line = Console.ReadLine()) != null)
			Command(line.Trim());
	}

	public static void Register() {
		// The Menu builder is wrapped so the main menu gets its own object and main true; Game
		// builds the in-game menu through the same Menu method with main false.
		Host.Register("Menu", () => Menu(new GameObject("Menu"), true));
		Host.Register("Game", Game);
		Host.Register("Score", Score);
		Host.Register("Cutscene", Cutscene);
		Host.Register("Bones", Bones);
	}

	// SCENE; Game takes a difficulty, Score the round: won|lost score time civilians killchain chickens.
	public static void Start(string[] args) {
		string scene = args.Length > 0 ? args[0] : "Menu";
		// The name is upper-cased first, so veteran, Veteran and VETERAN all give 4.
		if (scene == "Game" && args.Length > 1)
			Persistent.difficulty = Array.IndexOf(difficulties, args[1].ToUpperInvariant());
		if (scene == "Score") {
			// Skips the scene and won/lost words, parses the rest and appends five zeros so n[0]
			// to n[4] always exist: Score won 1200 30 gives 1200, 30, 0, 0, 0, and numbers past
			// the fifth are ignored.
			int[] n = args.Skip(2).Select(int.Parse).Concat(new int[5]).ToArray();
			// Only the literal word won is a win; lost, any other word or none is a loss.
			Persistent.totalScore = new TotalScore { hasWon = args.Length > 1 && args[1] == "won", roundScore = n[0], timeLeft = n[1], civiliansLeft = n[2], maxKillchain = n[3], chickens = n[4] };
		}
		// Loads last, after the statics above are set, so the loaded scene sees the chosen
		// difficulty and round.
		Host.Load(scene);
	}

	public static void Command(string line) {
		// Splits on single spaces; arguments are read by position, in the order the usage line
		// gives.
		string[] w = line.Split(' ');
		switch (w[0]) {
			case "": break;
			case "wait": Host.Run(Number(w[1])); break;
			case "click":
				// Substring(6) drops click and its space and keeps the rest whole, inner spaces
				// included: click Start Game looks for Start Game.
				if (!Host.Click(line.Substring(6)))
					Console.WriteLine("nothing on the screen shows " + line.Substring(6));
				break;
			case "slider": Host.SetSlider(int.Parse(w[1]), Number(w[2])); break;
			case "press": Host.Press(w[1]); break;
			// The value comes first and the axis is every later word joined again, so names with
			// spaces work: hold -1 Mouse ScrollWheel holds that axis at -1.
			case "hold": Host.Hold(string.Join(" ", w.Skip(2)), Number(w[1])); break;
			case "look": Look(); break;
			case "spawn":
				Vector3 at = new Vector3(Number(w[2]), Number(w[3]), Number(w[4]));
				// The rocket starts 10 units above the point and its prefab's downward velocity
				// sends it toward it; any kind other than rocket gives a bomber at the point. Both
				// prefabs are set only by the Game builder.
				if (w[1] == "rocket")
					UnityEngine.Object.Instantiate(rocketPrefab, at + Vector3.up * 10, Quaternion.identity);
				else
					UnityEngine.Object.Instantiate(bomberPrefab, at, Quaternion.identity);
				break;
			default:
				Console.WriteLine("commands: wait SECONDS, click TEXT, slider N VALUE, press BUTTON, hold VALUE AXIS, look, spawn rocket|bomber X Y Z");
				break;
		}
	}

	/// <summary>
	/// Uses the invariant culture, so the decimal mark is always a dot whatever the machine's
	/// locale.
	/// </summary>
	private static float Number(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

	// The screen, and where the camera looks.
	private static void Look() {
		// Entries of several lines get the marker on each of their lines.
		foreach (string line in Host.screen)
			Console.WriteLine("  | " + line.Replace("\n", "\n  | "));
		Camera cam = Camera.main;
		if (!cam)
			return;
		// The facing is the camera's local forward axis turned into world space by its rotation.
		Console.WriteLine("  camera at " + cam.transform.position + " facing " + (cam.transform.rotation * Vector3.forward));
		// One line for each enabled CameraScript, so in the Cutscene scene it shows which shots
		// are running.
		foreach (CameraScript shot in cam.GetComponents(typeof(CameraScript)))
			if (shot.enabled)
				Console.WriteLine("  camera script: " + shot.action);
	}

	private static Texture Tex(string name) { return new Texture { name = name }; }

	/// <summary>
	/// A silent mono clip at 44100 samples a second, so its length matches seconds: 0.2 gives 8820
	/// samples.
	/// </summary>
	private static AudioClip Clip(string name, float seconds) { return AudioClip.Create(name, (int)(seconds * 44100), 1, 44100, false); }

	private static AnimationClip Anim(float seconds) { return new AnimationClip { length = seconds }; }

	/// <summary>
	/// The position is set in world space after parenting, so the object lands there whatever the
	/// parent's place.
	/// </summary>
	private static GameObject Place(string name, Vector3 position, GameObject parent = null) {
		GameObject go = new GameObject(name);
		if (parent != null)
			go.transform.parent = parent.transform;
		go.transform.position = position;
		return go;
	}

	private static GameObject Prefab(GameObject go) {
		Host.MakePrefab(go);
		return go;
	}

	/// <summary>
	/// The AudioSource is needed because FLSystem.Awake hands Camera.main.audio to Sounds as the
	/// player's source.
	/// </summary>
	private static void MainCamera() {
		GameObject cam = new GameObject("Main Camera");
		cam.AddComponent<Camera>();
		cam.AddComponent<AudioSource>();
	}

	/// <summary>
	/// Sounds.InitSounds keys these clips by name, so the names must match the ones the game plays.
	/// A new prefab is built per scene, but Persistent.Bootstrap instantiates only while no
	/// instance exists.
	/// </summary>
	private static GameObject PersistentPrefab() {
		GameObject go = new GameObject("Persistent");
		Persistent persistent = go.AddComponent<Persistent>();
		persistent.cursorTexture = Tex("Cursor");
		persistent.vignetteTexture = Tex("Vignette");
		persistent.menuSounds = new[] { Clip("SakariIntro", 4), Clip("MouseOver", 0.2f), Clip("Select", 0.3f), Clip("StartGame", 1),
			Clip("ScoreCounter", 0.5f), Clip("Score_Time", 1), Clip("Score_Civilians", 1), Clip("Score_Killchain", 1), Clip("Score_Chicken", 1), Clip("Score_Final", 2) };
		go.AddComponent<AudioSource>();
		// MusicScript plays through its own object's audio, so it sits with the AudioSource.
		go.AddComponent<MusicScript>().titleMusic = Clip("TitleMusic", 120);
		return Prefab(go);
	}

	// The main menu, or in another scene the in-game menu.
	private static FLMenu Menu(GameObject go, bool main) {
		FLMenu menu = go.AddComponent<FLMenu>();
		menu.guiSkin = new GUISkin();
		menu.persistentPrefab = PersistentPrefab();
		menu.menuTexture = Tex("MenuTexture");
		menu.storyTexture1 = Tex("Story1");
		menu.storyTexture2 = Tex("Story2");
		menu.storyTexture3 = Tex("Story3");
		menu.loadingTexture = Tex("Loading");
		menu.helpTextureControls = Tex("HelpControls");
		menu.helpTextureGameplay = Tex("HelpGameplay");
		menu.overlayTexture = Tex("Overlay");
		// Only the main menu gets cameras and the menu model; the in-game menu uses the Game
		// scene's camera.
		if (main) {
			MainCamera();
			new GameObject("Camera");
			menu.wobbleTransform = new GameObject("MenuPrefab").transform;
			Place("Menu_FBX", Vector3.zero, menu.wobbleTransform.gameObject);
		}
		return menu;
	}

	/// <summary>
	/// The SphereCollider is how FLSystem.ApplySplashDamage finds the enemy, as it searches
	/// colliders with Physics.OverlapSphere.
	/// </summary>
	private static GameObject Enemy(Vector3 position, GameObject wave = null) {
		GameObject enemy = Place("Enemy", position, wave);
		enemy.AddComponent<SphereCollider>();
		enemy.AddComponent<EnemyScript>();
		return enemy;
	}

	private static GameObject Explosion(string name) {
		GameObject explosion = new GameObject(name);
		explosion.AddComponent<MeshRenderer>();
		explosion.AddComponent<ExplodeRigidBodies>();
		explosion.AddComponent<FadeOutPrefab>();
		return Prefab(explosion);
	}

	// The player at the origin, the tent up the z axis, enemies in groups of one (x -30), two
	// (x 30) and five (z -40), crates about, two waves of one enemy each.
	private static void Game() {
		MainCamera();
		// A 400 by 1 by 400 box centred at y -0.5, so its top is the plane y 0.
		Place("Ground", new Vector3(0, -0.5f, 0)).AddComponent<BoxCollider>().size = new Vector3(400, 1, 400);

		GameObject player = new GameObject("Player");
		player.AddComponent<PlayerWeaponSystem>();
		player.AddComponent<ThirdPersonController>();
		// Weapon.InitTransforms finds each model with Find on the skeleton, which searches direct
		// children only, so the weapon objects sit right under PlayerArmature.
		GameObject model = Place("PlayerCharacterFBX", Vector3.zero, player);
		Animation anim = model.AddComponent<Animation>();
		anim.AddClip(Anim(1.2f), "Pistol_Reload");
		anim.AddClip(Anim(1.5f), "Famas_Reload");
		anim.AddClip(Anim(0.1f), "Famas_Shoot");
		GameObject skeleton = Place("PlayerArmature", Vector3.zero, model);
		foreach (string weapon in PlayerWeaponSystem.weaponNames)
			Place(weapon, Vector3.zero, skeleton);

		FLSystem system = new GameObject("System").AddComponent<FLSystem>();
		system.player = player;
		system.rpgExplosionPrefab = Explosion("RPGExplosion");
		system.airraidExplosionPrefab = Explosion("AirraidExplosion");
		system.ingameMenu = Menu(new GameObject("IngameMenu"), false);
		// FLSystem.Update enables it and stops time when Cancel is pressed.
		system.ingameMenu.enabled = false;

		GameObject tent = Place("Tent", new Vector3(0, 0, 40));
		TentScript tentScript = tent.AddComponent<TentScript>();
		tentScript.ammoPrefab = Prefab(new GameObject("AmmoPickup"));
		tentScript.repairPrefab = Prefab(new GameObject("RepairPickup"));
		tentScript.ammoDropPoint = new Vector3(10, 0, 10);
		tentScript.repairDropPoint = new Vector3(-10, 0, 10);
		new GameObject("HUD").AddComponent<FLHUD>().tentTransform = tent.transform;

		GameObject[] waves = { new GameObject("Wave1"), new GameObject("Wave2") };
		foreach (GameObject wave in waves) {
			wave.AddComponent<Wave>();
			// Each wave's one enemy is a child, at x 60 for the first and x -60 for the second; it
			// is added before Prefab so the prefab includes it.
			Enemy(new Vector3(wave == waves[0] ? 60 : -60, 0.5f, 60), wave);
			Prefab(wave);
		}
		new GameObject("WaveSpawner").AddComponent<WaveSpawner>().wavePrefabs = waves;

		Enemy(new Vector3(-30, 0.5f, 0));
		Enemy(new Vector3(30, 0.5f, 0));
		Enemy(new Vector3(30, 0.5f, 3));
		// x runs -6, -3, 0, 3, 6 as i * 3 - 6 for i from 0 to 4.
		for (int i = 0; i < 5; i++)
			Enemy(new Vector3(i * 3 - 6, 0.5f, -40));
		foreach (Vector3 at in new[] { new Vector3(-3, 0.5f, -33), new Vector3(3, 0.5f, -33), new Vector3(-30, 0.5f, 30) }) {
			GameObject crate = Place("Crate", at);
			crate.AddComponent<BoxCollider>();
			crate.AddComponent<Rigidbody>();
		}

		rocketPrefab = new GameObject("Rocket");
		rocketPrefab.AddComponent<SphereCollider>().radius = 0.25f;
		rocketPrefab.AddComponent<Rigidbody>().velocity = new Vector3(0, -20, 0);
		rocketPrefab.AddComponent<RocketScript>();
		Prefab(rocketPrefab);
		bomberPrefab = new GameObject("Bomber");
		bomberPrefab.AddComponent<Animation>().clip = Anim(107 / 30f);
		bomberPrefab.AddComponent<BomberScript>();
		Prefab(bomberPrefab);
	}

	private static void Score() {
		MainCamera();
		FLScore score = new GameObject("Score").AddComponent<FLScore>();
		score.guiSkin = new GUISkin();
		score.persistentPrefab = PersistentPrefab();
		score.overlayTexture = Tex("Overlay");
		score.bucketTexture = Tex("Bucket");
	}

	// A camera that looks at the target, moves to it, moves forward, turns, then moves up.
	private static void Cutscene() {
		Transform target = Place("Target", new Vector3(0, 0, 20)).transform;
		GameObject cam = Place("Main Camera", new Vector3(0, 5, -10));
		cam.AddComponent<Camera>();
		// One CameraScript per CameraAction in the enum's order, each with a 2 second timer;
		// Rotate turns at 45 about up, MoveToTransformVector uses (0, 10, 0), the rest use speed 5
		// and forward.
		foreach (CameraAction action in Enum.GetValues(typeof(CameraAction))) {
			CameraScript shot = cam.AddComponent<CameraScript>();
			shot.action = action;
			shot.target = target;
			shot.timer = 2;
			shot.transformSpeed = action == CameraAction.Rotate ? 45 : 5;
			shot.transformVector = action == CameraAction.Rotate ? Vector3.up : (action == CameraAction.MoveToTransformVector ? new Vector3(0, 10, 0) : Vector3.forward);
		}
	}

	// Two legs, each a limb over an upper bone over the bone that ShowBoneXTransform watches; the
	// right one out of bounds.
	private static void Bones() {
		new GameObject("DebugText").AddComponent<GUIText>();
		foreach (string limb in new[] { "LeftLeg", "RightLeg" }) {
			GameObject bone = Place("Bone", Vector3.zero, Place("Upper", Vector3.zero, new GameObject(limb)));
			// Local x is -5 on the left leg and -12 on the right.
			bone.transform.localPosition = new Vector3(limb == "LeftLeg" ? -5 : -12, 0, 0);
			bone.AddComponent<ShowBoneXTransform>();
		}
	}
}
