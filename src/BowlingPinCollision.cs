/*
 * Lets the manager's pins move under physics only while a collider tagged EnemyCar is inside this
 * trigger.
 */
using UnityEngine;

public class BowlingPinCollision : MonoBehaviour {

	[SerializeField]
	private BowlingPinManager bpm;
	
	void OnTriggerExit(Collider other)
	{
		if(other.tag =="EnemyCar")
		{
			bpm.IsKinematic(true);

		}
	}

	void OnTriggerEnter(Collider other)
	{
		if(other.tag =="EnemyCar")
		{
			bpm.IsKinematic(false);
		}
	}
}
