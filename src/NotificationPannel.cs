using UnityEngine;

/// <summary>
/// Shows achievement unlocks: one popup at a time, later unlocks queued into the popup that is
/// playing.
/// </summary>
public class NotificationPannel : MonoBehaviour
{
	public AchievementPopupAnimation PopupPrefab;

	private AchievementPopupAnimation popup;

	public void QueueNewAchievement(Achievement achievement)
	{
		if (popup != null)
		{
			popup.QueueNewAchievement(achievement, false);
			return;
		}
		popup = Instantiate(PopupPrefab) as AchievementPopupAnimation;
		popup.transform.parent = transform;
		popup.transform.localScale = Vector3.one;
		popup.transform.localPosition = Vector3.zero;
		popup.QueueNewAchievement(achievement, this);
	}

	/// <summary>
	/// The popup has shown every unlock and removed itself.
	/// </summary>
	public void AchievementDone()
	{
		popup = null;
	}
}
