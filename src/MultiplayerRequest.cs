using UnityEngine;

/// <summary>
/// Has no behaviour; Start and Update are empty.
/// </summary>
public class MultiplayerRequest : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}

    void Update()
    {
    }
}
