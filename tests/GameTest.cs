using System;
using System.IO;
using GooglePlayGames;
using MG;
using UnityEngine;
using UnityEngine.Advertisements;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts on a fresh engine and fresh stand-ins, with its own save folder.
/// </summary>
public abstract class GameTest : IDisposable
{
	protected GameTest()
	{
		Host.DataPath = Path.Combine(Path.GetTempPath(), "car-game-tests", Guid.NewGuid().ToString("N"));
		Host.Reset();
		PhotonHost.Reset();
		PlayGamesHost.Reset();
		AdsHost.Reset();
		BannerHost.Reset();
		OneSignalHost.Posted.Clear();
		AnalyticsHost.Events.Clear();
		AnalyticsHost.Screens.Clear();
	}

	public void Dispose()
	{
		Host.Reset();
		if (Directory.Exists(Host.DataPath))
		{
			Directory.Delete(Host.DataPath, true);
		}
	}
}
