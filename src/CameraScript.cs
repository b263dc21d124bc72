/*
 * Drives a vehicle camera with two views, chosen by `pos`: an orbiting chase view when it is 0 and
 * a view parented to the vehicle otherwise. For the chase view, `Awake` builds a chain of empty
 * transforms. `CamSet` or `SwitchVehicle` arranges them as a pivot, a pitch, a backward offset and
 * a tilt. `FixedUpdate` moves the pivot with the vehicle and eases the camera toward the end of
 * the chain. `Update` reads stick and button input into fields that `FixedUpdate` then consumes.
 * Look-back is decided in `Update`, and the "locked" follow state is decided in `FixedUpdate`;
 * each reads the other's result one frame later.
 */
using UnityEngine;
using System.Linq;

public class CameraScript : MonoBehaviour 
{
	/// <summary>
	/// Assigned in Awake, so the most recently awakened camera is the one other code reaches
	/// through it.
	/// </summary>
	public static CameraScript Instatnce;

	private float delta;
	private float fixedDelta;

	public Transform target;

	private bool locked = true;
	public float distance = 9;
	public float boostFOV = 80;
	public float angle = 25;
	public float angle2 = -15;

	public float modeAngle = 135;
	public float modeAngle2 = 40;
	public bool mode = false;

	public float inCarAngle = 60;

	public int pos = 0;

	/// <summary>
	/// Base chase distance after the vehicle's zoom is added; crash zoom eases `distance` away from
	/// this and back toward it.
	/// </summary>
	private float initialDistance;
	private float initialFOV;

	private Transform follower;
	private GameObject tempFollow;

	private Transform follower2;
	private GameObject tempFollow2;

	private Transform follower3;
	private GameObject tempFollow3;

	private Transform follower4;
	private GameObject tempFollow4;

	private Transform perspective;
	private GameObject tempPerspective;

	/// <summary>
	/// Blend factor for the free follow rotation. It rises by 0.005*delta per frame up to 1 and is
	/// reset to 0 whenever `locked` flips, so each change of follow style fades in rather than
	/// snapping.
	/// </summary>
	private float lerpSpeed;

	private Vector3 upDirection;
	/// <summary>
	/// The unsmoothed up vector, used for the ground ray, while `upDirection` eases toward it.
	/// </summary>
	private Vector3 upDirectionLerpless;
	/// <summary>
	/// Heading the pivot aims along when not locked; it trails the velocity direction.
	/// </summary>
	private Vector3 unlockedDirection;
	private float lockDirLerp;

	private float moveLerp = 1;
	private float moveLerp2 = 1;

	public float autoLook = 1;

	private VehicleParent targetScript;

	private Vector2 camAxis;

	private bool lookBackButton;
	private bool lookBackButtonDown;

	private bool lookForward = true;
	private bool wantsLookForward = true;


	/// <summary>
	/// Creates the five helper objects once. CamSet and SwitchVehicle only reparent and reposition
	/// them, so those calls must come after Awake.
	/// </summary>
	public void Awake ()
	{
		Instatnce = this;
		ControlScript.camScript = this;

		initialFOV = GetComponent<Camera>().fieldOfView;

		tempFollow = new GameObject();
		tempFollow.name = "Follower";
		follower = tempFollow.transform;
		tempFollow2 = new GameObject();
		tempFollow2.name = "Follower2";
		follower2 = tempFollow2.transform;
		tempFollow3 = new GameObject();
		tempFollow3.name = "Follower3";
		follower3 = tempFollow3.transform;
		tempFollow4 = new GameObject();
		tempFollow4.name = "Follower4";
		follower4 = tempFollow4.transform;

		tempPerspective = new GameObject();
		tempPerspective.name = "perspective";
		perspective = tempPerspective.transform;
	}


	public void Start ()
	{
		if (ControlScript.Instance != null)
		{
			CamSet();
		}
	}

