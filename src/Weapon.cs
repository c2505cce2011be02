using UnityEngine;

// One of the player's weapons: its figures, and its model under the player's skeleton.
public class Weapon {
	// No weapon fires, reloads or switches before this time.
	public static float nextState = 0;

	public string name;
	public bool collected;
	public float shootTime;
	public int muzzleType;
	public int ammo;
	public int maxAmmo;
	public int clipAmmo;
	public int clipSize;
	public int bulletDamage;
	public int headshotDamage;
	public int bucketsPerHit;
	public int bucketsPerHeadshot;
	public float errorPerShot;
	// From the animation clips (see PlayerWeaponSystem.Start)
	public float reloadtime;
	public float firetime;
	// When a shot or a reload under way ends
	public float stateEnd = 0;
	private GameObject model;

	public Weapon(string name, bool awarded, float shootTime, int muzzleType, int ammo, int maxAmmo, int clipAmmo, int clipSize,
		int bulletDamage, int headshotDamage, int bucketsPerHit, int bucketsPerHeadshot, float errorPerShot) {
		this.name = name;
		this.collected = awarded;
		this.shootTime = shootTime;
		this.muzzleType = muzzleType;
		this.ammo = ammo;
		this.maxAmmo = maxAmmo;
		this.clipAmmo = clipAmmo;
		this.clipSize = clipSize;
		this.bulletDamage = bulletDamage;
		this.headshotDamage = headshotDamage;
		this.bucketsPerHit = bucketsPerHit;
		this.bucketsPerHeadshot = bucketsPerHeadshot;
		this.errorPerShot = errorPerShot;
	}

	// The model is the skeleton's child named after the weapon; hidden until selected.
	public void InitTransforms(Transform playerRoot, Transform skeletonRoot) {
		Transform t = skeletonRoot.Find(name);
		if (t)
			model = t.gameObject;
		SetShowWeapon(false);
	}

	public void SetShowWeapon(bool show) {
		Utils.SetEnabled(model, show);
	}

	public void ResetState() {
		stateEnd = 0;
	}
}
