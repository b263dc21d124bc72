using UnityEngine;

/// <summary>
/// The vehicle's state, worked out each physics step from its rigidbody and wheels: local speeds,
/// ground contact and normal, crashes, boost, and in stunt mode the score of its air time.
/// </summary>
public class VehicleParent : MonoBehaviour
{
	public WheelCollider[] wheels;
	public bool singleAxle;
	public float forwardSpeed, sideSpeed, upSpeed, velMag;
	public bool oneGrounded;
	public Vector3 normalAverage = Vector3.up;
	// Turned each step to stand on the ground normal, facing along the vehicle.
	public Transform norm;
	public bool crashing;
	public AudioSource hitSource;
	// A collision at this relative speed or more is a crash.
	public float crashSpeed = 10f;
	public bool inWater;
	public bool boosting;
	public float boost = 1f;
	// Boost gained when not boosting, and spent while boosting, per second.
	public float boostFillRate = 0.1f;
	public float boostBurnRate = 0.5f;
	public string boostButton = "Boost";
	public float volumeFactor = 1f;
	public float camZoom, camAngleChange;
	public Vector3 camForward, camBack;
	public bool camRoll, rollCrash;
	public float score, tempScore, tempScoreMultiplier = 1f;
	// Set while the vehicle falls to its start; that fall scores nothing.
	public bool startDrop;

	private bool stuntMode;
	private float airTurn;

	/// <summary>
	/// Turns stunt scoring on or off with a fresh score; the first fall to the ground is a drop.
	/// </summary>
	public void setStuntMode(bool stunt)
	{
		stuntMode = stunt;
		score = 0;
		tempScore = 0;
		tempScoreMultiplier = 1;
		startDrop = stunt;
	}

	/// <summary>
	/// Every vehicle paints itself as it appears: the player's own from the save, another player's
	/// from the paint its owner published.
	/// </summary>
	void Start()
	{
		ColourManager.Instance.ApplyColour(gameObject);
	}

	void FixedUpdate()
	{
		Rigidbody body = rigidbody;
		Vector3 local = transform.InverseTransformDirection(body.velocity);
		forwardSpeed = local.z;
		sideSpeed = local.x;
		upSpeed = local.y;
		velMag = body.velocity.magnitude;

		oneGrounded = false;
		Vector3 normals = Vector3.zero;
		foreach (WheelCollider wheel in wheels)
		{
			WheelHit hit;
			if (wheel.GetGroundHit(out hit))
			{
				oneGrounded = true;
				normals += hit.normal;
			}
		}
		normalAverage = oneGrounded ? normals.normalized : Vector3.up;
		if (norm)
		{
			norm.rotation = Quaternion.LookRotation(Vector3.Cross(transform.right, normalAverage), normalAverage);
		}

		// A crash lasts until the vehicle is back on its wheels and the hit sound has ended.
		if (crashing && oneGrounded && !(hitSource && hitSource.isPlaying))
		{
			crashing = false;
		}

		boosting = Input.GetButton(boostButton) && boost > 0;
		boost = boosting ? Mathf.Max(0, boost - boostBurnRate * Time.fixedDeltaTime) : Mathf.Min(1, boost + boostFillRate * Time.fixedDeltaTime);

		if (stuntMode)
		{
			if (crashing)
			{
				tempScore = 0;
				tempScoreMultiplier = 1;
				airTurn = 0;
			}
			else if (oneGrounded)
			{
				// Landing banks the air score, times one more for each full turn made in the air.
				score += tempScore * tempScoreMultiplier;
				tempScore = 0;
				tempScoreMultiplier = 1;
				airTurn = 0;
				startDrop = false;
			}
			else if (!startDrop)
			{
				tempScore += ControlScript.fixedDelta;
				airTurn += body.angularVelocity.magnitude * Mathf.Rad2Deg * Time.fixedDeltaTime;
				tempScoreMultiplier = 1 + Mathf.Floor(airTurn / 360);
			}
		}
	}

	void OnCollisionEnter(Collision collision)
	{
		if (collision.relativeVelocity.magnitude >= crashSpeed)
		{
			crashing = true;
			if (hitSource)
			{
				hitSource.Play();
			}
		}
	}

	void OnTriggerEnter(Collider other)
	{
		if (other.tag == "Water")
		{
			inWater = true;
		}
	}

	void OnTriggerExit(Collider other)
	{
		if (other.tag == "Water")
		{
			inWater = false;
		}
	}
}
