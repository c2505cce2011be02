using UnityEngine;

// The script on a wave prefab, whose children are its enemies: when none is left alive, the wave
// destroys itself.
[System.Serializable]
public class Wave : MonoBehaviour {
	public void Update() {
		foreach (EnemyScript enemy in GetComponentsInChildren(typeof(EnemyScript)))
			if (enemy.health > 0)
				return;
		Destroy(gameObject);
	}
}
