// A weapon that calls in an air raid.
public class Radio : Weapon {
	/// <summary>
	/// Passes all figures straight through to Weapon; it adds no fields, so a Radio differs from
	/// its base only in its type.
	/// </summary>
	public Radio(string name, bool awarded, float shootTime, int muzzleType, int ammo, int maxAmmo, int clipAmmo, int clipSize,
		int bulletDamage, int headshotDamage, int bucketsPerHit, int bucketsPerHeadshot, float errorPerShot)
		: base(name, awarded, shootTime, muzzleType, ammo, maxAmmo, clipAmmo, clipSize, bulletDamage, headshotDamage, bucketsPerHit, bucketsPerHeadshot, errorPerShot) {
	}
}
