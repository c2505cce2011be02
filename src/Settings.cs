using UnityEngine;

// The player's options, which Persistent keeps in PlayerPrefs. The defaults and the ranges are
// those of the options menu's sliders.
[System.Serializable]
public class Settings {
	public float sfxVolume = 1f;
	public float musicVolume = 0.5f;
	public float mouseSensX = 0.65f;
	public float mouseSensY = 0.65f;
	public bool mouseInvertedY = false;

	// Clamps each value to its slider's range and applies the volumes.
	public void Validate() {
		ValidateSFXVolume();
		ValidateMusicVolume();
		mouseSensX = Mathf.Clamp(mouseSensX, 0.3f, 1f);
		mouseSensY = Mathf.Clamp(mouseSensY, 0.3f, 1f);
	}

	public void ValidateSFXVolume() {
		sfxVolume = Mathf.Clamp(sfxVolume, 0.01f, 1f);
		AudioListener.volume = sfxVolume;
	}

	public void ValidateMusicVolume() {
		musicVolume = Mathf.Clamp(musicVolume, 0f, 1f);
		MusicScript music = MusicScript.GetInstance();
		if (music) music.audio.volume = musicVolume;
	}
}
