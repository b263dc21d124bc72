/*
 * Moves a spark effect to its target wheel's spark pose every frame.
 */
using UnityEngine;

public class SparkScript : MonoBehaviour {

	[System.NonSerialized] public Transform target;
	private CarWheelScript wheelScript;

	void Update () {
		if(target) {
			// The first frame only caches the component, so copying starts on the next frame.
			if(!wheelScript) {
				wheelScript = target.GetComponent<CarWheelScript>();
			} else {
				transform.position = target.GetComponent<CarWheelScript>().sparkPos;
				transform.rotation = target.GetComponent<CarWheelScript>().sparkRot;
			}
		}
	}
}
