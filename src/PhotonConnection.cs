using UnityEngine;

/// <summary>
/// The connection to the Photon cloud: connects at start and on request, and shows its state on
/// the lobby's landing.
/// </summary>
public class PhotonConnection : MonoBehaviour
{
	public static PhotonConnection Instance;

	void Awake()
	{
		Instance = this;
		DontDestroyOnLoad(gameObject);
	}

	[SerializeField]
	private string Version = "1.2";
	[SerializeField]
	private CloudRegionCode Region = CloudRegionCode.eu;

	void Start()
	{
		RefreshServer();
	}

	/// <summary>
	/// Connects when disconnected. With PhotonController.shutdown set, a connection still under way
	/// is dropped first and OnDisconnectedFromPhoton connects again.
	/// </summary>
	public void RefreshServer()
	{
		PeerState state = PhotonNetwork.connectionStateDetailed;
		if (state == PeerState.PeerCreated || state == PeerState.Disconnected)
		{
			PhotonController.Instance.shutdown = false;
			if (PhotonNetwork.playerName == string.Empty)
			{
				PhotonNetwork.playerName = "Player " + Random.Range(1000, 10000);
			}
			PhotonNetwork.ConnectUsingSettings(Version);
		}
		else if (PhotonController.Instance.shutdown)
		{
			PhotonNetwork.Disconnect();
		}
		LobbyControler lobby = FindObjectOfType<LobbyControler>();
		if (lobby)
		{
			lobby.ConectingToServer();
		}
	}

	// After the frame's network work, so the labels show the state as it now is.
	void LateUpdate()
	{
		LobbyControler lobby = FindObjectOfType<LobbyControler>();
		if (lobby)
		{
			lobby.LandingUpdate();
		}
	}

	void OnJoinedLobby()
	{
		LobbyControler lobby = FindObjectOfType<LobbyControler>();
		if (lobby)
		{
			lobby.ConectedToServer();
			lobby.SetVersion(Version, Region.ToString().ToUpper());
		}
		MainUIControler.Instance.ReconnectionDone(true);
	}

	void OnFailedToConnectToPhoton()
	{
		Failed();
	}

	void OnConnectionFail()
	{
		Failed();
	}

	void OnDisconnectedFromPhoton()
	{
		if (PhotonController.Instance.shutdown)
		{
			RefreshServer();
		}
	}

	void Failed()
	{
		LobbyControler lobby = FindObjectOfType<LobbyControler>();
		if (lobby)
		{
			lobby.LandingFailed();
			lobby.SetVersion(Version, string.Empty, false);
		}
		MainUIControler.Instance.ReconnectionDone(false);
	}
}
