/*
 * Sets up one wheel's collision shape and steering rules from the vehicle layout and the tire
 * dimensions. Start clamps the widths, sizes two capsule colliders for the tire, and passes the
 * rim sizes to their WheelEnhance components. It records the starting grip, steering and radius in
 * the initial* fields. FixedUpdate then keeps camber tied to steering, and it keeps unsteered
 * wheels straight. In the editor, the selected wheel draws its tire outline in white and its rim
 * outline in yellow.
 */
using UnityEngine;

public class CarWheelColScript : MonoBehaviour 
{
	public Transform visualWheel;
	public bool steered;
	public bool driven;
	[System.NonSerialized]
	public bool invert;
	public bool inverseSteer;
	public bool ebrake;
	[System.NonSerialized]
	public bool initialSteered;
	[System.NonSerialized]
	public bool initialInverseSteer;

	public float grip = 1;
	public float sideGrip = 1;
	/// <summary>
	/// The fields from here to initialRadius are captured once in Start and are not serialized.
	/// </summary>
	[System.NonSerialized]
	public float initialGrip = 1;
	[System.NonSerialized]
	public float initialSideGrip = 1;

	public float camber;
	public float caster;

	public CapsuleCollider wideCol;
	public CapsuleCollider vertCol;
	private WheelEnhance wideEnhance;
	private WheelEnhance vertEnhance;

	[System.NonSerialized]
	public float initialRadius;

	public float poppedRadius;

	public float width;
	public float rimWidth;

	[System.NonSerialized]
	public float wideFric = 1;
	
	private WheelCollider wheelCol;
	private CarWheelScript visualScript;

	private void Start ()
	{
		wideEnhance = wideCol ? wideCol.GetComponent<WheelEnhance>() : null;
		vertEnhance = vertCol ? vertCol.GetComponent<WheelEnhance>() : null;

		wheelCol = GetComponent<WheelCollider>();
		
		visualScript = visualWheel.GetComponent<CarWheelScript>();

		// On a one-wheel vehicle the wheel never steers and has no camber. On a two-wheel vehicle
		// it keeps steering, but camber is zeroed unless the two wheels form a single axle.
		if (visualScript.carScript.wheels.Length == 1)
		{
			steered = false;
			inverseSteer = false;
			camber = 0;
		}
		if (visualScript.carScript.wheels.Length == 2 && !visualScript.carScript.singleAxle)
		{
			camber = 0;
		}
		
		initialSteered = steered;
		initialInverseSteer = inverseSteer;
		
		initialRadius = wheelCol.radius;

		initialGrip = grip;
		initialSideGrip = sideGrip;
		
		// Keeps the tire half-width just under the wheel radius, and the rim half-width under the
		// popped radius.
		width = Mathf.Min(width, wheelCol.radius - 0.01f);
		rimWidth = Mathf.Min(rimWidth, poppedRadius - 0.01f);
		
		// Friction scales gently with width around 0.15: a width of 0.25 gives 1.01, and 0.05
		// gives 0.99.
		wideFric = 1 + (width - 0.15f) * 0.1f;

		// The wide capsule spans the full wheel diameter. The vertical capsule spans one radius
		// and is raised by half a radius. Both get the tire width as their radius, and their
		// WheelEnhance components get the rim sizes for the popped state.
		if (vertCol && wideCol)
		{
			// For the vertical collider
			vertCol.transform.localPosition = new Vector3(vertCol.transform.localPosition.x, wheelCol.radius * 0.5f, vertCol.transform.localPosition.z);

			wideCol.radius = width;
			vertCol.radius = width;
			wideCol.height = wheelCol.radius * 2;
			vertCol.height = wheelCol.radius;

			wideEnhance.poppedRadius = rimWidth;
			wideEnhance.poppedHeight = poppedRadius * 2;

			vertEnhance.poppedRadius = rimWidth;
			vertEnhance.poppedHeight = poppedRadius;

			wideEnhance.carScript = visualScript.carScript;
			vertEnhance.carScript = visualScript.carScript;
		}

		// It deactivates the whole wheel object when its visual counterpart is disabled.
		if (!visualScript.enabled)
		{
			gameObject.SetActive(false);
			Debug.Log("Turning off wheel thing");
		}
	}

