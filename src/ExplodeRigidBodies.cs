/*
 * Applies a one-off explosion push on Start: each collider found within radius of this object that
 * has a rigidbody gets AddExplosionForce with power and upwardsModifier.
 */
using UnityEngine;

[System.Serializable]
public class ExplodeRigidBodies : MonoBehaviour
{
	public float radius = 5f;
	public float power = 10f;
  public float upwardsModifier = 3f;

	public void Start ()
	{
    Vector3 explosionPos = transform.position;
    Collider[] colliders = Physics.OverlapSphere(explosionPos, radius);

    foreach(Collider hit in colliders)
    	if (hit && hit.rigidbody)
      	hit.rigidbody.AddExplosionForce(power, explosionPos, radius, upwardsModifier);
	}
}
