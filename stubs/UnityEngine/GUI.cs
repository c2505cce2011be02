// A stand-in for the game engine's immediate-mode GUI. What the Repaint pass draws is kept as
// lines of text: the screen (Host.screen). The host clicks a control by its text and sets a slider
// by its place on the screen; the control returns that once, in the next frame's Layout pass.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum EventType { Layout, Repaint, repaint = Repaint }

	public class Event {
		public static Event current = new Event();
		public EventType type;
	}

	public class GUIContent {
		public string text, tooltip;
		public GUIContent(string text) : this(text, string.Empty) {}
		public GUIContent(string text, string tooltip) { this.text = text; this.tooltip = tooltip; }
	}

	public class GUIStyleState {
		public Color textColor = Color.white;
	}

	public class GUIStyle {
		public TextAnchor alignment;
		public float lineHeight = 18;
		public GUIStyleState normal = new GUIStyleState();

		// Eight units a character, one line high.
		public Vector2 CalcSize(GUIContent content) { return new Vector2(8 * content.text.Length, lineHeight); }
		public Vector2 CalcScreenSize(Vector2 contentSize) { return contentSize; }
	}

	public class GUISkin : Object {
		private Dictionary<string, GUIStyle> styles = new Dictionary<string, GUIStyle>();

		public GUIStyle GetStyle(string styleName) {
			GUIStyle style;
			if (!styles.TryGetValue(styleName, out style)) styles[styleName] = style = new GUIStyle();
			return style;
		}
	}

	public class GUILayoutOption {}

	public static class GUI {
		public delegate void WindowFunction(int id);
		public static GUISkin skin;
		public static Matrix4x4 matrix;
		public static Color color = Color.white;
		public static string tooltip = string.Empty;

		public static Rect Window(int id, Rect clientRect, WindowFunction func, string text, GUIStyle style) {
			if (text != string.Empty) Host.Draw("== " + text + " ==");
			tooltip = string.Empty;
			func(id);
			return clientRect;
		}

		public static void Label(Rect position, string text) { Host.Draw(text); }
		public static void Label(Rect position, string text, GUIStyle style) { Host.Draw(text); }
		public static void Label(Rect position, Texture image) { Host.Draw("<" + image.name + ">"); }
		public static bool Button(Rect position, GUIContent content) { return Host.Control("[" + content.text + "]", content.text, content.tooltip); }

		// Keeps the scroll position inside the content.
		public static Vector2 BeginScrollView(Rect position, Vector2 scrollPosition, Rect viewRect, bool alwaysShowHorizontal, bool alwaysShowVertical) {
			scrollPosition.y = Mathf.Clamp(scrollPosition.y, 0, System.Math.Max(0, viewRect.height - position.height));
			return scrollPosition;
		}

		public static void EndScrollView() {}
	}

	public static class GUILayout {
		/// <summary>
		/// The layout groups, spaces and flexible spaces do nothing in this stub; in Unity they
		/// place the controls that follow.
		/// </summary>
		public static void BeginVertical() {}
		public static void EndVertical() {}
		public static void BeginHorizontal() {}
		public static void EndHorizontal() {}
		public static void FlexibleSpace() {}
		public static void Space(float pixels) {}
		/// <summary>
		/// The width is ignored and the option carries nothing, unlike Unity, whose option sets the
		/// width of the control it is passed to.
		/// </summary>
		public static GUILayoutOption Width(float width) { return new GUILayoutOption(); }
		public static void Label(string text, GUIStyle style) { Host.Draw(text); }
		public static bool Button(GUIContent content) { return GUI.Button(new Rect(), content); }

		public static bool Toggle(bool value, string text) {
			return Host.Control((value ? "[x] " : "[ ] ") + text, text, null) ? !value : value;
		}

		public static float HorizontalSlider(float value, float leftValue, float rightValue, params GUILayoutOption[] options) {
			int n = ++Host.sliders;
			Host.Draw("slider " + n + ": " + value.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture));
			if (n != Host.setSlider) return value;
			Host.setSlider = 0;
			return Mathf.Clamp(Host.sliderValue, leftValue, rightValue);
		}
	}

	public static class Graphics {
		public static void DrawTexture(Rect screenRect, Texture texture, Rect sourceRect, int leftBorder, int rightBorder, int topBorder, int bottomBorder, Color color = default(Color), Material mat = null) {
			Host.Draw("<" + texture.name + ">");
		}
	}
}
