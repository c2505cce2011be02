// A stand-in for the game engine: time, levels, the screen, the log, saved preferences and the
// input that the host sets.
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
	public static class Time {
		public static float time { get { return (float)Host.time; } }
		public static float deltaTime;
		public static float timeScale = 1;
	}

	public static class Application {
		public static string loadedLevelName;
		public static string persistentDataPath = ".";

		// Loads, at the end of the frame, the scene that the host registered under that name.
		public static void LoadLevel(string name) { Host.nextLevel = name; }

		public static void Quit() { Host.quit = true; }
	}

	public static class Screen {
		/// <summary>
		/// A fixed 1024 by 768 in this stub, where Unity reports the real screen size.
		/// </summary>
		public static int width { get { return 1024; } }
		public static int height { get { return 768; } }
		public static bool lockCursor;
	}

	public static class Debug {
		public static void Log(object message) { Host.Print(message.ToString()); }
	}

	// Kept in prefs.txt in Application.persistentDataPath, written by Save.
	public static class PlayerPrefs {
		private static Dictionary<string, string> prefs;

		private static string FilePath { get { return Path.Combine(Application.persistentDataPath, "prefs.txt"); } }

		private static Dictionary<string, string> Prefs() {
			if (prefs == null) {
				prefs = new Dictionary<string, string>();
				if (File.Exists(FilePath))
					foreach (string line in File.ReadAllLines(FilePath)) {
						int eq = line.IndexOf('=');
						if (eq > 0) prefs[line.Substring(0, eq)] = line.Substring(eq + 1);
					}
			}
			return prefs;
		}

		internal static void Forget() { prefs = null; }

		public static float GetFloat(string key, float defaultValue) {
			string v;
			return Prefs().TryGetValue(key, out v) ? float.Parse(v, CultureInfo.InvariantCulture) : defaultValue;
		}

		public static int GetInt(string key, int defaultValue) { return (int)GetFloat(key, defaultValue); }

		public static void SetFloat(string key, float value) { Prefs()[key] = value.ToString("R", CultureInfo.InvariantCulture); }

		public static void SetInt(string key, int value) { SetFloat(key, value); }

		public static void Save() {
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, string> kv in Prefs()) lines.Add(kv.Key + "=" + kv.Value);
			Directory.CreateDirectory(Application.persistentDataPath);
			File.WriteAllLines(FilePath, lines);
		}
	}

	// Set by the host: axes held at a value, buttons pressed for one frame.
	public static class Input {
		internal static Dictionary<string, float> axes = new Dictionary<string, float>();
		internal static HashSet<string> pressed = new HashSet<string>();
		public static Vector3 mousePosition = new Vector3(512, 384, 0);

		public static float GetAxis(string axisName) {
			float value;
			return axes.TryGetValue(axisName, out value) ? value : 0;
		}

		/// <summary>
		/// Same as GetAxis here, while Unity's GetAxis smooths the value and GetAxisRaw does not.
		/// </summary>
		public static float GetAxisRaw(string axisName) { return GetAxis(axisName); }
		/// <summary>
		/// True only in the frame the button is pressed, like GetButtonDown, whereas Unity's
		/// GetButton stays true while it is held.
		/// </summary>
		public static bool GetButton(string buttonName) { return pressed.Contains(buttonName); }
		public static bool GetButtonDown(string buttonName) { return pressed.Contains(buttonName); }
	}

	public class WaitForSeconds {
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
}
