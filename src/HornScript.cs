/*
 * Switches a horn sound and the headlights together, locally and, when a PhotonView is present, on
 * the other clients through an RPC. When networked, switching on also schedules HornSafety to
 * switch everything off after two seconds, and HornOff cancels that pending call.
 */
using UnityEngine;

public class HornScript : Photon.MonoBehaviour {


	VehicleParent vehicle = null;
	public AudioSource HornSound;

    public GameObject Headlights;

	// Use this for initialization
	void Start () {
       
        vehicle = GetComponent<VehicleParent>();
		if (vehicle == null) { enabled = false; Destroy(this); }

	}

    void Awake()
    {
        // Awake runs before Start, so the horn and headlights begin off.
        ToggleSound(false);
    }

	// Update is called once per frame
	void Update () {

		if (!vehicle.enabled)
			return;
		
	}

	public void HornOn(){
		// The sound's enabled flag is the on/off state, so a repeated call while already on sends
		// nothing.
		if (HornSound.enabled == false) {
            if (GetComponent<PhotonView>() != null)
            {
                GetComponent<PhotonView>().RPC("ToggleSound", PhotonTargets.Others, true);
                ToggleSound(true);
                Invoke("HornSafety", 2);
            }
            else
                ToggleSound(true);
		}
	}

	public void HornOff(){
		CancelInvoke("HornSafety");
		if (HornSound.enabled == true){
            if (GetComponent<PhotonView>() != null)
            { 
                GetComponent<PhotonView>().RPC("ToggleSound", PhotonTargets.Others,false);
                ToggleSound(false);
            }
            else
                ToggleSound(false);
		}
	}

    void HornSafety()
    {
        GetComponent<PhotonView>().RPC("ToggleSound", PhotonTargets.Others, false);
        ToggleSound(false);
    }

	[RPC]
	public void ToggleSound(bool toggle = true){
        HornSound.enabled = toggle;
        Headlights.SetActive(toggle);
	}
	
}
