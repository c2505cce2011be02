using UnityEngine;
using System.Collections;

// Plays the music, on the persistent prefab's own audio source.
[System.Serializable]
public class MusicScript : MonoBehaviour {
	public AudioClip titleMusic;

	private static MusicScript instance;

	public void Awake() {
		instance = this;
	}

	public static MusicScript GetInstance() {
		return instance;
	}

	// Plays the mode's clip looped, after delay seconds; music already playing it goes on.
	public void SetMode(MusicMode mode, float delay) {
		// The title is the only mode.
		if (!audio.isPlaying || audio.clip != titleMusic)
			StartCoroutine(PlayLooped(titleMusic, delay));
	}

	private IEnumerator PlayLooped(AudioClip clip, float delay) {
		if (delay > 0)
			yield return new WaitForSeconds(delay);
		audio.clip = clip;
		audio.loop = true;
		audio.Play();
	}
}
