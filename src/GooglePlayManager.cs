using GooglePlayGames;
using UnityEngine;

/// <summary>
/// Signs in to Google Play Games at start; achievements and leaderboards go through it.
/// </summary>
public class GooglePlayManager : MonoBehaviour
{
	void Start()
	{
		PlayGamesPlatform.Activate();
		Social.localUser.Authenticate(success => Debug.Log("Google Play sign-in: " + success));
	}

	public static void GiveAchievement(string id)
	{
		Social.ReportProgress(id, 100.0, success => Debug.Log("Achievement " + id + " reported: " + success));
	}

	public static void OpenLeaderBoard(string id)
	{
		PlayGamesPlatform.Instance.ShowLeaderboardUI(id);
	}

	public static void Logout()
	{
		PlayGamesPlatform.Instance.SignOut();
	}
}
