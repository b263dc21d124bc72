/*
 * Runs the multiplayer lobby UI. It has a landing panel shown while connecting to Photon and a
 * server panel where the player picks a game mode and browses rooms. The connection callbacks
 * (ConectingToServer, ConectedToServer, LandingFailed) enable or disable the play buttons and fill
 * the status labels. The mode buttons change the mode through RandomMatchmaker or refresh the room
 * list. Each refresh destroys the previous ServerButtonScript instances and rebuilds the list from
 * PhotonNetwork's room list, and while inside the lobby it schedules itself again every 10 seconds
 * with Invoke. AllRooms and ServerType decide whether rooms are filtered by their "mode" custom
 * property.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class LobbyControler : MonoBehaviour
{
	/// <summary>
	/// The landing panel.
	/// </summary>
	[SerializeField]
	private UIPanel LandingPanel;
	
	/// <summary>
	/// The server panel.
	/// </summary>
	[SerializeField]
	private UIPanel ServerPanel;
	
	/// <summary>
	/// The server labels.
	/// </summary>
	[SerializeField]
	private UILabel[] ServerLabels;
	
	/// <summary>
	/// The landing conected buttons.
	/// </summary>
	[SerializeField]
	private UIWidget LandingConectedButtons;
	
	/// <summary>
	/// The landing conected icon.
	/// </summary>
	[SerializeField]
	private UIWidget LandingConectedIcon;
	
	/// <summary>
	/// The quick play button.
	/// </summary>
	[SerializeField]
	private UIButton QuickPlayButton;
	
	/// <summary>
	/// The lobby play button.
	/// </summary>
	[SerializeField]
	private UIButton LobbyPlayButton;
	
	/// <summary>
	/// The custon play.
	/// </summary>
	[SerializeField]
	private UIWidget CustonPlay;
	
	/// <summary>
	/// The color of the button.
	/// </summary>
	[SerializeField]
	private Color ButtonColour;
	
	/// <summary>
	/// The landing failed icon.
	/// </summary>
	[SerializeField]
	private UIWidget LandingFailedIcon;
	
	/// <summary>
	/// The landing conecting label.
	/// </summary>
	[SerializeField]
	private UILabel LandingConectingLabel;
	
	/// <summary>
	/// The conection status levels.
	/// </summary>
	[SerializeField]
	private UILabel[] ConectionStatusLevels;

    /// <summary>
    /// Shown only by OpenGoogle. OpenLandingPanel, OpenSeverPanel and CloseAll all hide it.
    /// </summary>
    [SerializeField]
    private UIWidget GooglePlay;
	
	/// <summary>
	/// The server button prfab.
	/// </summary>
	[SerializeField]
	private ServerButtonScript ServerButtonPrfab;
	
	/// <summary>
	/// The room button parent.
	/// </summary>
	[SerializeField]
	private GameObject RoomButtonParent;
	
	/// <summary>
	/// The room grid.
	/// </summary>
	[SerializeField]
	private UIGrid RoomGrid;
	
	/// <summary>
	/// The mode grid.
	/// </summary>
	[SerializeField]
	private UIGrid ModeGrid;
	
	/// <summary>
	/// The mode icon.
	/// </summary>
	[SerializeField]
	private UISprite ModeIcon;
	
	/// <summary>
	/// The name of the mode.
	/// </summary>
	[SerializeField]
	private UILabel ModeName;
	
	/// <summary>
	/// The mode discrption.
	/// </summary>
	[SerializeField]
	private UILabel ModeDiscrption;
	
	/// <summary>
	/// The mode stats.
	/// </summary>
	[SerializeField]
	private UILabel ModeStats;
	
	/// <summary>
	/// The list button.
	/// </summary>
	[SerializeField]
	private UILabel ListButton;
	
	/// <summary>
	/// The type of the server.
	/// </summary>
    private ModeType ServerType;
	
	/// <summary>
	/// The buttons.
	/// </summary>
	private List<ServerButtonScript> ServerButtons;

	/// <summary>
	/// The conecting.
	/// </summary>
	private bool Conecting;
	
	/// <summary>
	/// Set true by OpenAll and false by OpenMode. When true, refreshes list every room with a free
	/// slot whatever its mode. When false, they list only rooms whose "mode" property matches
	/// ServerType.
	/// </summary>
	private bool AllRooms;

	
	/// <summary>
	/// The view.
	/// </summary>
	[SerializeField]
	private UIScrollView View;

    /// <summary>
    /// Exactly one of these two is made active by OpenLandingPanel, chosen by
    /// ControlScript.Instance.IsPremium.
    /// </summary>
    [SerializeField]
    private UIWidget MoreGamersLanding;
    [SerializeField]
    private UIWidget PremiumLanding;

	/// <summary>
	/// Parents for the landing vehicle icon, matching the premium or non-premium landing widget.
	/// </summary>
	[SerializeField]
	private Transform MoreGamersIcon;
	[SerializeField]
	private Transform PremiumIcon;

	/// <summary>
	/// MainIcon is the template that is instantiated. Icon holds the live copy, created in
	/// OpenLandingPanel and destroyed in CloseLandingPanel.
	/// </summary>
	[SerializeField]
	private UIVehicleMainScreen MainIcon;
	[SerializeField]
	private UIVehicleMainScreen Icon;


    /// <summary>
    /// Must hold exactly seven labels, in the slot order used by CalculatePlayers, or the counts
    /// are never written.
    /// </summary>
    [SerializeField]
    private UILabel[] PlayerCounts;

	/// <summary>
	/// ModeList and LobbyList are always toggled in opposite states by SwichLobby.
	/// </summary>
	[SerializeField]
	private GameObject ModeList;

	[SerializeField]
	private GameObject LobbyList;
	/// <summary>
	/// Opens the landing panel.
	/// </summary>
	public void OpenLandingPanel()
	{
		// The server panel is closed first so only the landing panel is visible.
		CloseSeverPanel();
		// An icon is only created when none exists, so reopening reuses it. CloseLandingPanel
		// nulls the reference so the next open builds a fresh one.
		if(Icon == null)
		{
			Icon = Instantiate(MainIcon) as UIVehicleMainScreen;
			Icon.Custom = false;
			Icon.Valid = false;
		} 
		
		if(ControlScript.Instance.IsPremium == true)
		{
			PremiumLanding.gameObject.SetActive(true);
			MoreGamersLanding.gameObject.SetActive(false);

			Icon.SetParent(PremiumIcon, true);

		}
		else
		{
			PremiumLanding.gameObject.SetActive(false);
			MoreGamersLanding.gameObject.SetActive(true);

			Icon.SetParent(MoreGamersIcon, true);
		}


        GooglePlay.gameObject.SetActive(false);
        LandingPanel.gameObject.SetActive(true);

	}

	
	/// <summary>
	/// Opens the sever panel.
	/// </summary>
	public void OpenSeverPanel()
	{
		// Closing the landing panel also destroys the landing vehicle icon.
		CloseLandingPanel();
        GooglePlay.gameObject.SetActive(false);
		ServerPanel.gameObject.SetActive(true);
        // Puts the selection marker back at its configured local position, matching the Random
        // mode opened on the next line.
        SelectIcon.transform.localPosition = SelectPosition;
        // Clears AllRooms and restarts the player count coroutine. Every visit to the server panel
        // therefore starts in filtered Random mode.
        OpenMode(ModeType.Random);
		// Shows the mode list and hides the lobby list.
		SwichLobby(true);
	}

    public void OpenGoogle()
    {
        this.GooglePlay.gameObject.SetActive(true);
    }


	/// <summary>
	/// Refreshes the every server.
	/// </summary>
	public void RefreshAllGameListEvent()
	{
		if(CheckConection() == true)
		{
			// AllRooms is set by OpenAll and cleared when a mode is opened; while it is true both
			// event methods route to the all-rooms path.
			if(AllRooms == false) 
			{
				RefreshGameListEvent();
			} else
			{
				// In all-rooms mode the mode grid is hidden so only the room grid shows.
				RoomGrid.gameObject.SetActive(true);
				ModeGrid.gameObject.SetActive(false);
                
				// Both pending refresh timers are cancelled before rebuilding, so only one
				// 10-second refresh loop runs at a time.
				if(PhotonNetwork.insideLobby == true)
				{
					CancelInvoke("RefreshGameList");
					CancelInvoke("RefreshAllGameList");
					RefreshAllGameList();
					return;
				}
				
				// Outside the lobby the list can't be built yet. ConectedToServer rebuilds it once
				// connected if the server panel is open.
				PhotonConnection.Instance.RefreshServer ();
			}
		}
	}
	
	
	/// <summary>
	/// Refreshes the game list event.
	/// </summary>
	public void RefreshGameListEvent()
	{ 
		if(CheckConection() == true)
		{
			// This method and RefreshAllGameListEvent hand off to each other by AllRooms. Each
			// forwards only in the branch the other handles directly, so they do not loop.
			if(AllRooms == true)
			{
				RefreshAllGameListEvent();
			} else
			{
				// Unlike the all-rooms path, the mode grid's visibility is left unchanged here.
				RoomGrid.gameObject.SetActive(true);
				
          		if(PhotonNetwork.insideLobby == true)
				{
					CancelInvoke("RefreshGameList");
					CancelInvoke("RefreshAllGameList");
					RefreshGameList();
					return;
				}
				PhotonConnection.Instance.RefreshServer ();
			}
		}
	}


	
	/// <summary>
	/// Refreshes the every game list.
	/// </summary>
	private void RefreshAllGameList()
	{
		// Also runs from Invoke, so each tick rechecks the connection. When disconnected nothing
		// is rescheduled and the refresh loop stops.
		if(CheckConection() == true)
		{
			// If AllRooms was cleared while a timer was pending, this tick falls through to the
			// filtered list, which then carries on the loop.
			if (AllRooms == false) 
			{
				RefreshGameList();
			} 
			else 
			{
				if(ServerButtons != null)
				{
					DestroyGameList();
				}
					
				ServerButtons = new List<ServerButtonScript>();
				ServerButtonScript serverButton;
				if(PhotonNetwork.insideLobby == true)
				{
					foreach(RoomInfo room in PhotonNetwork.GetRoomList())
					{ 
						// Full rooms are skipped: a room with 4 of 4 players gets no button, one
						// with 3 of 4 does.
						if (room.playerCount < room.maxPlayers)
						{
							serverButton = Instantiate(ServerButtonPrfab) as ServerButtonScript;
							serverButton.ButtonSetUp(room, View);
							serverButton.transform.parent = RoomButtonParent.transform; 
							serverButton.transform.localScale = new Vector3(1,1,1);
							ServerButtons.Add(serverButton);
						}
					}
		
					// Host and Back buttons are always added after the room buttons, even when no
					// room qualifies.
					serverButton = Instantiate(ServerButtonPrfab) as ServerButtonScript;
					serverButton.Host();
					serverButton.transform.parent = RoomButtonParent.transform; 
					serverButton.transform.localScale = new Vector3(1,1,1);
					ServerButtons.Add(serverButton);
		
					serverButton = Instantiate(ServerButtonPrfab) as ServerButtonScript;
					serverButton.Back();
					serverButton.transform.parent = RoomButtonParent.transform; 
					serverButton.transform.localScale = new Vector3(1,1,1);
					ServerButtons.Add(serverButton);

					// Reschedules this same method, keeping the all-rooms list fresh every 10
					// seconds while in the lobby.
					Invoke("RefreshAllGameList", 10.0f);
				}
				else
				{
					// Outside the lobby the list holds a single disconnected button, and no
					// refresh is scheduled.
					serverButton = Instantiate(ServerButtonPrfab) as ServerButtonScript;
					serverButton.Disconected();
					serverButton.transform.parent = RoomButtonParent.transform; 
					serverButton.transform.localScale = new Vector3(1,1,1);
					ServerButtons.Add(serverButton);
				}
				RoomGrid.Reposition();
				View.ResetPosition();
			}
		}
	}

    
	/// <summary>
	/// Refreshs the game list.
	/// </summary>
	private void RefreshGameList()
	{
		
		if (AllRooms == true) 
		{
			RefreshAllGameList();
		} 
		else 
		{
			if(ServerButtons != null)
			{
				DestroyGameList();
			}

			ServerButtons = new List<ServerButtonScript>();
			ServerButtonScript serverButton;
			if(PhotonNetwork.insideLobby == true)
			{
				foreach(RoomInfo room in PhotonNetwork.GetRoomList())
				{ 
					// A room is listed when it has a free slot and its "mode" property, converted
					// to int, equals ServerType as int. For example, with ServerType FlagMode, a
					// StarMode room is left out.
					if (room.playerCount < room.maxPlayers && Convert.ToInt32(room.customProperties["mode"]) == Convert.ToInt32(ServerType))
					{
						serverButton = Instantiate(ServerButtonPrfab) as ServerButtonScript;
						serverButton.ButtonSetUp(room, View);
						serverButton.transform.parent = RoomButtonParent.transform; 
						serverButton.transform.localScale = new Vector3(1,1,1);
						ServerButtons.Add(serverButton);
					}
				}
		
				serverButton = Instantiate(ServerButtonPrfab) as ServerButtonScript;
				serverButton.Host();
				serverButton.transform.parent = RoomButtonParent.transform; 
				serverButton.transform.localScale = new Vector3(1,1,1);
				ServerButtons.Add(serverButton);
		
				serverButton = Instantiate(ServerButtonPrfab) as ServerButtonScript;
				serverButton.Back();
				serverButton.transform.parent = RoomButtonParent.transform; 
				serverButton.transform.localScale = new Vector3(1,1,1);
				ServerButtons.Add(serverButton);
			
				// Reschedules the filtered refresh. Because RefreshAllGameList and this method
				// cancel each other's timers only through the event methods, the AllRooms
				// forwarding keeps the loop consistent.
				Invoke("RefreshGameList", 10.0f);
			}
			else
			{
				serverButton = Instantiate(ServerButtonPrfab) as ServerButtonScript;
				serverButton.Disconected();
				serverButton.transform.parent = RoomButtonParent.transform; 
				serverButton.transform.localScale = new Vector3(1,1,1);
				ServerButtons.Add(serverButton);
			}
			RoomGrid.enabled = true;
			View.ResetPosition();
			RoomGrid.Reposition();
		}
	}
	
	/// <summary>
	/// Destroys the game list.
	/// </summary>
	private void DestroyGameList()
	{
		// ServerButtons is nulled after destruction so the next refresh starts a new list.
		if(ServerButtons != null)
		{
			foreach(ServerButtonScript button in ServerButtons)
			{ 
				Destroy(button.gameObject);
			}
			ServerButtons = null;
		}
		RoomGrid.Reposition();
		View.ResetPosition();
	}

	
	/// <summary>
	/// Conectings to server.
	/// </summary>
	public void ConectingToServer()
	{
		// While Conecting is true, LandingUpdate keeps copying Photon's detailed connection state
		// into the status labels.
		Conecting = true;
		LandingFailedIcon.gameObject.SetActive(false); 
		SetConectionLabels(PhotonNetwork.connectionStateDetailed.ToString());
	} 

	
	/// <summary>
	/// Conecteds to server.
	/// </summary>
	public void ConectedToServer()
	{ 
		Conecting = false;
		SetConectionLabels("Connected");
		// Restores both play buttons: white default colour, collider enabled, and the Normal state
		// applied immediately.
		QuickPlayButton.defaultColor = Color.white;
		QuickPlayButton.collider2D.enabled = true;
		QuickPlayButton.SetState(UIButtonColor.State.Normal, true);
		LobbyPlayButton.defaultColor = Color.white;
		LobbyPlayButton.collider2D.enabled = true;
		LobbyPlayButton.SetState(UIButtonColor.State.Normal, true);

		SetConectionLabels(string.Empty);

		// The room list is only rebuilt when the server panel is currently showing.
		if(ServerPanel.gameObject.activeSelf == true)
		{
			RefreshAllGameList();
		} 
		
	}

	/// <summary>
	/// Updates the landing connection labels.
	/// </summary>
	public void LandingUpdate()
	{
		// Does nothing unless a connection attempt is in progress.
		if(Conecting == true)
		{
			SetConectionLabels(PhotonNetwork.connectionStateDetailed.ToString());
		}
	}
	
	/// <summary>
	/// Sets the conection labels.
	/// </summary>
	/// <param name='text'>
	/// Text.
	/// </param>
	private void SetConectionLabels(string text)
	{
		// Every label in ConectionStatusLevels receives the same text.
		foreach(UILabel label in ConectionStatusLevels)
		{
			label.text = text;
		}	
	}

	/// <summary>
	/// Refesh the conection.
	/// </summary>
	public void RefeshConection()
	{
		// Sets PhotonController's shutdown flag, then asks PhotonConnection to refresh the server.
		// CheckConection and RoomListTrigger call this when disconnected.
		PhotonController.Instance.shutdown = true;
		PhotonConnection.Instance.RefreshServer ();
	}
	
	/// <summary>
	/// Closes all.
	/// </summary>
	public void CloseAll()
	{
		CloseLandingPanel();
		CloseSeverPanel();
        GooglePlay.gameObject.SetActive(false);
	}
	
	/// <summary>
	/// Closes the sever panel.
	/// </summary>
	public void CloseSeverPanel()
	{
		ServerPanel.gameObject.SetActive(false);
	}

	/// <summary>
	/// Closes the landing panel.
	/// </summary>
	public void CloseLandingPanel()
	{
		LandingPanel.gameObject.SetActive(false);
		// Destroying the icon and clearing the field lets OpenLandingPanel create a new one next
		// time.
		if(this.Icon != null)
		{
			Destroy(Icon.gameObject);
			Icon = null;
		}
	}

	/// <summary>
	/// Sets the version.
	/// </summary>
	/// <param name='VersionNumber'>
	/// Version number.
	/// </param>
	/// <param name='region'>
	/// Region.
	/// </param>
	public void SetVersion(string VersionNumber, string region, bool contected = true)
	{
		// When connected, SetVersion("1.2", "eu") writes "v1.2 (eu)" to every server label.
		// Otherwise VersionNumber is written as is and region is ignored.
		if(contected == true)
		{
			string version = "v" + VersionNumber + " (" + region + ")";
			
			foreach(UILabel label in ServerLabels)
			{
				label.text = version;
			}
		} else
		{
			foreach(UILabel label in ServerLabels)
			{
				label.text = VersionNumber;
			}
		}
	}

	public void OpenMode(ModeType mode)
	{
        // Recounts players per mode each time a mode is opened.
        StartCoroutine(this.CalculatePlayers());
            
		// Clearing AllRooms switches later refreshes to the mode-filtered list.
		AllRooms = false;
		// OpenMode itself leaves ServerType unchanged. In the code shown, only UpdateMode and
		// OpenAll assign it.
		RandomMatchmaker.Instance.ChangeServerMode(mode);
		View.ResetPosition();
    }

	/// <summary>
	/// Opens all.
	/// </summary>
	public void OpenAll()
	{
		if(this.CheckConection() == true)
		{
			// Sets up the all-rooms view but does not refresh. The next refresh event lists every
			// room with a free slot.
			ModeDiscrption.text = "Mode Description: \n JoinAnyserver";
			ServerType = ModeType.Random;
			AllRooms = true;
			View.ResetPosition();
		}
	}

	/// <summary>
	/// Clicking the mode that is already selected only refreshes the room list. Otherwise it
	/// records an analytics screen hit, opens the mode and moves SelectIcon to the clicked icon's
	/// world position. The other Open* mode methods follow the same pattern.
	/// </summary>
	public void OpenRandom(Transform icon)
	{
		if(ServerType == ModeType.Random)
		{
			RefreshGameListEvent();
		}
		else
		{
			MainUIControler.Instance.SendAnaliticsScreenHit("RandonmGameMode");
			this.OpenMode(ModeType.Random);
			SelectIcon.transform.position = icon.position;
		}
	}
	
	/// <summary>
	/// Opens the coin mode.
	/// </summary>
	public void OpenCoin(Transform icon)
	{
		if(ServerType == ModeType.StarMode)
		{
			RefreshGameListEvent();
		}
		else
		{
			MainUIControler.Instance.SendAnaliticsScreenHit("Coin Mode");
			this.OpenMode(ModeType.StarMode);
			SelectIcon.transform.position = icon.position;
		}
	}
	public void OpenFlag(Transform icon)
	{
		if(ServerType == ModeType.FlagMode)
		{
			RefreshGameListEvent();
		}
		else
		{
			MainUIControler.Instance.SendAnaliticsScreenHit("Flag Mode");
			this.OpenMode(ModeType.FlagMode);
			SelectIcon.transform.position = icon.position;
		}
	}

    public void OpenInfection(Transform icon)
	{
		if(ServerType == ModeType.InfectionMode)
			{
				RefreshGameListEvent();
			}
		else
		{
			MainUIControler.Instance.SendAnaliticsScreenHit("Infection Mode");
			this.OpenMode(ModeType.InfectionMode);
			SelectIcon.transform.position = icon.position;
		}
	}

    public void OpenEndurance(Transform icon)
	{
		if(ServerType == ModeType.EnduranceRaceMode)
			{
				RefreshGameListEvent();
			}
		else
		{
			MainUIControler.Instance.SendAnaliticsScreenHit("Endurance Race Mode");
			this.OpenMode(ModeType.EnduranceRaceMode);
			SelectIcon.transform.position = icon.position;
		}
	}

	public void OpenDeathmatch(Transform icon)
	{
		if(ServerType == ModeType.DeathmatchMode)
		{
			RefreshGameListEvent();
		}
		else
		{
			MainUIControler.Instance.SendAnaliticsScreenHit("Deathmatch Mode Mode");
			this.OpenMode(ModeType.DeathmatchMode);
			SelectIcon.transform.position = icon.position;
		}
	}
	
	/// <summary>
	/// RaceBattleMode has no slot in CalculatePlayers, so its rooms add to no player count label.
	/// </summary>
	public void OpenRaceBattle(Transform icon)
	{
		if(ServerType == ModeType.RaceBattleMode)
		{
			RefreshGameListEvent();
		}
		else
		{
			MainUIControler.Instance.SendAnaliticsScreenHit("RaceBattleMode Mode");
			this.OpenMode(ModeType.RaceBattleMode);
			SelectIcon.transform.position = icon.position;
		}
	}
	public void OpenStunt(Transform icon)
	{
		if(ServerType == ModeType.StuntMode)
		{
			RefreshGameListEvent();
		}
		else
		{
			MainUIControler.Instance.SendAnaliticsScreenHit("Stunt Mode");
			this.OpenMode(ModeType.StuntMode);
			SelectIcon.transform.position = icon.position;
		}
	}

	/// <summary>
	/// Rooms the list trigger.
	/// </summary>
	public void RoomListTrigger()
	{
		// Same reconnection handling as CheckConection, but it reports ReconnectionState.Lobby
		// rather than QuickPlay.
		if(!PhotonNetwork.connected)
		{
			MainUIControler.Instance.OpenReconnection("Attempting to reconnect...", ReconnectionState.Lobby);
			this.RefeshConection();
			return;
		}
		
		RoomListTriggerResponse();
	}
	
	/// <summary>
	/// Rooms the list trigger response.
	/// </summary>
	public void RoomListTriggerResponse()
	{
		// The grid's visibility is the toggle state. If visible, the grid is closed and the button
		// reads "Room List". If hidden, the button reads "Back" and the list is refreshed.
		if(RoomGrid.gameObject.activeSelf == true)
		{
				CloseRooms();
				ListButton.text = "Room List";
		} else
		{
				ListButton.text = "Back";
				RefreshGameListEvent();
		}
	}
	
	/// <summary>
	/// Closes the rooms.
	/// </summary>
	public void CloseRooms()
	{
		RoomGrid.gameObject.SetActive(false);
		DestroyGameList();
	}
	
	/// <summary>
	/// Quicks the play.
	/// </summary>
	public void QuickPlay()
	{
		if(CheckConection() == true)
		{
			RandomMatchmaker.Instance.JoinRandomGame();
		}
	}

	/// <summary>
	/// Checks the conection.
	/// </summary>
	private bool CheckConection()
	{
		// Returns false after starting a reconnection, so callers just skip their work while
		// disconnected.
		if(PhotonNetwork.connected == false)
		{
			MainUIControler.Instance.OpenReconnection("Attempting to reconnect...", ReconnectionState.QuickPlay);
			this.RefeshConection();
			return false;
		}
		return true;
	}
	
	/// <summary>
	/// Updates the mode.
	/// </summary>
	/// <param name='baseMode'>
	/// Base mode.
	/// </param>
	public void UpdateMode(BaseMode baseMode)
	{
		// ServerType set here drives RefreshGameList's room filter and the same-mode test in the
		// Open* methods.
		ModeName.text = baseMode.ModeName;
		ModeDiscrption.text = baseMode.ModeDiscription;
		ModeStats.text = " STATS:\n" + baseMode.GetStats();
		ServerType = baseMode.ThisMode;
	}

	public void UpdateMode()
	{
		// Resets the mode panel to Random with no stats text.
		ModeName.text = "Random Mode";
		ModeDiscrption.text = "Loop through all game modes at random";
		ModeStats.text = string.Empty;
		ServerType = ModeType.Random;
	}
	
	/// <summary>
	/// Landings the failed.
	/// </summary>
	public void LandingFailed()
	{
		// Tints both play buttons with ButtonColour and disables their colliders so they can't be
		// clicked. ConectedToServer reverses this.
		QuickPlayButton.defaultColor = ButtonColour;
		QuickPlayButton.SetState(UIButtonColor.State.Normal, true);
		QuickPlayButton.collider2D.enabled = false;
		LobbyPlayButton.defaultColor = ButtonColour;
		LobbyPlayButton.SetState(UIButtonColor.State.Normal, true);
		LobbyPlayButton.collider2D.enabled = false;
		LandingConectingLabel.text = "Not Connected";
		LandingFailedIcon.gameObject.SetActive(true);
	}

	IEnumerator CalculatePlayers()
	{
		// Waits until the end of the current frame before reading the room list.
		yield return new WaitForEndOfFrame();

		var rooms = PhotonNetwork.GetRoomList();

        // One slot per counted mode, in order: Random, StarMode, FlagMode, InfectionMode,
        // EnduranceRaceMode, StuntMode, DeathmatchMode. For example, two FlagMode rooms with 3 and
        // 5 players give slot 2 a total of 8.
        int[] PlayerNumbers = new int[7];

		for(int i = 0; i < rooms.Length; ++i)
		{
			// The "mode" property is unboxed as int, then narrowed to byte and cast to ModeType. A
			// value stored under any other type fails the unboxing cast.
			switch((ModeType)(byte)(int)rooms[i].customProperties["mode"])
			{
				case ModeType.Random:
					PlayerNumbers[0] += rooms[i].playerCount;
				break;
			case ModeType.StarMode:
					PlayerNumbers[1] += rooms[i].playerCount;
				break;
			case ModeType.FlagMode:
					PlayerNumbers[2] += rooms[i].playerCount;
				break;
			case ModeType.InfectionMode:
					PlayerNumbers[3] += rooms[i].playerCount;
				break;
			case ModeType.EnduranceRaceMode:
					PlayerNumbers[4] += rooms[i].playerCount;
				break;
			case ModeType.StuntMode:
					PlayerNumbers[5] += rooms[i].playerCount;
				break;
			case ModeType.DeathmatchMode:
					PlayerNumbers[6] += rooms[i].playerCount;
				break;
				}
		}

        // Labels are written only when exactly seven are assigned, each showing its slot's total.
        if (this.PlayerCounts.Length == PlayerNumbers.Length)
        {


            for (int i = 0; i < PlayerNumbers.Length; ++i)
            {
                PlayerCounts[i].text = "Players online:\n" + PlayerNumbers[i].ToString();
            }
        }
	}

	/// <summary>
	/// Local position SelectIcon returns to in OpenSeverPanel. The Open* methods move it in world
	/// space instead.
	/// </summary>
	[SerializeField]
	private Vector3 SelectPosition;

	[SerializeField]
	private UISprite SelectIcon;
	
	/// <summary>
	/// true shows the mode list, false shows the lobby list.
	/// </summary>
	private void SwichLobby(bool isMode)
	{
		ModeList.gameObject.SetActive(isMode);
		LobbyList.gameObject.SetActive(!isMode);
	}
	/// <summary>
	/// Refreshes rooms first, then shows the lobby list.
	/// </summary>
	public void GoToLobby()
	{
		RefreshGameListEvent();
		SwichLobby(false);
	}
	/// <summary>
	/// Hides the room grid and destroys its buttons before showing the mode list.
	/// </summary>
	public void GoToMode()
	{
		CloseRooms();
		SwichLobby(true);

	}
	
		
				
}
