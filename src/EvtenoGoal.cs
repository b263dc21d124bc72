/*
 * Once GiveReward is called, slides this object toward negative z at 3 units per second until it
 * passes -239.75. In multiplayer, it also reports the football achievement trigger.
 */
using UnityEngine;

public class EvtenoGoal : MonoBehaviour
{
	bool giveReward;
	
	// Use this for initialization
	void Start ()
	{
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		if(giveReward)
		{
			if(transform.position.z > -239.75f)
			{
				transform.position = new Vector3(transform.position.x, transform.position.y, transform.position.z - Time.deltaTime * 3.0f);
			}
		}
	}
	
	public void GiveReward ()
	{
		Debug.Log("Give Reward");
		
		giveReward = true;
		
		if(ControlScript.Instance.multiPlayer)
		{
			AchievementTriggerManager.Instance.HitTrigger("This Isn’t A Football Game?");
		}
	}
}
