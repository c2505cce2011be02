using UnityEngine;

// The player: moves on the Horizontal and Vertical axes while controllable, and switches weapons
// with the mouse wheel.
[System.Serializable]
public class ThirdPersonController : MonoBehaviour {
	public float walkSpeed = 6f;
	// Lowered by splash damage
	public int health = 100;
	private bool isControllable = true;
	private PlayerWeaponSystem weaponSystem;

	// The weapons must be there before PlayerWeaponSystem starts.
	public void Awake() {
		weaponSystem = GetComponent<PlayerWeaponSystem>();
		weaponSystem.InitWeapons();
	}

	public void Update() {
		if (!isControllable)
			return;
		transform.Translate(new Vector3(Input.GetAxis("Horizontal"), 0, Input.GetAxis("Vertical")) * walkSpeed * Time.deltaTime);

		// No switching while firing, reloading or just switched
		int wheel = Utils.SwitchWeaponWheel();
		if (FLSystem.allowWeaponSwitch && wheel != 0 && Time.time >= Weapon.nextState)
			weaponSystem.SelectNextWeapon(wheel);
	}

	public Weapon SwitchToWeapon(int index) {
		return weaponSystem.SelectWeapon(index);
	}

	public void SetControllable(bool controllable) {
		isControllable = controllable;
	}
}
