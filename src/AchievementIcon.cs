/*
 * Shows one achievement in a list entry. SetUP has the achievement recompute its progress first,
 * then fills in its name and description. A locked achievement shows its reward, a progress count
 * and a bar fraction; an unlocked one shows a full bar, a gold trophy and a green coin.
 */
using UnityEngine;

public class AchievementIcon : MonoBehaviour
{
	[SerializeField]
	private UILabel NameLabel;    
	[SerializeField]
	private UILabel DisctpitionLabel;
	[SerializeField]
	private UILabel ProgessLable;
	[SerializeField]
	private UILabel RewardLabel; 
	[SerializeField]
	private UIProgressBar ProgressBar;
	[SerializeField]
	private UISprite trophy;
	[SerializeField]
	private UISprite coin;

	public void SetUP(Achievement achievement)
	{
		achievement.CheckProgress();
		NameLabel.text = achievement.Name;
		DisctpitionLabel.text = achievement.Description;
		if(!achievement.Unlocked)
		{
			RewardLabel.text = achievement.Reward + "\ncr";
			ProgessLable.text = achievement.Progress + "/" + achievement.Target;
			// Floats avoid integer division, so a progress of 3 out of 10 gives 0.3 rather than 0.
			float per = (float)achievement.Progress/(float)achievement.Target;
			ProgressBar.value = per;
		}
		else
		{
			RewardLabel.text = string.Empty;
			ProgessLable.text = "Unlocked";
			ProgressBar.value = 1;
			trophy.spriteName = "trophy gold";
			coin.color = Color.green;
		}

	}
}
