using System.Collections;
using UnityEngine;

/// <summary>
/// Starts and ends the solo modes, which sit on this object beside it: loads the mode's map,
/// spawns the equipped vehicle at the map's start and starts the mode.
/// </summary>
public class SinglePlayerManager : MonoBehaviour
{
	public static SinglePlayerManager Instance;

	void Awake()
	{
		Instance = this;
		DontDestroyOnLoad(gameObject);
	}

	public GameObject vehicle;
	public MapController mapController;

	// The vehicle prefabs, named as the cars of the car data.
	public GameObject[] vehicles;

	private SoloGameMode currentMode;

	public string getModeName(SoloGameMode mode) { return GetMode(mode).GetModeName(); }
	public string getModeDiscription(SoloGameMode mode) { return GetMode(mode).GetModeDescription(); }
	public string getModeScore(SoloGameMode mode) { return GetMode(mode).GetModeScore(); }

	/// <summary>
	/// Pinball and bowling play on their own maps, every other mode on the given one.
	/// </summary>
	public void StartGame(SoloGameMode mode, MapSelection map)
	{
		currentMode = mode;
		if (mode == SoloGameMode.PinballMode)
		{
			map = MapSelection.Pinball;
		}
		else if (mode == SoloGameMode.Bowling)
		{
			map = MapSelection.Bowling;
		}
		Application.LoadLevel(map.ToString());
		StartCoroutine(BeginMode(mode));
	}

	/// <summary>
	/// Runs the frame after the load, once the map's MapController has registered itself.
	/// </summary>
	IEnumerator BeginMode(SoloGameMode mode)
	{
		yield return null;
		mapController = RandomMatchmaker.Instance.gameMap;
		CarInfo car = SaveGameHandler.instance.GetCar();
		car.timesUsed++;
		vehicle = (GameObject)Instantiate(System.Array.Find(vehicles, v => v.name == car.name));
		ControlScript.Instance.newVehicle = vehicle;
		AchievementTriggerManager.Instance.CurrentVehicle = ControlScript.Instance.carData.GetCarFromName(car.name).GetVehicleType;
		AchievementTriggerManager.Instance.CurrentColour = car.currentColour;
		mapController.SinglePlayerSetup(vehicle);
		MainUIControler.Instance.GoToIngame(false, mode);
		GetMode(mode).InitialiseMode();
	}

	public ISinglePlayerGameMode GetMode(SoloGameMode mode)
	{
		switch (mode)
		{
			case SoloGameMode.CoinMode: return GetComponent<SoloCoinMode>();
			case SoloGameMode.PinballMode: return GetComponent<PinballMode>();
			case SoloGameMode.FlagMode: return GetComponent<SoloFlagMode>();
			case SoloGameMode.FreeRoam: return GetComponent<SoloFreeRoam>();
			case SoloGameMode.Bowling: return GetComponent<SoloBowlingMode>();
			case SoloGameMode.ShootingRange: return GetComponent<ShootingRangeMode>();
			case SoloGameMode.StuntMode: return GetComponent<SoloStuntMode>();
			default: return null;
		}
	}

	/// <summary>
	/// Ends the round and goes back to the menu level, which clears the map and the vehicle.
	/// </summary>
	public void QuitGame()
	{
		GetMode(currentMode).ModeQuit();
		Application.LoadLevel(1);
	}
}
