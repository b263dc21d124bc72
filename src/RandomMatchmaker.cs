using System;
using ExitGames.Client.Photon;
using UnityEngine;

/// <summary>
/// The matchmaking on the object tagged "Photon": the mode chosen in the lobby, quick play and
/// joining a listed room, and the joined room's map and mode.
/// </summary>
public class RandomMatchmaker : MonoBehaviour
{
	public static RandomMatchmaker Instance;

	void Awake()
	{
		Instance = this;
		DontDestroyOnLoad(gameObject);
	}

	public BaseMode gameMode;
	public MapController gameMap;

	// The multiplayer modes (Random plays them in turn at random) and the maps a new room is given.
	[SerializeField]
	private BaseMode[] Modes;
	[SerializeField]
	private MapSelection[] Maps;
	[SerializeField]
	private byte MaxPlayers = 8;

	private ModeType ServerMode;

	/// <summary>
	/// The joined room's map has loaded: the round waits for players, the car spawns.
	/// </summary>
	public void SetMap(MapController map)
	{
		gameMap = map;
		gameMode = RoomMode();
		MainUIControler.Instance.GoToIngame(true, SoloGameMode.FreeRoam);
		map.MultiplayerSetup(true);
	}

	public void ChangeServerMode(ModeType mode)
	{
		ServerMode = mode;
		BaseMode chosen = Array.Find(Modes, m => m.ThisMode == mode);
		LobbyControler lobby = FindObjectOfType<LobbyControler>();
		if (chosen == null)
		{
			lobby.UpdateMode();
		}
		else
		{
			lobby.UpdateMode(chosen);
		}
	}

	/// <summary>
	/// Joins a room of the chosen mode with a free seat; OnPhotonRandomJoinFailed makes one.
	/// </summary>
	public void JoinRandomGame()
	{
		PhotonNetwork.JoinRandomRoom(new Hashtable { { "mode", (int)ServerMode } }, 0);
	}

	public void JoinExisting(string roomName)
	{
		PhotonNetwork.JoinRoom(roomName);
	}

	/// <summary>
	/// A new room of the chosen mode on a random map; the lobby lists it by its "mode".
	/// </summary>
	public void CreateGame()
	{
		RoomOptions options = new RoomOptions();
		options.maxPlayers = MaxPlayers;
		options.customRoomProperties = new Hashtable { { "mode", (int)ServerMode }, { "map", (int)Maps[UnityEngine.Random.Range(0, Maps.Length)] } };
		options.customRoomPropertiesForLobby = new string[] { "mode" };
		PhotonNetwork.CreateRoom(null, options, TypedLobby.Default);
	}

	/// <summary>
	/// The room's mode; a Random room gives any of them.
	/// </summary>
	public BaseMode RoomMode()
	{
		ModeType mode = (ModeType)Convert.ToInt32(PhotonNetwork.room.customProperties["mode"]);
		return mode == ModeType.Random ? Modes[UnityEngine.Random.Range(0, Modes.Length)] : Array.Find(Modes, m => m.ThisMode == mode);
	}

	void OnPhotonRandomJoinFailed()
	{
		CreateGame();
	}

	void OnJoinedRoom()
	{
		gameMap = null;
		Application.LoadLevel(((MapSelection)Convert.ToInt32(PhotonNetwork.room.customProperties["map"])).ToString());
	}

	void OnLeftRoom()
	{
		gameMap = null;
	}
}
