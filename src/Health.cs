using UnityEngine;

/// <summary>
/// On a vehicle's "Shooters" collider: a rocket's blast there pushes the vehicle and costs health.
/// </summary>
public class Health : MonoBehaviour
{
	public float health = 100f;

	/// <summary>
	/// The blast goes off at this collider with the rocket's force, radius and upwards modifier,
	/// and takes its force from the health.
	/// </summary>
	public void TakeDamage(RocketData rocket)
	{
		GetComponentInParent<Rigidbody>().AddExplosionForce(rocket.force, transform.position, rocket.radius, rocket.upwardsModifier, ForceMode.Impulse);
		health = Mathf.Max(0, health - rocket.force);
	}
}
