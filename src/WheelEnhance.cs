using UnityEngine;

/// <summary>
/// On a wheel's capsule collider: the radius and height that capsule takes when its tyre is popped,
/// and the vehicle it belongs to; CarWheelColScript fills them in.
/// </summary>
public class WheelEnhance : MonoBehaviour
{
	public VehicleParent carScript;
	public float poppedRadius;
	public float poppedHeight;
}