	private void FixedUpdate ()
	{
		if (caster != 0)
		{
			// Caster ties camber to steering. For example, a caster of 10 at a 20° steer gives 10
			// × 20 × 0.01 = 2.
			camber = caster * wheelCol.steerAngle * 0.01f;
		}
		
		// Runs every physics step, so any steering applied to an unsteered wheel is undone.
		if (!steered)
		{
			wheelCol.steerAngle = 0;
		}
	}

	private void OnDrawGizmosSelected ()
	{
		// The first call only caches the collider and draws nothing; drawing starts on the next
		// repaint.
		if (!wheelCol)
		{
			wheelCol = GetComponent<WheelCollider>();
		}
		else
		{
			Gizmos.matrix = Matrix4x4.identity;

			Gizmos.color = Color.white;
			Gizmos.DrawLine(visualWheel.TransformPoint(0, wheelCol.radius, -width), visualWheel.TransformPoint(0, wheelCol.radius, width));
			Gizmos.DrawLine(visualWheel.TransformPoint(0, -wheelCol.radius, -width), visualWheel.TransformPoint(0, -wheelCol.radius, width));
			Gizmos.DrawLine(visualWheel.TransformPoint(wheelCol.radius, 0, -width), visualWheel.TransformPoint(wheelCol.radius, 0, width));
			Gizmos.DrawLine(visualWheel.TransformPoint(-wheelCol.radius, 0, -width), visualWheel.TransformPoint(-wheelCol.radius, 0, width));
			
			Gizmos.color = Color.yellow;
			Gizmos.DrawLine(visualWheel.TransformPoint(0, poppedRadius, -rimWidth), visualWheel.TransformPoint(0, poppedRadius, rimWidth));
			Gizmos.DrawLine(visualWheel.TransformPoint(0, -poppedRadius, -rimWidth), visualWheel.TransformPoint(0, -poppedRadius, rimWidth));
			Gizmos.DrawLine(visualWheel.TransformPoint(poppedRadius, 0, -rimWidth), visualWheel.TransformPoint(poppedRadius, 0, rimWidth));
			Gizmos.DrawLine(visualWheel.TransformPoint(-poppedRadius, 0, -rimWidth), visualWheel.TransformPoint(-poppedRadius, 0, rimWidth));
			
			// Each pass draws one 0.1-radian segment of four circles: the tire edges at ±width and
			// the rim edges at ±rimWidth.
			for (float f = 0; f < 6.28f; f += 0.1f)
			{
				Gizmos.color = Color.white;
				
				Gizmos.DrawLine(visualWheel.TransformPoint(wheelCol.radius * Mathf.Sin(f), wheelCol.radius * Mathf.Cos(f), -width), 
				                visualWheel.TransformPoint(wheelCol.radius * Mathf.Sin(f + 0.1f), wheelCol.radius * Mathf.Cos(f + 0.1f), -width));
				
				Gizmos.DrawLine(visualWheel.TransformPoint(wheelCol.radius * Mathf.Sin(f), wheelCol.radius * Mathf.Cos(f), width), 
				                visualWheel.TransformPoint(wheelCol.radius * Mathf.Sin(f + 0.1f), wheelCol.radius * Mathf.Cos(f + 0.1f), width));


				Gizmos.color = Color.yellow;
				Gizmos.DrawLine(visualWheel.TransformPoint(poppedRadius * Mathf.Sin(f), poppedRadius * Mathf.Cos(f), -rimWidth), 
				                visualWheel.TransformPoint(poppedRadius * Mathf.Sin(f + 0.1f), poppedRadius * Mathf.Cos(f + 0.1f), -rimWidth));
				
				Gizmos.DrawLine(visualWheel.TransformPoint(poppedRadius * Mathf.Sin(f), poppedRadius * Mathf.Cos(f), rimWidth), 
				                visualWheel.TransformPoint(poppedRadius * Mathf.Sin(f + 0.1f), poppedRadius * Mathf.Cos(f + 0.1f), rimWidth));
			}
		}
	}
}
