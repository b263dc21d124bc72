/*
 * Launches the equipped vehicle when its "frontcol" collider enters this trigger. After 0.2 s, an
 * explosion impulse built from the vehicle's rocket data and scaled by multiplier hits the
 * collider's grandparent rigidbody. After another 0.2 s, the new vehicle's VehicleParent is
 * flagged as crashing.
 */
using UnityEngine;
using System.Collections;

public class RocketJump : MonoBehaviour {
	
	private bool _in;
	private VehicleParent targetScript;
	public float multiplier = 1f;
	public float multiplier2 = 1f;

	void OnTriggerEnter(Collider otherCollider) {
		// _in blocks a second launch until OnTriggerExit clears it.
		if(_in || otherCollider.name != "frontcol") {
			return;
		}
		_in = true;
		StartCoroutine(TriggerJump(otherCollider));
	}

	public IEnumerator TriggerJump(Collider otherCollider) {
		yield return new WaitForSeconds(0.2f);
		
		int VehicleNum = SaveGameHandler.instance.GetEquippedVehicle();
		RocketData rocket = ControlScript.Instance.carData.GetCarFromID(VehicleNum).GetRocketData;
		otherCollider.transform.parent.transform.parent.rigidbody.AddExplosionForce(rocket.force * multiplier, otherCollider.transform.position, rocket.radius, rocket.upwardsModifier * multiplier, ForceMode.Impulse);
		
		yield return new WaitForSeconds(0.2f);
		
		Debug.Log(VehicleNum);
		if (targetScript == null) {
			targetScript = ControlScript.Instance.newVehicle.GetComponent<VehicleParent>();
			if (targetScript != null) {
				targetScript.crashing = true;
			}
		} else {
			targetScript.crashing = true;
		} 
	}
	
	void OnTriggerExit() {
		_in = false;
	}
}
