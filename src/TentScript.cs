using UnityEngine;

// The supply tent: the player walking through it uses it, once, and it drops its ammo and repair
// pickups in town.
[System.Serializable]
public class TentScript : MonoBehaviour {
	public GameObject ammoPrefab;
	public GameObject repairPrefab;
	public Vector3 ammoDropPoint;
	public Vector3 repairDropPoint;
	// How near the player passes, on the radar, to walk through it
	public float useDistance = 2f;
	private bool used = false;
	private GameObject ammoPickup;
	private GameObject repairPickup;

	public void Update() {
		if (used || Utils.GetAtlasDistance(FLSystem.GetInstance().GetPlayer().transform, transform) > useDistance)
			return;
		used = true;
		ammoPickup = (GameObject)Instantiate(ammoPrefab, ammoDropPoint, Quaternion.identity);
		repairPickup = (GameObject)Instantiate(repairPrefab, repairDropPoint, Quaternion.identity);
	}

	public bool CanUse() {
		return !used;
	}

	// The dropped pickup; null once it is gone.
	public GameObject GetPickup(PickupType type) {
		return type == PickupType.Ammo ? ammoPickup : repairPickup;
	}
}
