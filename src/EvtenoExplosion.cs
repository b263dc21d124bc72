using UnityEngine;

public class EvtenoExplosion : MonoBehaviour
{
	
	// Use this for initialization
	void Start ()
	{
		if(gameObject.particleSystem)
		{
			// Lives until the last particle can have died: duration plus start lifetime, e.g. 1 s
			// + 2 s = 3 s.
			Destroy(gameObject, gameObject.particleSystem.duration + gameObject.particleSystem.startLifetime);
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}
}
