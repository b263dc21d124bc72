// Stand-in for Unity Ads: once initialized, a video "plays" at once and reports to the caller the
// result the host chose.
using System;

namespace UnityEngine.Advertisements
{
	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement
	{
		static bool initialized;

		public static bool isSupported { get { return AdsHost.Supported; } }

		public static void Initialize(string gameId) { initialized = isSupported; }

		public static bool IsReady() { return initialized; }

		public static void Show(string zoneId, ShowOptions options)
		{
			options?.resultCallback?.Invoke(initialized ? AdsHost.NextResult : ShowResult.Failed);
		}

		internal static void Reset() { initialized = false; }
	}

	/// <summary>The host side (not Unity Ads API): whether ads are supported and how videos end.</summary>
	public static class AdsHost
	{
		public static bool Supported = true;

		/// <summary>The result every video gives from now on.</summary>
		public static ShowResult NextResult = ShowResult.Finished;

		public static void Reset()
		{
			Supported = true;
			NextResult = ShowResult.Finished;
			Advertisement.Reset();
		}
	}
}
