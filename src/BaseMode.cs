using System;
using System.Linq;
using ExitGames.Client.Photon;
using UnityEngine;

/// <summary>
/// A multiplayer mode on a scene PhotonView: the master client starts a round once enough players
/// are in, every client counts it down and plays it on the HUD. Scores are the "score" each client
/// publishes on its player; wins and bests are saved under StatsName.
/// </summary>
public class BaseMode : Photon.MonoBehaviour
{
	public string ModeName;
	public string ModeDiscription;
	public ModeType ThisMode;
	public string ScoreType;
	public bool DeathMAtchMode;
	public bool ModeActive;

	public string StatsName;
	public string[] GameTips = new string[0];
	public int MinPlayers = 2;
	public float CountDown = 10f;
	public float RoundTime = 180f;
	// Seconds the result shows before the next round can start.
	public float EndPause = 5f;

	private bool Counting;
	private float Timer;

	public string GetGameTip()
	{
		return GameTips.Length == 0 ? string.Empty : GameTips[UnityEngine.Random.Range(0, GameTips.Length)];
	}

	public string GetStats()
	{
		return "1st Place Wins: " + SaveGameHandler.instance.GetScore(StatsName + "Wins") + "\nBest: " + SaveGameHandler.instance.GetScore(StatsName + "Best");
	}

	public string GetLocalPosition()
	{
		return (Array.IndexOf(Ranked(), PhotonNetwork.player) + 1).ToString();
	}

	public string GetPlayerScore()
	{
		return ScoreType + ": " + Score(PhotonNetwork.player);
	}

	public string GetTopScores()
	{
		return string.Join("\n", Ranked().Take(3).Select((p, i) => (i + 1) + ". " + p.name + " " + Score(p)).ToArray());
	}

	public void OpenScore(UILabel positions, UILabel players, UILabel scores)
	{
		PhotonPlayer[] ranked = Ranked();
		positions.text = string.Join("\n", ranked.Select((p, i) => (i + 1).ToString()).ToArray());
		players.text = string.Join("\n", ranked.Select(p => p.name).ToArray());
		scores.text = string.Join("\n", ranked.Select(p => Score(p).ToString()).ToArray());
	}

	public static int Score(PhotonPlayer player)
	{
		return Convert.ToInt32(player.customProperties["score"]);
	}

	static PhotonPlayer[] Ranked()
	{
		return PhotonNetwork.playerList.OrderByDescending(p => Score(p)).ThenBy(p => p.ID).ToArray();
	}

	/// <summary>
	/// Runs while this is the room's mode and the HUD is open.
	/// </summary>
	void Update()
	{
		InGameUI hud = FindObjectOfType<InGameUI>();
		if (RandomMatchmaker.Instance.gameMode != this || RandomMatchmaker.Instance.gameMap == null || hud == null)
		{
			return;
		}
		Timer -= Time.deltaTime;
		if (!Counting && !ModeActive)
		{
			if (Timer <= 0f && PhotonNetwork.isMasterClient && PhotonNetwork.playerList.Length >= MinPlayers)
			{
				RandomMatchmaker.Instance.RoomMode().photonView.RPC("StartCountdown", PhotonTargets.All);
			}
			return;
		}
		if (Counting && Timer <= 0f)
		{
			Counting = false;
			ModeActive = true;
			Timer = RoundTime;
			hud.StartMultiModeUI();
			PunStarMode stars = FindObjectOfType<PunStarMode>();
			if (ThisMode == ModeType.StarMode && stars && PhotonNetwork.isMasterClient)
			{
				// The master client shows the round's stars on every client, each at a spot of its own.
				int first = UnityEngine.Random.Range(0, stars.coinPositions.Length);
				for (int i = 0; i < stars.coins.Length; i++)
				{
					stars.GetComponent<PhotonView>().RPC("SpawnCoin", PhotonTargets.All, i, (first + i) % stars.coinPositions.Length);
				}
			}
			return;
		}
		if (ModeActive && Timer <= 0f)
		{
			EndRound();
			hud.ShowGameOver();
			return;
		}
		hud.UpdateMultiModeUI(this, Timer);
	}

	[PunRPC]
	void StartCountdown()
	{
		RandomMatchmaker.Instance.gameMode = this;
		Counting = true;
		ModeActive = false;
		Timer = CountDown;
		FindObjectOfType<InGameUI>().SetUpMultiGameMode(this, true, CountDown);
	}

	/// <summary>
	/// Saves the best score, and a win when first of more than one player; the round's achievements
	/// are checked; scores start again.
	/// </summary>
	void EndRound()
	{
		ModeActive = false;
		Timer = EndPause;
		int rank = Array.IndexOf(Ranked(), PhotonNetwork.player);
		bool won = PhotonNetwork.playerList.Length > 1 && rank == 0;
		SaveGameHandler.instance.SetScore(StatsName + "Best", Score(PhotonNetwork.player));
		if (won)
		{
			SaveGameHandler.instance.SetScore(StatsName + "Wins", SaveGameHandler.instance.GetScore(StatsName + "Wins") + 1);
		}
		SaveGameHandler.instance.SaveLocal();
		AchievementTriggerManager tracker = AchievementTriggerManager.Instance;
		tracker.CurrentMode = ThisMode;
		tracker.PlayerCount = PhotonNetwork.playerList.Length;
		tracker.GameWon = won;
		tracker.PodiumFinish = rank < 3;
		tracker.GameModeEnded();
		tracker.ResetTrackers();
		PhotonNetwork.player.SetCustomProperties(new Hashtable { { "score", 0 } });
	}

	void OnLeftRoom()
	{
		Counting = false;
		ModeActive = false;
		Timer = 0f;
	}
}
