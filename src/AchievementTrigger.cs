/*
 * Trigger volume that, in multiplayer only, reports AchievementName to AchievementTriggerManager
 * when a collider named frontcol, whose grandparent is tagged PlayerCar, enters.
 */
using UnityEngine;

public class AchievementTrigger : MonoBehaviour 
{
 public string AchievementName = string.Empty;
 
 void OnTriggerEnter(Collider otherCollider) 
 {
	if(!ControlScript.Instance.multiPlayer)
	{
		return;	
	}
	
	if(otherCollider.name != "frontcol")
	{
		return;
	}
	
	if(otherCollider.gameObject.transform.parent.transform.parent.gameObject.tag != "PlayerCar" && ControlScript.Instance.multiPlayer)
	{
		return;
	}
	
	AchievementTriggerManager.Instance.HitTrigger(AchievementName); 
 }
}
