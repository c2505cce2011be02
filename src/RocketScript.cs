/*
 * On any collision the rocket destroys itself, spawns the RPG explosion and applies splash damage
 * within explosionRadius; killing two or more unlocks an achievement when Steam is used.
 */
using UnityEngine;

[System.Serializable]
public class RocketScript : MonoBehaviour {
	public float explosionRadius;
	// Use this for initialization
	public RocketScript() {
		explosionRadius = 10;
	}

	public void OnCollisionEnter() {
		Object.Destroy(gameObject);
		FLSystem.GetInstance().SpawnRPGExplosion(
			transform.position,
			transform.rotation);

		int numKilled = FLSystem.ApplySplashDamage(transform.position, explosionRadius, FLSystem.playerDamageRPG, FLSystem.enemyDamageRPG, FLSystem.DMG_SPLASH_RPG);
		if(Persistent.useSteam && numKilled >= 2)
			SteamPlugin.UnlockAchievement(eAchievement.ACH_RPG);
	}
}
