// Stand-in for the Google Play Games plugin: a social platform whose player signs in at once,
// records the scores, achievements and leaderboards reported or shown, and keeps cloud saves
// (the plugin's state API) in memory, one copy per slot.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames.BasicApi
{
	public interface OnStateLoadedListener
	{
		void OnStateLoaded(bool success, int slot, byte[] data);
		void OnStateSaved(bool success, int slot);
	}
}

namespace GooglePlayGames
{
	using GooglePlayGames.BasicApi;

	public class PlayGamesPlatform : ISocialPlatform
	{
		class LocalUser : ILocalUser
		{
			public bool authenticated { get; set; }
			public string userName { get { return authenticated ? PlayGamesHost.PlayerName : ""; } }
			public Texture2D image { get; private set; }

			public void Authenticate(Action<bool> callback)
			{
				authenticated = true;
				image = image ?? new Texture2D(96, 96);
				callback?.Invoke(true);
			}
		}

		static PlayGamesPlatform instance;

		readonly LocalUser user = new LocalUser();

		public static PlayGamesPlatform Instance { get { return instance ?? (instance = new PlayGamesPlatform()); } }

		public static PlayGamesPlatform Activate()
		{
			Social.Active = Instance;
			return Instance;
		}

		public ILocalUser localUser { get { return user; } }

		public void ReportScore(long score, string board, Action<bool> callback)
		{
			if (user.authenticated)
			{
				if (!PlayGamesHost.Scores.TryGetValue(board, out List<long> scores)) PlayGamesHost.Scores[board] = scores = new List<long>();
				scores.Add(score);
			}
			callback?.Invoke(user.authenticated);
		}

		public void ReportProgress(string achievementID, double progress, Action<bool> callback)
		{
			if (user.authenticated) PlayGamesHost.Achievements[achievementID] = progress;
			callback?.Invoke(user.authenticated);
		}

		public void ShowLeaderboardUI(string leaderboardId)
		{
			if (user.authenticated) PlayGamesHost.BoardsShown.Add(leaderboardId);
		}

		public void SignOut() { user.authenticated = false; }

		public void UpdateState(int slot, byte[] data, OnStateLoadedListener listener)
		{
			if (!user.authenticated) { listener?.OnStateSaved(false, slot); return; }
			PlayGamesHost.Cloud[slot] = (byte[])data?.Clone();
			listener?.OnStateSaved(true, slot);
		}

		public void LoadState(int slot, OnStateLoadedListener listener)
		{
			if (!user.authenticated) { listener?.OnStateLoaded(false, slot, null); return; }
			PlayGamesHost.Cloud.TryGetValue(slot, out byte[] data);
			listener?.OnStateLoaded(true, slot, (byte[])data?.Clone());
		}

		internal void Reset()
		{
			user.authenticated = false;
		}
	}

	/// <summary>The host side (not plugin API): the player's name and what the game reported, showed and saved.</summary>
	public static class PlayGamesHost
	{
		public static string PlayerName = "Player";

		/// <summary>Scores reported while signed in, per leaderboard id, in order.</summary>
		public static readonly Dictionary<string, List<long>> Scores = new Dictionary<string, List<long>>();

		/// <summary>Achievement ids reported while signed in, with the last progress reported.</summary>
		public static readonly Dictionary<string, double> Achievements = new Dictionary<string, double>();

		/// <summary>Leaderboards shown while signed in, in order; null for the list of all boards.</summary>
		public static readonly List<string> BoardsShown = new List<string>();

		/// <summary>The cloud copy of each save slot. Putting a new array here acts as a save from another device.</summary>
		public static readonly Dictionary<int, byte[]> Cloud = new Dictionary<int, byte[]>();

		/// <summary>Signs the player out and clears the records and the cloud.</summary>
		public static void Reset()
		{
			PlayerName = "Player";
			Scores.Clear(); Achievements.Clear(); BoardsShown.Clear(); Cloud.Clear();
			PlayGamesPlatform.Instance.Reset();
		}
	}
}
