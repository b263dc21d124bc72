using System;
using UnityEngine;

/// <summary>
/// The UI hub on a persistent object: forwards the modes' HUD calls to the in-game UI, shows the
/// solo results screen and the notes, and hands achievement unlocks to the notification panel.
/// </summary>
public class MainUIControler : MonoBehaviour
{
	public static MainUIControler Instance;

	[SerializeField]
	private InGameUI InGame;
	[SerializeField]
	private NotificationPannel Notifications;

	[SerializeField]
	private GameObject ResultsPanel;
	[SerializeField]
	private UILabel ResultsTitle;
	[SerializeField]
	private UILabel ResultsText;
	[SerializeField]
	private GameObject LeaderboardButton;

	[SerializeField]
	private GameObject NotePanel;
	[SerializeField]
	private UILabel NoteTitle;
	[SerializeField]
	private UILabel NoteBody;
	[SerializeField]
	private GameObject NoteButtons;

	private SoloGameMode ResultsMode;
	private Action NoteConfirmed;
	private ReconnectionState Reconnection;

	void Awake()
	{
		if (Instance)
		{
			DestroyImmediate(gameObject);
			return;
		}
		Instance = this;
		DontDestroyOnLoad(gameObject);
	}

	public void SetUpSoloGameMode(SoloGameMode mode, string modeName, float timeLimit, int highScore)
	{
		InGame.SetUpSinglePlayerMode(mode, modeName, timeLimit, highScore);
	}

	public void UpdateSoloModeUI(SoloGameMode mode, string scoreType, float time, int score)
	{
		InGame.UpdateSoloModeUI(mode, scoreType, time, score);
	}

	public void TimeAwarded(float time)
	{
		InGame.TimeAwarded(time);
	}

	public void SendUIMessage(string message, float displayTime)
	{
		InGame.SendUIMessage(message, displayTime);
	}

	public void playScorePopUp(Transform position, int score, Color col)
	{
		InGame.playScorePopUp(position, score, col);
	}

	public void playScorePopUp(Transform position, int score)
	{
		InGame.playScorePopUp(position, score, Color.white);
	}

	public void playScorePopUp(Transform position, string score)
	{
		InGame.playScorePopUp(position, score, Color.white);
	}

	public void UpdateKickTimmer(int time)
	{
		InGame.UpdateKickTimmer(time);
	}

	public void UpdateInAirScore(float tempScore, float multiplier, bool crashed)
	{
		InGame.UpdateInAirScore(tempScore, multiplier, crashed);
	}

	public void OpenQuit(Action onQuit)
	{
		OpenConformation("Quit the game?", onQuit);
	}

	/// <summary>
	/// Leaves the menus for the in-game UI; a multiplayer game waits for players first.
	/// </summary>
	public void GoToIngame(bool multiplayer, SoloGameMode mode)
	{
		ResultsPanel.SetActive(false);
		InGame.Open();
		if (multiplayer)
		{
			InGame.SetUpMulti();
		}
		SendAnaliticsScreenHit(multiplayer ? "Multiplayer" : mode.ToString());
	}

	/// <summary>
	/// The results screen; the leaderboard button shows only when the score was uploaded.
	/// </summary>
	public void FinishSoloMode(SoloGameMode mode, string modeName, string resultText, bool uploaded)
	{
		ResultsMode = mode;
		InGame.Close();
		ResultsTitle.text = modeName;
		ResultsText.text = resultText;
		LeaderboardButton.SetActive(uploaded);
		ResultsPanel.SetActive(true);
	}

	public void RetrySoloMode()
	{
		GoToIngame(false, ResultsMode);
		SinglePlayerManager.Instance.GetMode(ResultsMode).ModeReset();
	}

	public void QuitSoloMode()
	{
		ResultsPanel.SetActive(false);
		SinglePlayerManager.Instance.QuitGame();
	}

	public void ShowSoloLeaderboard()
	{
		SinglePlayerManager.Instance.GetMode(ResultsMode).ShowScoreBoard();
	}

	public void OpenConformation(string message, Action onConfirm)
	{
		ShowNote(string.Empty, message, true);
		NoteConfirmed = onConfirm;
	}

	/// <summary>
	/// The note's OK button: closes the note, then runs what was confirmed.
	/// </summary>
	public void ConfirmNote()
	{
		Action confirmed = NoteConfirmed;
		CloseNote();
		if (confirmed != null)
		{
			confirmed();
		}
	}

	public void OpenLoadingMessage(string title, string body)
	{
		ShowNote(title, body, false);
	}

	public void CloseNote()
	{
		NoteConfirmed = null;
		Reconnection = ReconnectionState.None;
		NotePanel.SetActive(false);
	}

	public void ShowPushNote(string message, bool hasCredits, string credits)
	{
		ShowNote(hasCredits ? credits : string.Empty, message, true);
	}

	public void OpenReconnection(string message, ReconnectionState state)
	{
		ShowNote(string.Empty, message, false);
		Reconnection = state;
	}

	/// <summary>
	/// The reconnection note, while it shows, closes once connected, or tells of the failure.
	/// </summary>
	public void ReconnectionDone(bool connected)
	{
		if (Reconnection == ReconnectionState.None)
		{
			return;
		}
		if (connected)
		{
			CloseNote();
		}
		else
		{
			ShowNote(string.Empty, "Not Connected", true);
		}
	}

	public void QueueNewAchievement(Achievement achievement)
	{
		Notifications.QueueNewAchievement(achievement);
	}

	public void SendAnaliticsScreenHit(string screen)
	{
		Analytics.gua.sendAppScreenHit(screen);
	}

	private void ShowNote(string title, string body, bool buttons)
	{
		NoteConfirmed = null;
		Reconnection = ReconnectionState.None;
		NoteTitle.text = title;
		NoteBody.text = body;
		NoteButtons.SetActive(buttons);
		NotePanel.SetActive(true);
	}
}
