using UnityEngine;

// Starts the waves of enemies, one prefab a wave, in order.
[System.Serializable]
public class WaveSpawner : MonoBehaviour {
	public GameObject[] wavePrefabs;
	private int waveIndex = 0;
	private Wave wave;

	private static WaveSpawner instance;

	public void Awake() {
		instance = this;
	}

	public static WaveSpawner GetInstance() {
		return instance;
	}

	// How many waves have started.
	public int GetWaveIndex() {
		return waveIndex;
	}

	public void NextWave() {
		GameObject waveObject = (GameObject)Instantiate(wavePrefabs[waveIndex]);
		wave = waveObject.GetComponent<Wave>();
		waveIndex++;
	}

	// The running wave; null once it is over.
	public Wave GetWave() {
		return wave;
	}
}
