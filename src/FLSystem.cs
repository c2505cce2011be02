using UnityEngine;

// The Game scene's system: the player, the explosions and their splash damage, messages, the
// pause menu and the end of the round. The weapons' figures are the game's balance.
[System.Serializable]
public class FLSystem : MonoBehaviour {
	// Kinds of splash damage
	public const int DMG_SPLASH_RPG = 0;
	public const int DMG_SPLASH_RADIO = 1;

	public static int playerDamagePistol = 35;
	public static int playerDamagePistolHeadshot = 100;
	public static int playerDamageFamas = 25;
	public static int playerDamageFamasHeadshot = 100;
	public static int playerDamageMinigun = 20;
	public static int playerDamageMinigunHeadshot = 100;
	public static int playerDamageRPG = 200;
	public static int playerDamageRadio = 1000;
	public static int enemyDamageRPG = 50;
	public static int playerBucketsPistolHit = 1;
	public static int playerBucketsPistolHitHeadshot = 2;
	public static int playerBucketsMinigunHit = 1;
	public static int playerBucketsMinigunHitHeadshot = 2;
	public static int playerBucketsRPGMaximum = 5;
	public static int playerBucketsRadioMaximum = 10;
	public static float playerPistolErrorPerShot = 0.02f;
	public static float playerFamasErrorPerShot = 0.03f;
	public static float playerMinigunErrorPerShot = 0.05f;

	// The round's state; Terminate sets it back to its start
	public static bool allowWeaponSwitch = true;
	public static bool endSequenceMode = false;

	public bool muchAmmoMode = false;
	public GameObject player;
	public GameObject rpgExplosionPrefab;
	public GameObject airraidExplosionPrefab;
	// The pause menu, disabled until Cancel opens it
	public FLMenu ingameMenu;

	private static FLSystem instance;

	public void Awake() {
		instance = this;
		Sounds.SetPlayerAudio(Camera.main.audio);
		if (Persistent.difficulty == Persistent.DIFF_BOOTCAMP)
			gameObject.AddComponent<BootcampScript>();
	}

	public static FLSystem GetInstance() {
		return instance;
	}

	public GameObject GetPlayer() {
		return player;
	}

	public ThirdPersonController GetPlayerController() {
		return player.GetComponent<ThirdPersonController>();
	}

	public void Update() {
		if (Input.GetButtonDown("Cancel") && !ingameMenu.enabled) {
			ingameMenu.enabled = true;
			Time.timeScale = 0;
			Persistent.SetLockCursor(false);
		}
	}

	public void StopIngameMenu() {
		ingameMenu.enabled = false;
		Time.timeScale = 1;
		Persistent.SetLockCursor(true);
	}

	// Ends the round.
	public void Terminate() {
		allowWeaponSwitch = true;
		endSequenceMode = false;
		Time.timeScale = 1;
		Persistent.SetLockCursor(false);
	}

	public void SpawnRPGExplosion(Vector3 position, Quaternion rotation) {
		Instantiate(rpgExplosionPrefab, position, rotation);
	}

	public void SpawnAirraidExplosion(Vector3 position, Quaternion rotation) {
		Instantiate(airraidExplosionPrefab, position, rotation);
	}

	// Enemies whose colliders lie within radius lose playerDamage, the damage of the player's
	// weapon, and die at no health left; the player loses enemyDamage when within it. Returns how
	// many died.
	public static int ApplySplashDamage(Vector3 position, float radius, int playerDamage, int enemyDamage, int type) {
		int killed = 0;
		foreach (Collider hit in Physics.OverlapSphere(position, radius)) {
			EnemyScript enemy = hit.GetComponent<EnemyScript>();
			if (!enemy || enemy.health <= 0)
				continue;
			enemy.health -= playerDamage;
			if (enemy.health <= 0) {
				Destroy(enemy.gameObject);
				killed++;
			}
		}

		ThirdPersonController player = instance.GetPlayerController();
		if (Vector3.Distance(player.transform.position, position) <= radius)
			player.health -= enemyDamage;
		return killed;
	}

	public MessageScript ShowMessage(string text, float seconds) {
		GameObject messageObject = new GameObject("Message");
		messageObject.AddComponent<GUIText>().text = text;
		MessageScript message = messageObject.AddComponent<MessageScript>();
		message.lifetime = seconds;
		return message;
	}
}
