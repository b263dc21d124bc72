// Stand-in for Photon PUN's PhotonNetwork, the client of the Photon cloud: one local client whose
// connect, lobby and room operations complete on the next frames, driven by a hidden persistent
// handler object as PUN's own are, and answered by the in-process cloud that PhotonHost holds.
// PUN's callbacks go out as engine messages by name to every MonoBehaviour of the active scene
// objects. Not PUN's code: written from what the game's scripts call.
using System;
using System.Collections.Generic;
using System.Linq;
using ExitGames.Client.Photon;
using UnityEngine;

public enum PeerState { PeerCreated, Connecting, ConnectingToMasterserver, ConnectedToMaster, JoiningLobby, JoinedLobby, Joining, Joined, Leaving, Disconnecting, Disconnected }

public enum PhotonTargets { All, Others, AllBuffered }

public enum DisconnectCause { ExceptionOnConnect, TimeoutDisconnect }

public static class PhotonNetwork
{
	internal static PeerState state;
	internal static Action pending;
	internal static int pendingFrame;
	static PhotonHandler handler;
	internal static readonly List<GameObject> instantiated = new List<GameObject>();
	internal static int lastViewId;


	public static PhotonPlayer player { get; internal set; } = new PhotonPlayer(true, -1, "");
	public static Room room { get; internal set; }
	public static PeerState connectionStateDetailed { get { return state; } }
	public static bool connected { get { return state != PeerState.PeerCreated && state != PeerState.Connecting && state != PeerState.Disconnecting && state != PeerState.Disconnected; } }
	public static bool insideLobby { get { return state == PeerState.JoinedLobby; } }
	public static bool inRoom { get { return room != null; } }
	public static bool isMasterClient { get { return inRoom && player.ID == room.players.Min(p => p.ID); } }
	public static string playerName { get { return player.name; } set { player.name = value; } }
	public static PhotonPlayer[] playerList { get { return inRoom ? room.players.ToArray() : new PhotonPlayer[0]; } }
	public static PhotonPlayer[] otherPlayers { get { return playerList.Where(p => !p.isLocal).ToArray(); } }

	public static int GetPing() { return PhotonHost.Ping; }

	public static RoomInfo[] GetRoomList() { return insideLobby ? PhotonHost.rooms.ToArray() : new RoomInfo[0]; }

	public static bool ConnectUsingSettings(string gameVersion)
	{
		if (state != PeerState.PeerCreated && state != PeerState.Disconnected)
		{
			Debug.LogWarning("ConnectUsingSettings() failed: can only connect while disconnected. Current state: " + state);
			return false;
		}
		Next(PeerState.Connecting, ToMaster);
		return true;
	}

	public static void Disconnect()
	{
		if (state != PeerState.PeerCreated && state != PeerState.Disconnected) Next(PeerState.Disconnecting, () => Drop(null));
	}

	public static bool JoinRandomRoom(Hashtable expectedCustomRoomProperties, byte expectedMaxPlayers)
	{
		return Join("JoinRandomRoom", () => PhotonHost.rooms.FirstOrDefault(r => r.HasSeat
			&& (expectedMaxPlayers == 0 || r.maxPlayers == expectedMaxPlayers)
			&& (expectedCustomRoomProperties == null || expectedCustomRoomProperties.All(p => Equals(r.customProperties[p.Key], p.Value)))),
			"OnPhotonRandomJoinFailed", 32760, "No match found", false);
	}

	public static bool JoinRoom(string roomName)
	{
		return Join("JoinRoom", () => PhotonHost.rooms.FirstOrDefault(r => r.name == roomName && r.HasSeat),
			"OnPhotonJoinRoomFailed", 32758, "Game does not exist, is closed or is full", false);
	}

	/// <summary>A null name gets a unique one, as the server gives.</summary>
	public static bool CreateRoom(string roomName, RoomOptions roomOptions, TypedLobby typedLobby)
	{
		RoomOptions o = roomOptions ?? new RoomOptions();
		string name = roomName ?? Guid.NewGuid().ToString();
		return Join("CreateRoom", () =>
		{
			if (PhotonHost.rooms.Any(r => r.name == name)) return null;
			return PhotonHost.AddRoom(name, o.maxPlayers, 0, o.customRoomProperties);
		}, "OnPhotonCreateRoomFailed", 32766, "A game with the specified id already exists", true);
	}

