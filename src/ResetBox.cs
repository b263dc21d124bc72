/*
 * When an "EnemyCar" enters this trigger after at least eight targets have been hit, every
 * shooting-range target is reset.
 */
using UnityEngine;

public class ResetBox : MonoBehaviour {
	
	private ShootingRangeMode _srm;

	void Start () 
	{
		_srm = GameObject.Find ("SinglePlayerManager").GetComponent<ShootingRangeMode> ();
	}
	
	
	void OnTriggerEnter (Collider trigger)
	{
		if (trigger.gameObject.tag == "EnemyCar" && _srm.targetsHit > 7)
		{
			_srm.ResetAllTargets ();
		}
	}
	
}