	/// <summary>
	/// Resets distance and angles to 9, 25 and -15, then adds the vehicle's offsets. For example, a
	/// camZoom of 2 and a camAngleChange of 5 give distance 11, pitch 30 and tilt -20. It then
	/// builds the chain follower → follower2 (pitch) → follower3 (pushed back by distance) →
	/// follower4 (tilt). If there is still no target, it retries itself every half second until one
	/// exists.
	/// </summary>
	public void CamSet ()
	{
		if (target == null && ControlScript.Instance.newVehicle != null)
		{
			target = ControlScript.Instance.newVehicle.transform;
		}

		if (target)
		{
			distance = 9;
			angle = 25;
			angle2 = -15;
			
			targetScript = target.GetComponent<VehicleParent>();
			
			distance += targetScript.camZoom;
			
			angle += targetScript.camAngleChange;
			angle2 -= targetScript.camAngleChange;
			
			follower.localPosition = Vector3.zero;
			follower.localEulerAngles = Vector3.zero;
			
			follower2.parent = follower;
			follower2.localPosition = Vector3.zero;
			follower2.localEulerAngles = new Vector3(angle, 0, 0);
			
			follower3.parent = follower2;
			follower3.localPosition = new Vector3(0, 0, -distance);
			initialDistance = distance;
			follower3.localEulerAngles = Vector3.zero;
			
			follower4.parent = follower3;
			follower4.localPosition = Vector3.zero;
			follower4.localEulerAngles = new Vector3(angle2, 0, 0);
			
			upDirection = target.up;
			upDirectionLerpless = upDirection;
			
			unlockedDirection = target.forward;
		}
		else
		{
			Invoke("CamSet", 0.5f);
		}
	}

