using UnityEngine;

public class WheelEnhance : MonoBehaviour
{
	public VehicleParent carScript;
	public float poppedRadius;
	public float poppedHeight;
}
