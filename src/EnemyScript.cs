using UnityEngine;

// An enemy, with the health that splash damage lowers (see FLSystem.ApplySplashDamage).
[System.Serializable]
public class EnemyScript : MonoBehaviour {
	public int health = 100;
}
