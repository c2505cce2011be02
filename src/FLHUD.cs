using UnityEngine;

// The game's HUD: the radar's marks.
[System.Serializable]
public class FLHUD : MonoBehaviour {
	public Transform tentTransform;

	private static FLHUD instance;

	public void Awake() {
		instance = this;
	}

	public static FLHUD GetInstance() {
		return instance;
	}

	// null when the tent is gone.
	public TentScript GetTentScript() {
		return tentTransform ? tentTransform.GetComponent<TentScript>() : null;
	}
}
