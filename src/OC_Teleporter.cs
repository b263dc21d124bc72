using UnityEngine;

/// <summary>
/// One end of a teleporter pair: a car entering comes out at linkedObject, where it is let through
/// for a second so that it does not bounce straight back. ownerID is the player who spawned it.
/// </summary>
public class OC_Teleporter : MonoBehaviour
{
	public Transform linkedObject;
	public int ownerID;

	private float closedUntil;

	void OnTriggerEnter(Collider other)
	{
		Rigidbody car = other.attachedRigidbody;
		if (car == null || linkedObject == null || Time.time < closedUntil)
		{
			return;
		}
		linkedObject.GetComponent<OC_Teleporter>().closedUntil = Time.time + 1f;
		car.transform.position = linkedObject.position;
		car.transform.rotation = linkedObject.rotation;
	}
}
