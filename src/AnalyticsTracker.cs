using UnityEngine;

/// <summary>
/// Sends the game's analytics events.
/// </summary>
public class AnalyticsTracker : MonoBehaviour
{
	public static AnalyticsTracker Instance;

	void Awake()
	{
		Instance = this;
	}

	public void UnlockedAchievement(string name)
	{
		Analytics.gua.sendEventHit("Achievements", "Unlocked", name);
	}
}
