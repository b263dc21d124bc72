// Stand-in for Photon PUN's players and rooms: PhotonPlayer with its custom properties, the lobby's
// RoomInfo, the joined Room and the options a room is created with. Not PUN's code: written from
// what the game's scripts call. A room holds its players, the local one included once it is in.
using System.Collections.Generic;
using ExitGames.Client.Photon;

public class PhotonPlayer
{
	public readonly bool isLocal;
	public int ID { get; internal set; }
	public string name { get; set; }
	public Hashtable customProperties { get; } = new Hashtable();

	internal PhotonPlayer(bool isLocal, int id, string name)
	{
		this.isLocal = isLocal;
		ID = id;
		this.name = name;
	}

	public void SetCustomProperties(Hashtable propertiesToSet) { customProperties.Merge(propertiesToSet); }
}

public class RoomInfo
{
	internal readonly List<PhotonPlayer> players = new List<PhotonPlayer>();
	internal int lastId;

	public string name { get; }
	public byte maxPlayers { get; }
	public Hashtable customProperties { get; } = new Hashtable();
	public int playerCount { get { return players.Count; } }

	internal RoomInfo(string name, byte maxPlayers, Hashtable properties)
	{
		this.name = name;
		this.maxPlayers = maxPlayers;
		customProperties.Merge(properties);
	}

	// maxPlayers 0 means no limit.
	internal bool HasSeat { get { return maxPlayers == 0 || playerCount < maxPlayers; } }
}

public class Room : RoomInfo
{
	internal Room(string name, byte maxPlayers, Hashtable properties) : base(name, maxPlayers, properties) { }
}

/// <summary>Every room here is listed with all its properties: customRoomPropertiesForLobby is kept, not applied.</summary>
public class RoomOptions
{
	public byte maxPlayers;
	public Hashtable customRoomProperties;
	public string[] customRoomPropertiesForLobby;
}

public class TypedLobby
{
	public static readonly TypedLobby Default = new TypedLobby();
}
