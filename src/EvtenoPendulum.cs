/*
 * Swings the object about one axis, chosen by the first set flag in the order back, forward, left,
 * right. The angle is sin(time × 2) × 40.2 degrees.
 */
using UnityEngine;

public class EvtenoPendulum : MonoBehaviour
{
	public bool back;
	public bool forward;
	public bool left;
	public bool right;
	
	float speed = 2.0f;
	
	// Use this for initialization
	void Start ()
	{
		
	}
	
	// Update is called once per frame
	void Update ()
	{
	    // A speed of 2 gives a swing period of about 3.14 seconds. With no flag set, the rotation
	    // is left alone.
	    if(back)
		{
			transform.localRotation = Quaternion.AngleAxis(Mathf.Sin(Time.time * speed) * 40.2f, Vector3.back);
		}
		else if(forward)
		{
			transform.localRotation = Quaternion.AngleAxis(Mathf.Sin(Time.time * speed) * 40.2f, Vector3.forward);
		}
		else if(left)
		{
			transform.localRotation = Quaternion.AngleAxis(Mathf.Sin(Time.time * speed) * 40.2f, Vector3.left);
		}
		else if(right)
		{
			transform.localRotation = Quaternion.AngleAxis(Mathf.Sin(Time.time * speed) * 40.2f, Vector3.right);	
		}
	}
}
