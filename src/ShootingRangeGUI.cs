/*
 * Drives the shooting-range HUD: the timer, the running score, the round-end panel and a pool of
 * score popups. ShowEndscreen and ResetUI toggle the same three objects in opposite directions, so
 * a round switches between them.
 */
using UnityEngine;

public class ShootingRangeGUI : MonoBehaviour 
{
	private const string LeaderboardId = "YOUR_SHOOTING_RANGE_LEADERBOARD_ID";

	public GameObject inGameUI;
	public GameObject roundEndUI;
	public GameObject guiCam;
	public GameObject scoreboardButton;
	
	public UILabel timerText;
	public UILabel currentScore;
	public UILabel finalScore;
	public UILabel highScore;
	
	
	public ScorePopup[] targetValues;
	private int 		_scoreNotifier;
	
	void Start ()
	{
	}
	
	public void InitScoreNotifier(Transform pos, string value)
	{
		// Uses the popups in turn with a wrapping index; the array needs at least one entry.
		targetValues[_scoreNotifier].TriggerScorePopup(pos, value);
		_scoreNotifier++;
		if(_scoreNotifier == targetValues.Length)
		{
			_scoreNotifier = 0;
		}
	}
	
	
	public void ShowEndscreen()
	{
		inGameUI.SetActive(false);
		
		roundEndUI.SetActive(true);

		guiCam.SetActive(false);
	}
	
	public void ResetUI()
	{

		inGameUI.SetActive(true);
		
		roundEndUI.SetActive(false);

		guiCam.SetActive(true);
		// The scoreboard button is hidden on each reset, and the high score shown is the saved
		// value under the leaderboard id.
		scoreboardButton.SetActive(false);
		
		currentScore.text = "Score: 0";
		highScore.text = "High Score: " +SaveGameHandler.instance.GetScore(LeaderboardId);
	}
	
	
	
	/// <summary>
	/// Shows minutes, seconds and hundredths of a second without decimals; 1.5 s gives 00,
	/// 01 and 50.
	/// </summary>
	public void TimerUpdate(float timeRemaining)
	{
		timerText.text 	= System.TimeSpan.FromSeconds(timeRemaining).Minutes.ToString("D2") +
						  "\t\t:" +
						  System.TimeSpan.FromSeconds(timeRemaining).Seconds.ToString("D2") +
						  "\t\t:" +
						  ((System.TimeSpan.FromSeconds(timeRemaining).Milliseconds) * 0.1f).ToString("F0");
	}
	
	public void UpdateScore(int score)
	{
		// Overwrites the label with the total, so 40 gives "Score: 40".
		currentScore.text = "Score: " + score;
	}
	
	public void SetFinalScore(string text)
	{
		finalScore.text = text;
	}
}