	/// <summary>
	/// Same rebuild as CamSet, but it always takes ControlScript's newVehicle without checking it,
	/// so it needs one to be set.
	/// </summary>
	public void SwitchVehicle ()
	{
		target = ControlScript.Instance.newVehicle.transform;
		targetScript = target.GetComponent<VehicleParent>();
		
		distance = 9;
		angle = 25;
		angle2 = -15;
		
		distance += targetScript.camZoom;
		
		angle += targetScript.camAngleChange;
		angle2 -= targetScript.camAngleChange;
		
		follower.localPosition = Vector3.zero;
		follower.localEulerAngles = Vector3.zero;
		
		follower2.parent = follower;
		follower2.localPosition = Vector3.zero;
		follower2.localEulerAngles = new Vector3(angle, 0, 0);
		
		follower3.parent = follower2;
		follower3.localPosition = new Vector3(0, 0, -distance);
		initialDistance = distance;
		follower3.localEulerAngles = Vector3.zero;
		
		follower4.parent = follower3;
		follower4.localPosition = Vector3.zero;
		follower4.localEulerAngles = new Vector3(angle2, 0, 0);
		
		upDirection = target.up;
		upDirectionLerpless = upDirection;
		
		unlockedDirection = target.forward;
	}

	
	private void Update () 
	{
		if (ControlScript.Instance)
		{
			delta = ControlScript.delta;
			// Normalizing first and then scaling by the clamped magnitude keeps the stick
			// direction while capping its length at 1. For example, (1, 1) has a magnitude of
			// 1.41, so it becomes (0.707, 0.707) rather than staying longer than 1.
			camAxis = new Vector2(Input.GetAxis(ControlScript.camAxisXStatic), Input.GetAxis(ControlScript.camAxisYStatic)).normalized * Mathf.Clamp01(new Vector2(Input.GetAxis(ControlScript.camAxisXStatic), Input.GetAxis(ControlScript.camAxisYStatic)).magnitude);
			lookBackButton = Input.GetButton(ControlScript.lookBackButtonStatic);
			lookBackButtonDown = Input.GetButtonDown(ControlScript.lookBackButtonStatic);
			
			if (target)
			{
				if (!targetScript)
				{
					SwitchVehicle();
				}
				
				if (targetScript.hitSource)
				{
					// While the hit sound plays during a crash, it zooms in by 1 unit at rate
					// delta. Otherwise it drifts back to initialDistance at only 1% of that rate.
					distance = Mathf.Lerp(distance, (targetScript.hitSource.isPlaying && targetScript.crashing) ? initialDistance - 1 : initialDistance, delta * ((targetScript.hitSource.isPlaying) ? 1 : 0.01f));
				}
				else
				{
					distance = initialDistance;
				}
				follower3.localPosition = new Vector3(0, 0, Mathf.Lerp(follower3.localPosition.z, -distance, delta * 0.1f));
				
				lerpSpeed = Mathf.Min(1, lerpSpeed + delta * 0.005f);
				
				if (Input.GetButtonDown(ControlScript.changeCamModeButtonStatic) && pos == 0)
				{
					mode = !mode;
				}

				GetComponent<Camera>().fieldOfView = Mathf.Lerp(GetComponent<Camera>().fieldOfView, targetScript.boosting ? boostFOV : initialFOV, 0.003f * delta);
				
				if (pos == 0)
				{
					// Engine volume scales with camera distance: distance × 0.2, clamped to
					// 0.3..1. So 9 units gives 1, and 2 units gives 0.4.
					targetScript.volumeFactor = Mathf.Min(1, Mathf.Max(0.3f, Vector3.Distance(transform.position, target.position) * 0.2f));
					
					Vector3 orbitAngles = follower2.localEulerAngles;
					Vector3 tiltAngles = follower4.localEulerAngles;
					
					if (!mode)
					{
						// Default mode: the stick yaws the orbit by up to ±90°, narrowed by
						// vertical input. Pulling down mirrors it behind the car. For example,
						// (0.6, -0.8) gives a span of 90 − 45×0.8 = 54, so the yaw is 180 − 32.4 =
						// 147.6°.
						orbitAngles.y = camAxis.y < 0 ? 180 - (camAxis.x) * (90 - 90 * Mathf.Abs(camAxis.y) * 0.5f) : 
						(camAxis.x) * (90 - 90 * Mathf.Abs(camAxis.y) * 0.5f);
						orbitAngles.x = angle;
						
						tiltAngles.x = angle2;
						
						follower2.localEulerAngles = orbitAngles;
						follower4.localEulerAngles = tiltAngles;
					}
					else
					{
						// Alternate mode: vertical input also pitches and tilts the camera, yaw
						// reaches ±modeAngle, and looking back subtracts 180°.
						orbitAngles.x = angle + camAxis.y * 10;
						orbitAngles.y = (camAxis.x *  modeAngle) - ((!lookForward || lookBackButton) ? 180 : 0);
						
						
						tiltAngles.x = angle2 - (camAxis.y * modeAngle2);
						
						follower2.localEulerAngles = orbitAngles;
						follower4.localEulerAngles = tiltAngles;
					}
				}
				else
				{
					targetScript.volumeFactor = 0.35f;
				}
				
				// Any of these look-back triggers only clears wantsLookForward while reversing
				// faster than 1 unit. With the stick centred, or in alternate mode, it still
				// swings the orbit to face backward.
				if ((lookBackButton && pos == 0) || (lookBackButtonDown && pos > 0) || 
				    (!lookForward && camAxis.x == 0) || 
				    (camAxis.y < 0 && Mathf.Abs(camAxis.x) < 1 && !mode && pos == 0))
				{
					if (targetScript.forwardSpeed < -1)
					{
						wantsLookForward = false;
					}
					
					if (Mathf.Abs(camAxis.x) == 0 || mode)
					{
						follower2.localEulerAngles = new Vector3(follower2.localEulerAngles.x, 180 + ((mode) ? camAxis.x * modeAngle : 0), follower2.localEulerAngles.z);
					}
				}
				if (targetScript.forwardSpeed > 1 || 
				    (camAxis.y > 0 && !mode && pos == 0) ||
				    (pos > 0 && lookBackButtonDown && !lookForward))
				{
					wantsLookForward = true;
				}
				
				// Looking back is only honoured when the chase camera is locked, or in the in-car
				// view; an unlocked chase camera always faces forward.
				if (locked || pos > 0)
				{
					lookForward = wantsLookForward;
				}
				else
				{
					lookForward = true;
				}
				
				if (Input.GetButtonDown(ControlScript.changeCamPosButtonStatic))
				{
					pos = pos == 0 ? 1 : 0;
					GetComponent<Camera>().nearClipPlane = pos > 0 ? 0.5f : 1;
				}
			}
			else
			{
				// With no target, it adopts the first enabled vehicle it finds. targetScript is
				// set at the same time, so the next frame does not need SwitchVehicle.
				VehicleParent[] foundVehicles = FindObjectsOfType<VehicleParent>();
				foreach (VehicleParent foundVehicle in foundVehicles)
				{
					if (foundVehicle.enabled)
					{
						target = foundVehicle.transform;
						targetScript = foundVehicle;
						break;
					}
				}
			}
		}
	}

