using UnityEngine;

/// <summary>
/// The visual wheel: each physics step it sits where its WheelCollider meets the ground (or hangs
/// at full suspension drop), turns with the steering and spins with the rpm. Sparks take their
/// pose from sparkPos and sparkRot, at the contact point, facing back along the wheel.
/// </summary>
public class CarWheelScript : MonoBehaviour
{
	public VehicleParent carScript;
	public WheelCollider wheelCol;
	public Vector3 sparkPos;
	public Quaternion sparkRot;

	private float spin;

	void FixedUpdate()
	{
		Transform col = wheelCol.transform;
		WheelHit hit;
		if (wheelCol.GetGroundHit(out hit))
		{
			transform.position = hit.point + col.up * wheelCol.radius;
			sparkPos = hit.point;
			sparkRot = Quaternion.LookRotation(-col.forward, hit.normal);
		}
		else
		{
			transform.position = col.TransformPoint(wheelCol.center) - col.up * wheelCol.suspensionDistance;
			sparkPos = transform.position - col.up * wheelCol.radius;
			sparkRot = Quaternion.LookRotation(-col.forward, col.up);
		}
		spin = Mathf.Repeat(spin + wheelCol.rpm * 6 * Time.fixedDeltaTime, 360);
		transform.rotation = col.rotation * Quaternion.Euler(spin, wheelCol.steerAngle, 0);
	}
}
