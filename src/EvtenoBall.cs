using UnityEngine;

/// <summary>
/// Football that rewards the goal when it touches an object named "Goal", by trigger or by
/// collision.
/// </summary>
public class EvtenoBall : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}
	
	void OnTriggerEnter(Collider trigger)
	{
		
	    if (trigger.gameObject.name == "Goal")
		{
			// Throws unless the scene has a GoalReward-tagged object carrying EvtenoGoal.
			GameObject.FindGameObjectWithTag("GoalReward")
            .GetComponent<EvtenoGoal>()
            .GiveReward();
		}
	}

	void OnCollisionEnter(Collision thecollision)
	{		
	    if (thecollision.gameObject.name == "Goal")
		{
			GameObject.FindGameObjectWithTag("GoalReward")
            .GetComponent<EvtenoGoal>()
            .GiveReward();
		}
	}
}
