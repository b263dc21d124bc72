using UnityEngine;

public class MainUIControler : MonoBehaviour
{
	public static MainUIControler Instance;

	public void SetUpSoloGameMode(SoloGameMode mode, string modeName, float timeLimit, int highScore) { }
	public void UpdateSoloModeUI(SoloGameMode mode, string scoreType, float time, int score) { }
	public void TimeAwarded(float time) { }
	public void SendUIMessage(string message, float displayTime) { }
	public void playScorePopUp(Transform position, int score, Color col) { }
	public void playScorePopUp(Transform position, int score) { }
	public void playScorePopUp(Transform position, string score) { }
	public void UpdateKickTimmer(int time) { }
	public void UpdateInAirScore(float tempScore, float multiplier, bool crashed) { }
	public void OpenQuit(System.Action onQuit) { }
	public void GoToIngame(bool multiplayer, SoloGameMode mode) { }
	public void FinishSoloMode(SoloGameMode mode, string modeName, string resultText, bool uploaded) { }
	public void OpenConformation(string message, System.Action onConfirm) { }
	public void OpenLoadingMessage(string title, string body) { }
	public void CloseNote() { }
	public void ShowPushNote(string message, bool hasCredits, string credits) { }
	public void OpenReconnection(string message, ReconnectionState state) { }
	public void QueueNewAchievement(Achievement achievement) { }
	public void SendAnaliticsScreenHit(string screen) { }
}
