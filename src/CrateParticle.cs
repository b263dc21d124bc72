using UnityEngine;

/// <summary>
/// Forces zero world rotation every frame, overriding any parent rotation.
/// </summary>
public class CrateParticle : MonoBehaviour {

	// Use this for initialization
	void Start ()
    {
	
	}
	
	// Update is called once per frame
	void Update ()
    {
        //Keep the particle unrotated
        transform.eulerAngles = new Vector3(0, 0, 0);

    }
}