	/// <summary>
	/// Same toggle as the position button in Update, exposed so other code can switch views.
	/// </summary>
	public void ChangeCamera ()
	{
		pos = pos == 0 ? 1 : 0;
		GetComponent<Camera>().nearClipPlane = pos > 0 ? 0.5f : 1;
	}

	private void OnDisable ()
	{
		// It only unparents when both the camera object and its parent are still active
		// themselves, which means the disable did not come from deactivating either of them.
		if (gameObject.activeSelf && transform.parent != null && transform.parent.gameObject.activeSelf)
		{
			transform.parent = null;
		}
	}

	private void FixedUpdate () 
	{
		if (ControlScript.Instance)
		{
			fixedDelta = ControlScript.fixedDelta;
			
			if (target != null && targetScript != null)
			{
				// `perspective` tracks the vehicle's position and eases toward its ground-normal
				// orientation. Single-wheel vehicles use it as the in-car parent.
				perspective.position = target.position;
				if (targetScript.norm)
				{
					perspective.rotation = Quaternion.Lerp(perspective.rotation, Quaternion.LookRotation(targetScript.norm.transform.forward, target.up), 0.1f * fixedDelta);
				}
				
				if (pos == 0)
				{
					transform.parent = null;

					// Locked, meaning the follower yaws with the car, applies when any wheel is
					// grounded, or when looking back outside water and crashes. It also applies
					// when airborne but stable, which needs spin² < 1, an upright dot > 0.8 and
					// |vertical speed| < 30. It applies, too, when the stick is moved without
					// spinning or crashing. In every other case the camera follows the travel
					// direction.
					if (targetScript.oneGrounded || ((!lookForward && !targetScript.inWater && !targetScript.crashing) || 
					   	(!targetScript.oneGrounded && 
					    	target.rigidbody.angularVelocity.sqrMagnitude < 1 && 
					    	Vector3.Dot(Vector3.up, target.up) > 0.8 && 
					    	Mathf.Abs(target.rigidbody.velocity.y) < 30 && !targetScript.inWater && !targetScript.crashing) || 
					    ((camAxis.x != 0 || camAxis.y != 0) && 
					     !targetScript.crashing && 
					     target.rigidbody.angularVelocity.sqrMagnitude < 1)))
					{
						if (!locked)
						{
							lerpSpeed = 0;
						}
						locked = true;
					}
					else
					{
						if (locked)
						{
							lerpSpeed = 0;
						}
						locked = false;
					}
					
					// Slows sideways and vertical easing to 20% while the car is airborne and
					// locked, with no input, and the camera still faces roughly the car's way (dot
					// > 0.7).
					moveLerp2 = locked && !targetScript.oneGrounded && camAxis.x == 0 && camAxis.y == 0 && !lookBackButton && Vector3.Dot(target.forward, transform.forward) > 0.7f ? 0.2f : 1;
					
					// Without camera roll, or in a crash with roll-on-crash off, the pivot keeps
					// world up and follows only the car's yaw. Otherwise it rolls with the
					// averaged surface normal.
					if (!targetScript.camRoll || (!targetScript.rollCrash && targetScript.crashing))
					{
						upDirection = Vector3.Lerp(upDirection, Vector3.up, 0.01f * fixedDelta);
						upDirectionLerpless = Vector3.up;
						follower.rotation = Quaternion.Lerp(follower.rotation, Quaternion.AngleAxis(target.eulerAngles.y, Vector3.up), fixedDelta * 0.1f);
						follower.position = target.TransformPoint(target.rigidbody.centerOfMass);
					}
					else
					{
						upDirection = Vector3.Lerp(upDirection, targetScript.normalAverage, 0.01f * fixedDelta);
						upDirectionLerpless = targetScript.normalAverage;
						follower.rotation = Quaternion.Lerp(follower.rotation, targetScript.norm.transform.rotation, fixedDelta * 0.1f);
						follower.position = target.TransformPoint(target.rigidbody.centerOfMass);
					}
					
					// The heading catches up quickly (0.1) when motion is not mostly vertical or
					// has turned sharply away from it. It is slow (0.01) when falling or climbing
					// straight along it.
					lockDirLerp = Mathf.Abs(Vector3.Dot(target.rigidbody.velocity.normalized, Vector3.up)) < 0.7f || (Vector3.Dot(unlockedDirection, target.rigidbody.velocity.normalized) < 0.2f) ? 0.1f : 0.01f;
					
					// The heading only updates above 5 units/s (25 squared), so a near-zero
					// velocity does not set a meaningless direction.
					if (target.rigidbody.velocity.sqrMagnitude > 25)
					{
						if (locked)
						{
							unlockedDirection = target.forward;
						}
						else
						{
							unlockedDirection = Vector3.Lerp(unlockedDirection, target.rigidbody.velocity.normalized, lockDirLerp * fixedDelta);
						}
					}
					
					if (!locked)
					{
						follower.rotation = Quaternion.Lerp(follower.rotation, Quaternion.LookRotation(unlockedDirection, upDirection), lerpSpeed * fixedDelta);
					}
					
					// Stick yaw speeds up the x and y follow: |x| of 0.3 gives 3, and it is
					// clamped to 1..10.
					moveLerp = Mathf.Clamp(Mathf.Abs(camAxis.x) * 10, 1, 10);
					
					if (targetScript.oneGrounded)
					{
						// While grounded, it nudges the orbit pitch by a fast sine each step,
						// scaled by speed/80 and capped at full strength at 80.
						follower2.localEulerAngles = 
							new Vector3(follower2.localEulerAngles.x + Mathf.Sin(Time.time * 40) * 0.05f * 
							            (Mathf.Min(1, Mathf.Abs(targetScript.forwardSpeed / 80))), 
							            follower2.localEulerAngles.y,
							            follower2.localEulerAngles.z);
					}
					RaycastHit hit;
					// The ground below counts only within 3 units, while locked and not on Spikes.
					// The lift is 3 minus the hit distance, so ground 1 unit below raises the
					// camera by 2 along the surface normal.
					float distCheck = Physics.Raycast(transform.position, -upDirectionLerpless, out hit, 3) && locked && (hit.collider.tag != "Spikes") ? hit.distance : 3;
					
					// It works in follower4's local space, where follower4.localPosition stays
					// zero as set in CamSet, so each axis is pulled toward the chain's end. The
					// rates are clamped to 0.1..1: with velMag 20, fixedDelta 1 and both lerps at
					// 1, x gets 0.02, which becomes 0.1, while y and z get 0.2. The z axis ignores
					// moveLerp2.
					transform.position = 
						follower4.TransformPoint(Mathf.Lerp(follower4.InverseTransformPoint(transform.position + targetScript.normalAverage * Mathf.Max(0, Mathf.Min(3, 3 - distCheck))).x, follower4.localPosition.x, 
						                                    Mathf.Max(0.1f, Mathf.Min(1, 0.001f * moveLerp * moveLerp2 * targetScript.velMag * fixedDelta))),
						                         Mathf.Lerp(follower4.InverseTransformPoint(transform.position + targetScript.normalAverage * Mathf.Max(0, Mathf.Min(3, 3 - distCheck))).y, follower4.localPosition.y, 
						           				         Mathf.Max(0.1f, Mathf.Min(1, 0.01f * moveLerp * moveLerp2 * targetScript.velMag * fixedDelta))),
						           				 Mathf.Lerp(follower4.InverseTransformPoint(transform.position + targetScript.normalAverage * Mathf.Max(0, Mathf.Min(3, 3 - distCheck))).z, follower4.localPosition.z, 
						                                    Mathf.Max(0.1f, Mathf.Min(1, 0.01f * moveLerp * targetScript.velMag * fixedDelta))));
					// It aims along follower4, bent toward the car by half the ground lift, and
					// the bend is dropped in alternate mode while there is vertical input. It
					// turns at moveLerp2 times a speed-based rate clamped to 0.1..1.
					transform.localRotation = Quaternion.Lerp(transform.rotation, Quaternion.LookRotation((follower4.forward + 
					                                         (target.position - transform.position) * Mathf.Max(0, Mathf.Min(3, 3 - distCheck)) * ((mode && camAxis.y != 0) ? 0 : 0.5f)), upDirection), moveLerp2 * Mathf.Max(0.1f, Mathf.Min(1, 0.001f * targetScript.velMag * fixedDelta)));
				}
				else
				{
					follower.gameObject.SetActive(false);
					follower2.gameObject.SetActive(false);
					follower3.gameObject.SetActive(false);
					follower4.gameObject.SetActive(false);
					
					// Multi-wheel vehicles carry the camera directly. A single-wheel vehicle uses
					// the smoothed perspective object instead of its own transform.
					transform.parent = targetScript.wheels.Length > 1 ? target : perspective;
					
					if (pos == 1)
					{
						if ((!lookForward || lookBackButton))
						{
							transform.localPosition = targetScript.camBack;
						}
						else
						{
							transform.localPosition = targetScript.camForward;
						}
					}
					
					// The stick offsets pitch and yaw by up to inCarAngle, and the car's vertical
					// and sideways speed tilt the view by autoLook. Dividing by timeScale keeps
					// the easing rate steady in slow motion: at 0.5 the rate doubles to
					// 0.2*fixedDelta. Ceil turns a timeScale of 0 into a rate of 0, so the view
					// holds still while paused.
					transform.localRotation = 
						Quaternion.Lerp(transform.localRotation, Quaternion.Euler(new Vector3((camAxis.y * -inCarAngle) - targetScript.upSpeed * autoLook, 
						                                                         (camAxis.x * inCarAngle) + targetScript.sideSpeed * autoLook + (!lookForward || lookBackButton ? 180 : 0), 0))
						                				 , 0.1f * fixedDelta / Mathf.Max(0.0001f, Time.timeScale) * (Mathf.Ceil(Time.timeScale)));
				}
			}
			else
			{
				// With no vehicle to follow, the camera spins slowly about the world up axis each
				// physics step.
				transform.RotateAround(Vector3.up, 0.0015f);
			}
		}
		else
		{
			transform.RotateAround(Vector3.up, 0.0015f);
		}
	}
	
	private void OnTriggerStay (Collider trig)
	{
		// Only in the chase view, and ignoring layer 4 and Occluder-tagged triggers, it casts from
		// the car toward the camera. If this collider lies in between and is not part of the car,
		// the camera jumps to the hit point.
		if (pos == 0 && target && trig.gameObject.layer != 4 && trig.tag != "Occluder")
		{
			Ray ray = new Ray();
			ray.origin = target.position;
			ray.direction = transform.position - target.position;
			RaycastHit hit;
			if (trig.Raycast(ray, out hit, Vector3.Distance(transform.position, target.position)) && !hit.collider.transform.IsChildOf(target))
			{
				transform.position = hit.point;
			}
		}
	}
}
