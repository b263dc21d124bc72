using UnityEngine;

/// <summary>
/// An arrow above the player's vehicle that points at its target each frame, coloured from the
/// near colour to the far one as the target gets further away.
/// </summary>
public class TargetArrow : MonoBehaviour
{
	public static TargetArrow Instance;

	public float height = 3f;
	// At this distance and beyond the arrow has the far colour.
	public float farDistance = 100f;

	private GameObject target;
	private Color nearColour = Color.green;
	private Color farColour = Color.red;

	void Awake()
	{
		Instance = this;
	}

	void Update()
	{
		GameObject vehicle = ControlScript.Instance.newVehicle;
		if (target == null || vehicle == null)
		{
			return;
		}
		transform.position = vehicle.transform.position + Vector3.up * height;
		Vector3 toTarget = target.transform.position - transform.position;
		transform.rotation = Quaternion.LookRotation(toTarget);
		renderer.material.color = Color.Lerp(nearColour, farColour, toTarget.magnitude / farDistance);
	}

	public void ChangeTarget(GameObject target)
	{
		this.target = target;
		gameObject.SetActive(true);
	}

	public void SetColors(Color near, Color far)
	{
		nearColour = near;
		farColour = far;
	}

	public void RemoveTarget()
	{
		target = null;
		gameObject.SetActive(false);
	}
}
