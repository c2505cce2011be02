using UnityEngine;

// Helpers that every part of the game uses.
public class Utils {
	public static int CountBits(int value) {
		int count = 0;
		for (; value != 0; value &= value - 1)
			count++;
		return count;
	}

	public static bool ShootButton() {
		return Input.GetButton("Fire1");
	}

	public static bool ZoomButton() {
		return Input.GetButtonDown("Fire2");
	}

	public static bool ReloadButtonDown() {
		return Input.GetButtonDown("Reload");
	}

	// -1, 0 or 1: the way the mouse wheel turns.
	public static int SwitchWeaponWheel() {
		float wheel = Input.GetAxis("Mouse ScrollWheel");
		return wheel > 0 ? 1 : (wheel < 0 ? -1 : 0);
	}

	// The distance on the radar, which shows the ground plane only.
	public static float GetAtlasDistance(Transform a, Transform b) {
		Vector3 d = a.position - b.position;
		d.y = 0;
		return d.magnitude;
	}

	// Shows or hides an object with its children; nothing for none.
	public static void SetEnabled(GameObject obj, bool enabled) {
		if (obj)
			obj.SetActiveRecursively(enabled);
	}

	// A rect in the pixels of a 1024x1024 texture, as texture coordinates.
	public static Rect UVRect1024(float x, float y, float w, float h) {
		return new Rect(x / 1024f, y / 1024f, w / 1024f, h / 1024f);
	}
}
