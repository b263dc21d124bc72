using UnityEngine;

public class EvtenoSpinningObstacle : MonoBehaviour
{
	public float speed = 300.0f;
	
	// Use this for initialization
	void Start ()
	{
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Turns about local Y at speed degrees per second. The default 300 is just under one turn
		// per second.
		transform.Rotate(Vector3.up * speed * Time.deltaTime);
	}
}
