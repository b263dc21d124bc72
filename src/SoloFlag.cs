/*
 * A flag pickup that is touched by a collider whose grandparent is tagged EnemyCar. When touched,
 * it hides itself, asks its SoloFlagMode to reposition it and plays a beep, then shows itself
 * again 0.1 seconds later through the name-based Invoke.
 */
using UnityEngine;

public class SoloFlag : MonoBehaviour {

	public ParticleSystem particles;
	public SoloFlagMode flagMode;


	private bool triggered;
	void OnTriggerEnter(Collider trigger)
	{
		if(trigger.transform.parent.transform.parent.gameObject.tag != "EnemyCar")
			return;



		if(!triggered)
		{
			triggered = true;
			gameObject.SetActive(false);

			flagMode.RepositionFlag(true);
			Invoke("Resest", 0.1f);
			
			SoundManager.PlayOnce(Camera.main.GetComponent<AudioSource>(), "FlagBeep");
		}
	}

	void Resest()
	{
		triggered = false;
		gameObject.SetActive(true);
	}
	
	// Update is called once per frame
	void Update () {
	
	}

}