	public static bool LeaveRoom()
	{
		if (!inRoom) { Debug.LogWarning("LeaveRoom() failed: not in a room."); return false; }
		Next(PeerState.Leaving, () =>
		{
			LeaveCurrentRoom();
			Next(PeerState.ConnectingToMasterserver, ToMaster);
			Send("OnLeftRoom");
		});
		return true;
	}

	/// <summary>Clones the prefab the host registered under this name; every PhotonView in it gets a
	/// fresh viewID and the local player as owner before Awake runs, as PUN does.</summary>
	public static GameObject Instantiate(string prefabName, Vector3 position, Quaternion rotation, int group)
	{
		if (!inRoom) { Debug.LogError("Failed to Instantiate prefab: " + prefabName + ". Client should be in a room. Current state: " + state); return null; }
		if (!PhotonHost.prefabs.TryGetValue(prefabName, out GameObject prefab)) { Debug.LogError("Failed to Instantiate prefab: " + prefabName + ". It is not a registered prefab."); return null; }
		foreach (PhotonView view in prefab.GetComponentsInChildren<PhotonView>(true))
		{
			view.viewID = player.ID * 1000 + ++lastViewId;
			view.owner = player;
		}
		GameObject go = (GameObject)GameObject.Instantiate(prefab, position, rotation);
		instantiated.Add(go);
		return go;
	}

	public static void Destroy(GameObject targetGo)
	{
		PhotonView view = targetGo.GetComponent<PhotonView>();
		if (view == null || !view.isMine) { Debug.LogError("Failed to network-remove " + targetGo.name + ": it has no PhotonView of this client."); return; }
		instantiated.Remove(targetGo);
		GameObject.Destroy(targetGo);
	}

	// A request answered by the server on a later frame.
	static void Next(PeerState newState, Action then)
	{
		state = newState;
		pending = then;
		pendingFrame = Time.frameCount;
		if (handler == null)
		{
			handler = new GameObject("PhotonMono").AddComponent<PhotonHandler>();
			GameObject.DontDestroyOnLoad(handler);
		}
	}

	static void ToMaster()
	{
		if (!PhotonHost.Reachable)
		{
			state = PeerState.Disconnected;
			Send("OnFailedToConnectToPhoton", DisconnectCause.ExceptionOnConnect);
			Send("OnDisconnectedFromPhoton");
		}
		else Next(PeerState.JoiningLobby, () =>
		{
			state = PeerState.JoinedLobby;
			Send("OnJoinedLobby");
			Send("OnReceivedRoomListUpdate");
		});
	}

	static bool Join(string operation, Func<Room> find, string failed, short code, string message, bool create)
	{
		PeerState back = state;
		if (back != PeerState.JoinedLobby)
		{
			Debug.LogError(operation + "() failed: the client is not on the master server. Current state: " + back);
			return false;
		}
		Next(PeerState.Joining, () =>
		{
			Room found = find();
			if (found == null)
			{
				state = back;
				Send(failed, new object[] { code, message });
				return;
			}
			player.ID = ++found.lastId;
			found.players.Add(player);
			room = found;
			state = PeerState.Joined;
			if (create) Send("OnCreatedRoom");
			Send("OnJoinedRoom");
		});
		return true;
	}

	// Leaving a room destroys what this client instantiated in it; an empty room closes.
	static void LeaveCurrentRoom()
	{
		if (room == null) return;
		room.players.Remove(player);
		if (room.playerCount == 0) PhotonHost.rooms.Remove(room);
		room = null;
		player.ID = -1;
		foreach (GameObject go in instantiated) GameObject.Destroy(go);
		instantiated.Clear();
	}

	// The connection closed: on Disconnect(), or with a failure message when the cloud went away.
	internal static void Drop(string failure)
	{
		LeaveCurrentRoom();
		state = PeerState.Disconnected;
		pending = null;
		if (failure != null) Send(failure, DisconnectCause.TimeoutDisconnect);
		Send("OnDisconnectedFromPhoton");
	}

	internal static void Send(string message, object arg = null)
	{
		foreach (GameObject go in Host.Scene().ToArray())
			if (go.activeInHierarchy) go.SendMessage(message, arg);
	}
}

// The hidden object that answers requests a frame after they were made.
class PhotonHandler : MonoBehaviour
{
	void Update()
	{
		if (!PhotonHost.Reachable && PhotonNetwork.connected) PhotonNetwork.Drop("OnConnectionFail");
		else if (PhotonNetwork.pending != null && Time.frameCount != PhotonNetwork.pendingFrame)
		{
			Action answer = PhotonNetwork.pending;
			PhotonNetwork.pending = null;
			answer();
		}
	}
}
