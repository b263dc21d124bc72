using System;
using System.Linq;
using UnityEngine;

// The start: plays the engine's part for the game's scripts. It builds the scenes, opens the
// single-player screen, starts Coin mode as a player would, drives the car onto a star every
// second and a half (sending the trigger message the physics engine would), and prints the HUD
// until the results screen shows. Saves go to $UNITY_PERSISTENT_DATA_PATH or the user's data.
public static class Program
{
	public static void Main()
	{
		World.Game();
		SoloWorld.Manager();
		SoloWorld.Map();
		SinglePlayerUI screen = SoloWorld.Menu();
		Host.Frame();

		screen.Open();
		Console.WriteLine("Single player: " + Label(screen, "ModeTitle") + " (" + Label(screen, "ScoreLable") + ")");
		screen.StartMode();
		Host.Frames(2);

		InGameUI hud = World.Get<InGameUI>(MainUIControler.Instance, "InGame");
		GameObject results = World.Get<GameObject>(MainUIControler.Instance, "ResultsPanel");
		GameObject car = ControlScript.Instance.newVehicle;
		Collider front = car.GetComponentsInChildren<Collider>().First(c => c.name == "frontcol");
		Console.WriteLine("Started " + Label(hud, "ModeNameLabel") + " on " + Application.loadedLevelName + ", " + Label(hud, "ScoreLabel"));

		for (int frame = 1; !results.activeSelf; frame++)
		{
			if (frame % 75 == 0)
			{
				SoloCoin star = UnityEngine.Object.FindObjectsOfType<SoloCoin>().FirstOrDefault(s => s.transform.position.y < 1000);
				if (star != null)
				{
					car.transform.position = star.transform.position;
					star.SendMessage("OnTriggerEnter", front);
				}
			}
			if (frame % 250 == 0)
			{
				Console.WriteLine("Time " + Label(hud, "ModeTimerLabel").Replace("\t", "") + "  " + Label(hud, "PlayerNumberLable"));
			}
			Host.Frame();
		}

		Console.WriteLine(World.Get<UILabel>(MainUIControler.Instance, "ResultsTitle").text + ": " + World.Get<UILabel>(MainUIControler.Instance, "ResultsText").text.Replace("\n", " "));
		Console.WriteLine("Saved high score: " + SaveGameHandler.instance.GetScore("COIN_MODE_LEADERBOARD_ID") + ", money " + SaveGameHandler.instance.data.money);
	}

	static string Label(object owner, string field)
	{
		return World.Get<UILabel>(owner, field).text;
	}
}
