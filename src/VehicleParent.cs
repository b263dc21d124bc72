using UnityEngine;

public class VehicleParent : MonoBehaviour
{
	public WheelCollider[] wheels;
	public bool singleAxle;
	public float forwardSpeed, sideSpeed, upSpeed, velMag;
	public bool oneGrounded;
	public Vector3 normalAverage = Vector3.up;
	public Transform norm;
	public bool crashing;
	public AudioSource hitSource;
	public bool inWater;
	public bool boosting;
	public float boost = 1f;
	public float boostFillRate = 0.1f;
	public float volumeFactor = 1f;
	public float camZoom, camAngleChange;
	public Vector3 camForward, camBack;
	public bool camRoll, rollCrash;
	public float score, tempScore, tempScoreMultiplier = 1f;
	public bool startDrop;

	public void setStuntMode(bool stunt) { }
}
