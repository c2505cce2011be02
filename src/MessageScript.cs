using UnityEngine;

// A message on screen, the GUIText of its object, that FLSystem.ShowMessage makes.
[System.Serializable]
public class MessageScript : MonoBehaviour {
	// Seconds until it fades out by itself; none when not above 0
	public float lifetime = -1;
	public float fadeTime = 0.5f;
	private float shownAt;
	// When the fade out ends; -1 before it starts
	private float fadeEnd = -1;

	public void Awake() {
		shownAt = Time.time;
	}

	public void Update() {
		if (fadeEnd < 0 && lifetime > 0 && Time.time - shownAt >= lifetime)
			FadeOut(fadeTime);
		else if (fadeEnd >= 0 && Time.time >= fadeEnd)
			Destroy(gameObject);
	}

	// Fades it over t seconds, then destroys it.
	public void FadeOut(float t) {
		if (fadeEnd < 0)
			fadeEnd = Time.time + t;
	}

	public bool IsFadingOut() {
		return fadeEnd >= 0;
	}
}
