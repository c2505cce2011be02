// Indices into PlayerWeaponSystem.weaponNames.
public class Weapons {
	public const int PISTOL = 0;
}
