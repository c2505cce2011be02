// Not engine API: the host's part of the engine stand-in. The example and the tests register the
// scenes, load them, run frames and feed input through it, and read the screen and the log.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;

namespace UnityEngine
{
	public static class Host {
		// Seconds a frame, before Time.timeScale.
		public const float step = 0.02f;
		public static bool quit;
		// The lines that the last Repaint pass drew, and every line printed since the last Reset.
		public static List<string> screen = new List<string>();
		public static List<string> log = new List<string>();
		// Where printed lines go as well, with the game time.
		public static Action<string> output;

		internal static double time;
		internal static bool loading;
		internal static string nextLevel;
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<Object> destroyQueue = new List<Object>();
		internal static int sliders, setSlider;
		internal static float sliderValue;

		private class Routine {
			public MonoBehaviour owner;
			public IEnumerator body;
			public int frame;
			public double until;
		}

		private static int frame;
		private static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		private static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		private static List<Routine> routines = new List<Routine>();
		private static HashSet<(Collider, Collider)> contacts = new HashSet<(Collider, Collider)>();
		private static List<string> drawing = new List<string>();
		private static string click, hover;
		private static bool clicked;

		public static void Register(string name, Action build) { scenes[name] = build; }

		// Back to a bare engine whose preferences and saved data live in dataFolder.
		public static void Reset(string dataFolder) {
			foreach (GameObject go in objects.ToArray())
				if (go.transform.parent == null) Remove(go);
			routines.Clear();
			destroyQueue.Clear();
			contacts.Clear();
			Input.axes.Clear();
			Input.pressed.Clear();
			time = frame = 0;
			Time.timeScale = 1;
			nextLevel = click = hover = null;
			quit = Screen.lockCursor = false;
			AudioListener.volume = 1;
			log.Clear();
			screen.Clear();
			Application.persistentDataPath = dataFolder;
			PlayerPrefs.Forget();
		}

		// Destroys every object not kept by DontDestroyOnLoad, builds the scene, then wakes it.
		public static void Load(string name) {
			foreach (GameObject go in objects.ToArray())
				if (go.transform.parent == null && !go.kept) Remove(go);
			Application.loadedLevelName = name;
			Print("level " + name);
			loading = true;
			try { scenes[name](); } finally { loading = false; }
			for (int i = 0; i < objects.Count; i++)
				foreach (Component c in objects[i].components.ToArray()) Awake(c);
		}

		// Takes an object and its children out of the scene: a template for Instantiate.
		public static void MakePrefab(GameObject go) {
			go.prefab = true;
			objects.Remove(go);
			foreach (Transform child in go.transform.children) MakePrefab(child.gameObject);
		}

		public static void Run(float seconds) {
			for (int i = 0; i < Math.Round(seconds / step) && !quit; i++) Frame();
		}

		// Clicks the button or toggle showing text in the next frame; false when none showed it.
		// The mouse then rests on it.
		public static bool Click(string text) {
			click = hover = text;
			clicked = false;
			Frame();
			return clicked;
		}

		// Sets the Nth slider on the screen, counted from 1, in the next frame.
		public static void SetSlider(int n, float value) {
			setSlider = n;
			sliderValue = value;
			Frame();
		}

		// Holds the button down for the next frame.
		public static void Press(string button) {
			Input.pressed.Add(button);
			Frame();
		}

		public static void Hold(string axis, float value) { Input.axes[axis] = value; }

		public static void Frame() {
			frame++;
			Time.deltaTime = step * Time.timeScale;
			time += Time.deltaTime;
			foreach (MonoBehaviour mb in Live(typeof(MonoBehaviour)))
				if (!mb.started) {
					mb.started = true;
					Call(mb, "Start");
				}
			MoveBodies();
			Each("Update");
			foreach (Animation a in Live(typeof(Animation))) a.Tick(Time.deltaTime);
			Each("LateUpdate");
			foreach (Routine r in routines.ToArray())
				if (r.owner && frame > r.frame && time >= r.until - 1e-4 && !Step(r)) routines.Remove(r);
			DrawGUI();
			Input.pressed.Clear();
			setSlider = 0;
			click = null;
			EndOfFrame();
		}

		public static void Print(string text) {
			log.Add(text);
			if (output != null) output(string.Format(CultureInfo.InvariantCulture, "[{0,7:0.00}] {1}", time, text));
		}

		internal static List<Component> Live(Type type) {
			List<Component> found = new List<Component>();
			foreach (GameObject go in objects)
				if (go.active)
					foreach (Component c in go.components)
						if (type.IsInstanceOfType(c) && (!(c is Behaviour) || ((Behaviour)c).enabled)) found.Add(c);
			return found;
		}

		internal static void Awake(Component c) {
			if (c.awoken) return;
			c.awoken = true;
			Call(c, "Awake");
		}

