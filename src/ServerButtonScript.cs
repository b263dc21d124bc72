using UnityEngine;

/// <summary>
/// One button of the lobby's room list: a room (its "GameName" label is what JoinExistingGame
/// joins), Host, Back, or the one shown while disconnected. NGUI sends OnClick.
/// </summary>
public class ServerButtonScript : MonoBehaviour
{
	[SerializeField]
	private UILabel GameName;
	[SerializeField]
	private UILabel Players;

	private ServerButon Type;

	public void ButtonSetUp(RoomInfo room, UIScrollView view)
	{
		Set(ServerButon.Room, room.name, room.playerCount + "/" + room.maxPlayers);
	}

	public void Host()
	{
		Set(ServerButon.Host, "Host Game", string.Empty);
	}

	public void Back()
	{
		Set(ServerButon.Back, "Back", string.Empty);
	}

	public void Disconected()
	{
		Set(ServerButon.NotConected, "Not Connected", "Tap to reconnect");
	}

	void Set(ServerButon type, string name, string players)
	{
		Type = type;
		GameName.text = name;
		Players.text = players;
	}

	void OnClick()
	{
		if (Type == ServerButon.Room)
		{
			GetComponent<JoinExistingGame>().JoinGame();
		}
		else if (Type == ServerButon.Host)
		{
			RandomMatchmaker.Instance.CreateGame();
		}
		else if (Type == ServerButon.Back)
		{
			FindObjectOfType<LobbyControler>().GoToMode();
		}
		else
		{
			FindObjectOfType<LobbyControler>().RefreshGameListEvent();
		}
	}
}
