/*
 * Shows achievement popups for a persistent singleton manager. PlayPopup takes the first entry the
 * dictionary enumerates, instantiates the PopupAnimation prefab, fills it with that achievement's
 * name, description and reward, and parents it under UIParent at the menu height. It then sets
 * PopupPlaying so later calls return until that flag is cleared. A duplicate manager destroys
 * itself in Awake, leaving the first one alive across scene loads.
 */
using UnityEngine;
using System.Collections.Generic;

public class AchievementPopupManager : MonoBehaviour
{
	public static AchievementPopupManager Instance;
	
	public Object PopupAnimation;
	
	public GameObject UIParent;
	
	bool PopupPlaying;
	
	float menuTop = 280.0f;
	float inGameTop = 250.0f;

	Dictionary<string, Achievement> AchievementQueue = new Dictionary<string, Achievement>();
	
	void Awake ()
	{
		PopupPlaying = false;
		
		PlayPopup();
		
		if(Instance)
		{
			DestroyImmediate(gameObject);
			return;
		}
		
		Instance = this;
		DontDestroyOnLoad(gameObject);
	}
	
	public void PlayPopup ()
	{
		if(PopupPlaying == true)
		{
			return;
		}
		
		if(AchievementQueue == null)
		{
			return;
		}
		
		if(AchievementQueue.Count == 0)
		{
			return;
		}
		
		// Popups are held back on the results screen unless the premium version is unlocked.
		if(!ControlScript.Instance.unlockedPremiumVersion && AchievementTriggerManager.Instance.ResultsScreen)
		{
			return;
		}
				
		foreach(KeyValuePair<string, Achievement> CurrentAchievement in AchievementQueue)
		{
			if(CurrentAchievement.Value.Name == null)
			{
				// Returning right after Remove keeps the foreach from advancing over the changed
				// dictionary.
				AchievementQueue.Remove(CurrentAchievement.Key);
				return;
			}
		
			GameObject PopupAnimationObject = (GameObject)Instantiate(PopupAnimation);
		
			AchievementPopupAnimation PopupAnimationinstance = PopupAnimationObject.GetComponent<AchievementPopupAnimation>();
			
			PopupAnimationinstance.SetupPopupInfo(CurrentAchievement.Value.Name, CurrentAchievement.Value.Description, CurrentAchievement.Value.Reward.ToString());
			
			PopupAnimationObject.transform.parent = UIParent.transform;
		
			PopupAnimationObject.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
			
			PopupAnimationObject.transform.localPosition = new Vector3(0.0f, menuTop, 0.0f);
			
			PopupPlaying = true;
			
			return;
		}
	}
}
