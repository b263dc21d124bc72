// The host side of the Photon stand-in (not PUN API): the in-process cloud that the program playing
// the engine's part drives: whether it answers, the ping, the lobby's rooms, the other players of
// the current room, the prefabs PhotonNetwork.Instantiate clones, and RPCs to and from the other
// clients, which have no code in this process.
using System;
using System.Collections.Generic;
using ExitGames.Client.Photon;
using UnityEngine;

public static class PhotonHost
{
	internal static readonly List<Room> rooms = new List<Room>();
	internal static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();

	/// <summary>When false, connecting fails and a connected client loses its connection on the next frame.</summary>
	public static bool Reachable = true;

	public static int Ping = 50;

	/// <summary>RPCs sent to the other clients, in order.</summary>
	public static readonly List<(PhotonView view, string method, PhotonTargets target, object[] args)> SentRpcs = new List<(PhotonView, string, PhotonTargets, object[])>();

	/// <summary>A fresh cloud and a fresh, disconnected client.</summary>
	public static void Reset()
	{
		rooms.Clear(); prefabs.Clear(); SentRpcs.Clear();
		Reachable = true; Ping = 50;
		PhotonNetwork.state = PeerState.PeerCreated;
		PhotonNetwork.pending = null;
		PhotonNetwork.player = new PhotonPlayer(true, -1, "");
		PhotonNetwork.room = null;
		PhotonNetwork.instantiated.Clear();
		PhotonNetwork.lastViewId = 0;
	}

	/// <summary>A room of other clients in the lobby list, with playerCount players in it (IDs 1 up).</summary>
	public static Room AddRoom(string name, byte maxPlayers, int playerCount, Hashtable props)
	{
		Room room = new Room(name, maxPlayers, props);
		for (int i = 0; i < playerCount; i++) room.players.Add(new PhotonPlayer(false, ++room.lastId, ""));
		rooms.Add(room);
		if (PhotonNetwork.insideLobby) PhotonNetwork.Send("OnReceivedRoomListUpdate");
		return room;
	}

	/// <summary>Another client joins the current room.</summary>
	public static PhotonPlayer AddPlayer(string name)
	{
		Room room = PhotonNetwork.room ?? throw new InvalidOperationException("AddPlayer: the client is not in a room.");
		PhotonPlayer player = new PhotonPlayer(false, ++room.lastId, name);
		room.players.Add(player);
		PhotonNetwork.Send("OnPhotonPlayerConnected", player);
		return player;
	}

	/// <summary>Registers a prefab under its name for PhotonNetwork.Instantiate; it becomes an asset, out of the scene.</summary>
	public static void AddPrefab(GameObject prefab) { prefabs[prefab.name] = Host.Prefab(prefab); }

	/// <summary>Makes a view another player's: isMine turns false.</summary>
	public static void SetOwner(PhotonView view, PhotonPlayer owner) { view.owner = owner; }

	/// <summary>An RPC from another client, run on this process's view.</summary>
	public static void ReceiveRpc(PhotonView view, string method, params object[] args) { view.Execute(method, args); }
}
