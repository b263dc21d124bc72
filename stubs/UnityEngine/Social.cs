// Stand-in for the Unity engine's Social API: the active social platform and its local user.
// Until a platform is activated, the local user is never signed in.
using System;

namespace UnityEngine.SocialPlatforms
{
	public interface ILocalUser
	{
		void Authenticate(Action<bool> callback);
		bool authenticated { get; }
		string userName { get; }
		Texture2D image { get; }
	}

	public interface ISocialPlatform
	{
		ILocalUser localUser { get; }
		void ReportScore(long score, string board, Action<bool> callback);
		void ReportProgress(string achievementID, double progress, Action<bool> callback);
	}
}

namespace UnityEngine
{
	using UnityEngine.SocialPlatforms;

	public static class Social
	{
		class SignedOut : ILocalUser
		{
			public void Authenticate(Action<bool> callback) { callback?.Invoke(false); }
			public bool authenticated { get { return false; } }
			public string userName { get { return ""; } }
			public Texture2D image { get { return null; } }
		}

		/// <summary>
		/// Sign-in and both reports always answer false here, while Unity's default local platform
		/// signs in a local user and answers true.
		/// </summary>
		class Local : ISocialPlatform
		{
			public ILocalUser localUser { get; } = new SignedOut();
			public void ReportScore(long score, string board, Action<bool> callback) { callback?.Invoke(false); }
			public void ReportProgress(string achievementID, double progress, Action<bool> callback) { callback?.Invoke(false); }
		}

		static ISocialPlatform active;

		public static ISocialPlatform Active { get { return active ?? (active = new Local()); } set { active = value; } }
		public static ILocalUser localUser { get { return Active.localUser; } }
		public static void ReportScore(long score, string board, Action<bool> callback) { Active.ReportScore(score, board, callback); }
		public static void ReportProgress(string achievementID, double progress, Action<bool> callback) { Active.ReportProgress(achievementID, progress, callback); }
	}
}
