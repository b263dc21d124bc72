using UnityEngine;

/// <summary>
/// Once set moving, the object wanders on the ground between random points within range of
/// where it started.
/// </summary>
public class OC_Object_Move_Around : MonoBehaviour
{
	public float range = 30f;
	public float speed = 5f;

	private bool moving;
	private Vector3 home;
	private Vector3 target;

	public void SetMove()
	{
		moving = true;
		home = target = transform.position;
	}

	void Update()
	{
		if (!moving)
		{
			return;
		}
		if (transform.position == target)
		{
			Vector2 step = Random.insideUnitCircle * range;
			target = home + new Vector3(step.x, 0f, step.y);
		}
		transform.position = Vector3.MoveTowards(transform.position, target, speed * Time.deltaTime);
	}
}
