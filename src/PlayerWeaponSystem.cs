using UnityEngine;

//THIRD PERSON CONTROLLER PATCH, ADDS WEAPON SUPPORT
[System.Serializable]
[AddComponentMenu("Third Person Player/Player Weapon System")]
[RequireComponent(typeof(ThirdPersonController))]
public class PlayerWeaponSystem : MonoBehaviour {
	
	//must be set at run-time
	private Weapon[] weapons;
	/// <summary>
	/// Index into weapons; it must always point at a valid entry.
	/// </summary>
	private int currentWeapon = 0;
	
	//IDENTIFIERS...
	private static float weaponSwitchTime = 0.4f;
	public static string[] weaponNames = {"Pistol", "Famas", "RPG", "Radio", "Minigun"};
	public PlayerWeaponSystem () {}
	
	// Use this for initialization
	public void Start () {
		// weapons must already be filled by InitWeapons before Start runs, or this loop throws.
		Transform skeletonRoot = transform.Find("PlayerCharacterFBX/PlayerArmature");
		
		//INIT ALL THE MODELS
		for(int i=0;i<weapons.Length;i++) {
			Weapon w = weapons[i];
			w.InitTransforms(transform, skeletonRoot);
			if(i == currentWeapon)
				w.SetShowWeapon(true);
		}
		
		//TEST
		if(FLSystem.GetInstance().muchAmmoMode) {
			for(var i=0; i<weapons.Length; i++) {
				// Only weapons whose maxAmmo is 0 keep that value.
				if(weapons[i].maxAmmo != 0) {
					weapons[i].maxAmmo = 1000;
					weapons[i].ammo = 1000;
					weapons[i].clipAmmo = weapons[i].clipSize;
				}
				weapons[i].collected = true;
			}
		}
		

		//compute animation length??
		Animation anim = transform.Find("PlayerCharacterFBX").animation;
		// Reload and fire times come from the animation clip lengths, so weapons[0] and weapons[1]
		// must stay Pistol and Famas.
		weapons[0].reloadtime = anim["Pistol_Reload"].length;
		
		weapons[1].reloadtime = anim["Famas_Reload"].length;
		weapons[1].firetime = anim["Famas_Shoot"].length;
	}
	
	//should be called in order of any changes to the weapons array
	public Weapon SelectNextWeapon(int offset) {
		
		//we must find the next enabled weapon
		//try next N entries - if they're all inactive, just revert to the last?
		for(int i=1;i<weapons.Length;i++) {
			
			// Steps through the list in the offset direction with wraparound, looking at at most
			// Length-1 others. With 5 weapons, current 0 and offset -1, it checks 4, 3, 2, 1.
			int whichWeapon = currentWeapon + (offset * i);
			if(whichWeapon < 0)
				whichWeapon += weapons.Length;
			if(whichWeapon >= weapons.Length)
				whichWeapon -= weapons.Length;
			
			Weapon newWeapon = weapons[whichWeapon];
			
			if(newWeapon.collected) {	
				//stop firing old weapon
				Weapon oldWeapon = weapons[currentWeapon];
				oldWeapon.SetShowWeapon(false);
				oldWeapon.ResetState();
				
				//start firing the new weapon
				newWeapon.SetShowWeapon(true);
				newWeapon.ResetState();
				
				//found it!
				currentWeapon = whichWeapon;
				break;
			}
			
		}
		
		//can't switch while firing/reloading
		Weapon.nextState = Time.time + weaponSwitchTime;
		
		return weapons[currentWeapon];
	}
	
	//should be called in order of any changes to the weapons array
	public Weapon SelectWeapon(int index) {
		
		//disable old weapon
		weapons[currentWeapon].SetShowWeapon(false);
		weapons[currentWeapon].ResetState();
		
		//find the new weapon
		currentWeapon = index;
		weapons[currentWeapon].SetShowWeapon(true);	
		weapons[currentWeapon].ResetState();
		
		//can't switch while firing/reloading
		Weapon.nextState = Time.time + weaponSwitchTime;
		
		return weapons[currentWeapon];
	}
	
	public int GetCurrentWeaponIndex() {
		return currentWeapon;
	}
	
	public Weapon GetCurrentWeapon() {
		return weapons[currentWeapon];	
	}
	
	public Weapon GetWeapon(int index) {
		return weapons[index];	
	}
	
	public void InventoryAdd(int weaponID) {
		//ACTIVATE GAMEPLAY + INVENTORY REF
		weapons[weaponID].collected = true;	
	}
	
	public void InitWeapons() {
		//STANDARD LIST
		weapons = new Weapon[] {
			//BALLER
			new Weapon(weaponNames[0], /*awarded*/ true, /*shoot timer*/ 0.5f, /*muzzle type*/ 2, /*magazines*/ 0, 0, /*clip*/ 7, 7, FLSystem.playerDamagePistol, FLSystem.playerDamagePistolHeadshot, FLSystem.playerBucketsPistolHit, 
                FLSystem.playerBucketsPistolHitHeadshot, FLSystem.playerPistolErrorPerShot),
			//FAMAS
			new AutomaticWeapon(weaponNames[1], true, /*shoot timer*/ 0.3f, /*muzzle type*/ 2, /*magazines*/ 300, 400, /*clip*/16, 16, FLSystem.playerDamageFamas, FLSystem.playerDamageFamasHeadshot, FLSystem.playerBucketsPistolHit, 
                FLSystem.playerBucketsPistolHitHeadshot, FLSystem.playerFamasErrorPerShot),
			//RPG
			new RPG(weaponNames[2], true, /*shoot timer*/1, /*muzzle type*/ 2, /*magazines*/ 0, 4, /*clip*/ 4, 4, FLSystem.playerDamageRPG, 0, FLSystem.playerBucketsRPGMaximum, 0, 0),
			//RADIO
            new Radio(weaponNames[3], true, /*shoot timer*/ 1, /*muzzle type*/ 2, /*magazines*/ 0, 1, /*clip*/ 1, 1, FLSystem.playerDamageRadio, 0, FLSystem.playerBucketsRadioMaximum, 0, 0),
			//MINIGUN
			new Minigun(weaponNames[4], false, /*shoot timer*/ 0.064f, /*muzzle type*/ 2, /*magazines*/ 0, 250, /*clip*/250, 250, FLSystem.playerDamageMinigun, FLSystem.playerDamageMinigunHeadshot, FLSystem.playerBucketsMinigunHit, 
                FLSystem.playerBucketsMinigunHitHeadshot, FLSystem.playerMinigunErrorPerShot)
		};
		if(FLSystem.playerDamagePistol == -1)
			Debug.Log("pistol damage not set!");
	}
}
