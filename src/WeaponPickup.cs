using UnityEngine;

/// <summary>
/// A weapon pickup: a car driving through takes it, and it stays taken until EvtenoPickup
/// respawns it and enables this again.
/// </summary>
public class WeaponPickup : MonoBehaviour
{
	void OnTriggerEnter(Collider other)
	{
		if (!enabled || other.attachedRigidbody == null)
		{
			return;
		}
		enabled = false;
		GetComponent<EvtenoPickup>().DisablePickup();
	}
}
