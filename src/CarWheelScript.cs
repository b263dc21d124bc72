using UnityEngine;

public class CarWheelScript : MonoBehaviour
{
	public VehicleParent carScript;
	public Vector3 sparkPos;
	public Quaternion sparkRot;
}
