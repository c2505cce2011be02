/*
 * Plays sounds by name on one shared AudioSource. The source comes from SetPlayerAudio, which
 * FLSystem.Awake calls with the main camera's source. InitSounds fills the name-to-clip table, and
 * both calls must come before any play or length query. Every lookup uses the dictionary indexer,
 * so a name that was not loaded throws KeyNotFoundException.
 */
using UnityEngine;
using System.Collections.Generic;

// Plays the game's sounds, by their names, on the player's audio source.
public class Sounds {
	public const int SOUNDS_MENU = 0;

	public const float VOLUME_INTRO = 1f;
	public const float VOLUME_MENU_MOUSEOVER = 0.5f;
	public const float VOLUME_MENU_SELECT = 0.8f;
	public const float VOLUME_MENU_STARTGAME = 1f;
	public const float VOLUME_SCORECOUNTER = 0.6f;
	public const float VOLUME_SCORETIME = 1f;
	public const float VOLUME_SCORECIVILIANS = 1f;
	public const float VOLUME_SCOREKILLCHAIN = 1f;
	public const float VOLUME_SCORECHICKEN = 1f;
	public const float VOLUME_SCOREFINAL = 1f;

	private static AudioSource playerAudio;
	private static Dictionary<string, AudioClip> clips = new Dictionary<string, AudioClip>();

	public static void SetPlayerAudio(AudioSource source) {
		playerAudio = source;
	}

	// Takes the set's clips from the persistent object.
	public static void InitSounds(int set) {
		// Clearing first means a set other than SOUNDS_MENU leaves the table empty; a later clip
		// with the same name replaces an earlier one.
		clips.Clear();
		if (set == SOUNDS_MENU)
			foreach (AudioClip clip in Persistent.GetInstance().menuSounds)
				clips[clip.name] = clip;
	}

	/// <summary>
	/// Replaces the source's clip and volume, cutting off what it was playing; PlayerPlayOneShot
	/// instead layers its clip over that at its own volume.
	/// </summary>
	public static void PlayerPlay(string name, float volume) {
		playerAudio.clip = clips[name];
		playerAudio.volume = volume;
		playerAudio.Play();
	}

	public static void PlayerPlayOneShot(string name, float volume) {
		playerAudio.PlayOneShot(clips[name], volume);
	}

	public static bool PlayerIsPlaying() {
		return playerAudio.isPlaying;
	}

	public static float GetClipLength(string name) {
		return clips[name].length;
	}
}
