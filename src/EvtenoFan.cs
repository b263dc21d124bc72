using UnityEngine;

public class EvtenoFan : MonoBehaviour
{
	
	// Use this for initialization
	void Start ()
	{
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Turns 200 degrees per second about local Y, independent of frame rate.
		transform.Rotate (Vector3.up * 200 * Time.deltaTime);
	}
}