		// Calls the method on each script of the object.
		internal static void Send(GameObject go, string method) {
			foreach (Component c in go.components.ToArray())
				if (c is MonoBehaviour) Call(c, method);
		}

		// A script's exception is printed, and the game goes on, as in the engine.
		private static void Call(Component c, string name) {
			MethodInfo m;
			if (!methods.TryGetValue((c.GetType(), name), out m))
				methods[(c.GetType(), name)] = m = c.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
			if (m == null) return;
			try { m.Invoke(c, null); }
			catch (TargetInvocationException e) { Print(e.InnerException.GetType().Name + ": " + e.InnerException.Message); }
		}

		private static void Each(string method) {
			foreach (MonoBehaviour mb in Live(typeof(MonoBehaviour)))
				if (mb.started && mb.enabled && mb.go.active && !mb.destroyed) Call(mb, method);
		}

		internal static GameObject Instantiate(GameObject original) {
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject copy = original.Copy(null, map);
			// References into the copied object lead to the copy, as in the engine.
			foreach (Object o in map.Values)
				for (Type t = o.GetType(); t != typeof(Component) && o is Component; t = t.BaseType)
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
						Object value = f.GetValue(o) as Object, mapped;
						if (!ReferenceEquals(value, null) && map.TryGetValue(value, out mapped)) f.SetValue(o, mapped);
					}
			Print("spawned " + copy.name);
			foreach (Object o in new List<Object>(map.Values))
				if (o is Component) Awake((Component)o);
			return copy;
		}

		internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body) {
			Routine r = new Routine { owner = owner, body = body };
			if (Step(r)) routines.Add(r);
		}

		// Runs the routine to its next yield; false once it has ended.
		private static bool Step(Routine r) {
			try {
				if (!r.body.MoveNext()) return false;
			} catch (Exception e) {
				Print(e.GetType().Name + ": " + e.Message);
				return false;
			}
			WaitForSeconds wait = r.body.Current as WaitForSeconds;
			r.frame = frame;
			r.until = wait == null ? 0 : time + wait.seconds;
			return true;
		}

		// Moves the rigidbodies; a pair of colliders that starts to touch gets OnCollisionEnter.
		private static void MoveBodies() {
			foreach (Rigidbody body in Live(typeof(Rigidbody)))
				body.transform.position += body.velocity * Time.deltaTime;
			List<Component> all = Live(typeof(Collider));
			HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < all.Count; i++)
				for (int j = i + 1; j < all.Count; j++) {
					Collider a = (Collider)all[i], b = (Collider)all[j];
					if (a.go == b.go || (!a.rigidbody && !b.rigidbody) || !a.Touches(b)) continue;
					now.Add((a, b));
					if (contacts.Contains((a, b))) continue;
					Send(a.go, "OnCollisionEnter");
					Send(b.go, "OnCollisionEnter");
				}
			contacts = now;
		}

		// A Layout pass and a Repaint pass; the Repaint pass's lines become the screen.
		private static void DrawGUI() {
			List<Component> scripts = Live(typeof(MonoBehaviour));
			drawing = new List<string>();
			foreach (EventType pass in new[] { EventType.Layout, EventType.Repaint }) {
				Event.current.type = pass;
				sliders = 0;
				if (pass == EventType.Repaint)
					foreach (GUIText t in Live(typeof(GUIText)))
						if (t.text != string.Empty) drawing.Add(t.text);
				foreach (MonoBehaviour mb in scripts)
					if (mb.enabled && !mb.destroyed) {
						GUI.tooltip = string.Empty;
						Call(mb, "OnGUI");
					}
			}
			screen = drawing;
		}

		internal static void Draw(string line) {
			if (Event.current.type == EventType.Repaint) drawing.Add(line);
		}

		internal static bool Control(string line, string text, string tooltip) {
			Draw(line);
			if (text == hover && tooltip != null) GUI.tooltip = tooltip;
			if (text != click) return false;
			click = null;
			clicked = true;
			return true;
		}

		private static void EndOfFrame() {
			foreach (Object o in destroyQueue.ToArray()) {
				if (o.destroyed) continue;
				GameObject go = o as GameObject;
				if (go != null) {
					if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
					Remove(go);
					Print("destroyed " + go.name);
				} else {
					o.destroyed = true;
					((Component)o).go.components.Remove((Component)o);
				}
			}
			destroyQueue.Clear();
			routines.RemoveAll(r => !r.owner);
			if (nextLevel == null) return;
			string level = nextLevel;
			nextLevel = null;
			Load(level);
		}

		private static void Remove(GameObject go) {
			foreach (Transform child in go.transform.children.ToArray()) Remove(child.gameObject);
			go.destroyed = true;
			foreach (Component c in go.components) c.destroyed = true;
			objects.Remove(go);
		}
	}
}
