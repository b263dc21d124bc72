/*
 * Runs the multiplayer game end to end against a simulated Photon host. Scene builds the game
 * world, the lobby level and the Coliseum map. Each test then steps frames, sets room or player
 * properties, or receives RPCs, and reads lobby and HUD labels back by field name. Mode, Lobby,
 * Map and Point build the objects, Room builds the properties a room advertises, and Text and
 * Buttons read the results. The fields lobby, stars and car are filled only by Scene and its level
 * callbacks, so Scene or JoinStars must run before a test touches them. Each test ends by checking
 * that no exception was raised during its frames.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ExitGames.Client.Photon;
using UnityEngine;
using Xunit;

public class MultiplayerTests : GameTest
{
	/// <summary>
	/// Assigned only by the Lobby callback when level 1 loads, so it stays null until Scene has
	/// loaded the menu.
	/// </summary>
	LobbyControler lobby;
	/// <summary>
	/// The Stars mode built by Scene; tests send its StartCountdown RPC through this mode's
	/// photonView.
	/// </summary>
	BaseMode stars;
	/// <summary>
	/// The registered network car prefab; tests instantiate copies of it to give other players a
	/// car.
	/// </summary>
	GameObject car;

	// The game with the Photon object's managers and two modes, the HUD's idle warning, the network
	// car, the menu level (1) that holds the lobby and the Coliseum map with three start slots.
	void Scene()
	{
		World.Game();
		GameObject photon = GameObject.FindGameObjectWithTag("Photon");
		// PhotonConnection goes on the object tagged Photon, which also becomes the parent of both
		// mode objects.
		World.Add<PhotonConnection>(photon);
		stars = Mode(photon, "Stars", ModeType.StarMode, "Coin");
		// Stars is listed before Flags, and Maps holds only Coliseum, which is why Room always
		// advertises that map.
		World.Set(RandomMatchmaker.Instance, "Modes", new[] { stars, Mode(photon, "Flags", ModeType.FlagMode, "Flag") });
		World.Set(RandomMatchmaker.Instance, "Maps", new[] { MapSelection.Coliseum });
		// Starts disabled; D4 checks that a key press leaves it disabled again after the warning
		// has shown.
		World.Add<IdleWarning>(Hud.gameObject).enabled = false;
		car = World.Vehicle("PhotonCar");
		PhotonHost.AddPrefab(car);
		// Lobby and Map run as their levels load, so lobby is set and the map placed only after
		// LoadLevel takes effect.
		Host.AddLevel(1, "Menu", Lobby);
		Host.AddLevel(17, "Coliseum", Map);
		Application.LoadLevel(1);
	}

	/// <summary>
	/// Builds one mode under the Photon object. D2 and D3 check the values set here: the
	/// description reads "Most Stars wins", ScoreType yields "Stars: 4" on the HUD, the single tip
	/// appears as the countdown body, and the 30 second round shows "0:29" half a second in. The
	/// save keys CoinWins and CoinBest used by the tests begin with the StatsName "Coin".
	/// </summary>
	static BaseMode Mode(GameObject photon, string name, ModeType type, string stats)
	{
		GameObject go = World.Object(name, photon.transform);
		// The view id is 900 plus the mode's enum value, so the two modes never share an id.
		World.Add<PhotonView>(go).viewID = 900 + (int)type;
		BaseMode mode = World.Add<BaseMode>(go);
		mode.ModeName = name;
		mode.ModeDiscription = "Most " + name + " wins";
		mode.ThisMode = type;
		mode.ScoreType = name;
		mode.StatsName = stats;
		mode.GameTips = new[] { "Boost to the top" };
		mode.RoundTime = 30f;
		return mode;
	}

	void Lobby()
	{
		GameObject go = World.Object("Lobby");
		lobby = World.Add<LobbyControler>(go);
		// The buttons get 2D colliders because the tests judge whether QuickPlay is usable from
		// collider2D.enabled.
		World.Add<Collider2D>(World.Get<UIButton>(lobby, "QuickPlayButton").gameObject);
		World.Add<Collider2D>(World.Get<UIButton>(lobby, "LobbyPlayButton").gameObject);
		// Seven player count labels for indexes 0 to 6; D1 reads the one at index 2.
		World.Set(lobby, "PlayerCounts", Enumerable.Range(0, 7).Select(i => World.Add<UILabel>(World.Object("Count" + i, go.transform))).ToArray());
		// Template for room buttons: it carries JoinExistingGame, and the lobby keeps it as
		// ServerButtonPrfab.
		GameObject button = Host.Prefab(World.Object("ServerButton"));
		button.SetActive(true);
		World.Add<JoinExistingGame>(button);
		World.Set(lobby, "ServerButtonPrfab", World.Add<ServerButtonScript>(button));
		go.SetActive(true);
	}

	static void Map()
	{
		GameObject level = World.Object("Coliseum");
		MapController map = World.Add<MapController>(level);
		map.thisMap = MapSelection.Coliseum;
		// Three start slots at x = 0, 10 and 20, all at height 1; D2 expects the first joiner in
		// slot 0.
		map._variedStartPositions = Enumerable.Range(0, 3).Select(i => Point("Slot" + i, level, new Vector3(i * 10, 1, 0))).ToArray();
		// One coin box spanning (-20, 2, -20) to (20, 6, 20); D2 checks that the cargo drop zone's
		// x falls within -20 to 20.
		map.CoinBoxes = new[] { new Cube { Min = Point("Min", level, new Vector3(-20, 2, -20)).transform, Max = Point("Max", level, new Vector3(20, 6, 20)).transform } };
		level.SetActive(true);
	}

	static GameObject Point(string name, GameObject parent, Vector3 at)
	{
		GameObject point = World.Object(name, parent.transform);
		point.transform.position = at;
		return point;
	}

	static Hashtable Room(ModeType mode)
	{
		// Both values are stored as ints; D1 checks that "mode" comes back from the joined room as
		// an int.
		return new Hashtable { { "mode", (int)mode }, { "map", (int)MapSelection.Coliseum } };
	}

	static InGameUI Hud { get { return World.Get<InGameUI>(MainUIControler.Instance, "InGame"); } }

	/// <summary>
	/// The named field may hold a single UILabel or an array of them; for an array, only the first
	/// label's text is returned.
	/// </summary>
	static string Text(object owner, string label)
	{
		object field = World.Get<object>(owner, label);
		return field is UILabel[] labels ? labels[0].text : ((UILabel)field).text;
	}

	List<string> Buttons()
	{
		// Game names of the lobby's room buttons in list order, which the room-list tests join
		// with commas.
		return World.Get<List<ServerButtonScript>>(lobby, "ServerButtons").Select(b => Text(b, "GameName")).ToList();
	}

	// Connected; a Stars room of others, joined through the lobby's Stars button and QuickPlay.
	void JoinStars(int others)
	{
		Scene();
		// Three frames connect and join the lobby; D1 shows the status moving through Connecting
		// and JoiningLobby to empty over these frames.
		Host.Frames(3);
		// An eight-seat Stars room already holding the given number of other players, so QuickPlay
		// joins it rather than creating one.
		PhotonHost.AddRoom("Arena", 8, others, Room(ModeType.StarMode));
		lobby.OpenCoin(lobby.transform);
		lobby.QuickPlay();
		// Two frames are enough to join the room and load the Coliseum level.
		Host.Frames(2);
	}

	[Fact]
	public void D1_TheLobbyConnectsShowsTheModesAndQuickPlayMakesARoomOfTheMode()
	{
		Scene();
		// Set before the first frame so the Stars stats label shown later reads "1st Place Wins:
		// 2".
		SaveGameHandler.instance.SetScore("CoinWins", 2);
		Host.Frame();
		Assert.Equal("Connecting", Text(lobby, "ConectionStatusLevels"));
		Host.Frame();
		Assert.Equal("JoiningLobby", Text(lobby, "ConectionStatusLevels"));
		Host.Frame();
		Assert.Equal("", Text(lobby, "ConectionStatusLevels"));
		Assert.Equal("v1.2 (EU)", Text(lobby, "ServerLabels"));
		Assert.True(World.Get<UIButton>(lobby, "QuickPlayButton").collider2D.enabled);

		PhotonHost.AddRoom("Flagged", 8, 3, Room(ModeType.FlagMode));
		lobby.OpenSeverPanel();
		// Until a mode is picked, the panel names Random Mode.
		Assert.Equal("Random Mode", Text(lobby, "ModeName"));
		lobby.OpenCoin(lobby.transform);
		Host.Frame();
		Assert.Equal("Stars", Text(lobby, "ModeName"));
		Assert.Equal("Most Stars wins", Text(lobby, "ModeDiscrption"));
		// Best reads 0 because no CoinBest score was ever saved.
		Assert.Equal(" STATS:\n1st Place Wins: 2\nBest: 0", Text(lobby, "ModeStats"));
		Assert.Equal("Players online:\n3", World.Get<UILabel[]>(lobby, "PlayerCounts")[2].text);

		// Only a Flag room exists, so quick play on Stars has to create a room, and the room's
		// "mode" property must be StarMode.
		lobby.QuickPlay();
		Host.Frames(3);
		Assert.True(PhotonNetwork.inRoom);
		Assert.Equal((int)ModeType.StarMode, Assert.IsType<int>(PhotonNetwork.room.customProperties["mode"]));
		Assert.Equal("Coliseum", Host.LoadedLevelName);
		Assert.Empty(Host.Exceptions);
	}

	[Theory]
	[InlineData("OpenCoin", "Open,Host Game,Back")]
	[InlineData("OpenAll", "Open,Flag,Any,Host Game,Back")]
	[InlineData("OpenAll,OpenCoin", "Open,Host Game,Back")]
	[InlineData("GoToLobby", "Any,Host Game,Back")]
	public void D1_TheRoomListShowsTheModesRoomsWithASeatAndAButtonJoinsItsRoom(string mode, string expected)
	{
		Scene();
		Host.Frames(3);
		PhotonHost.AddRoom("Open", 8, 2, Room(ModeType.StarMode));
		PhotonHost.AddRoom("Full", 4, 4, Room(ModeType.StarMode));
		PhotonHost.AddRoom("Flag", 8, 1, Room(ModeType.FlagMode));
		PhotonHost.AddRoom("Any", 8, 1, Room(ModeType.Random));
		lobby.OpenSeverPanel();
		foreach (string open in mode.Split(','))
		{
			// Only OpenCoin takes an argument, a transform; the other methods are called with
			// none.
			typeof(LobbyControler).GetMethod(open).Invoke(lobby, open == "OpenCoin" ? new object[] { lobby.transform } : null);
		}
		lobby.GoToLobby();
		Assert.Equal(expected, string.Join(",", Buttons()));

		Host.Frame();
		// Clicking the first button must join that room, so the joined room's name equals the
		// first expected entry.
		World.Get<List<ServerButtonScript>>(lobby, "ServerButtons")[0].SendMessage("OnClick");
		Host.Frames(2);
		Assert.Equal(expected.Split(',')[0], PhotonNetwork.room.name);
		Assert.Empty(Host.Exceptions);
	}

	[Theory]
	[InlineData("QuickPlay")]
	[InlineData("RoomListTrigger")]
	[InlineData("GoToLobby")]
	[InlineData("Not Connected")]
	public void D1_OfflineTheListRefreshesToOneButtonAndAnyEntryReconnectsBehindTheNote(string entry)
	{
		Scene();
		Host.Frames(3);
		lobby.OpenSeverPanel();
		lobby.GoToLobby();
		PhotonHost.Reachable = false;
		Host.Frames(21, 0.5f);
		Assert.Equal("Not Connected", string.Join(",", Buttons()));
		Assert.Equal("Not Connected", Text(lobby, "LandingConectingLabel"));
		Assert.False(World.Get<UIButton>(lobby, "QuickPlayButton").collider2D.enabled);

		PhotonHost.Reachable = true;
		if (entry == "Not Connected")
		{
			World.Get<List<ServerButtonScript>>(lobby, "ServerButtons")[0].SendMessage("OnClick");
		}
		else
		{
			typeof(LobbyControler).GetMethod(entry).Invoke(lobby, null);
		}
		GameObject note = World.Get<GameObject>(MainUIControler.Instance, "NotePanel");
		Assert.True(note.activeSelf);
		Assert.Equal("Attempting to reconnect...", Text(MainUIControler.Instance, "NoteBody"));
		Host.Frames(3);
		Assert.True(PhotonNetwork.insideLobby);
		Assert.False(note.activeSelf);
		Assert.True(World.Get<UIButton>(lobby, "QuickPlayButton").collider2D.enabled);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void D2_AJoinedRoomLoadsItsMapSpawnsThePaintedCarAndPlaysTheRoundOnTheHud()
	{
		Scene();
		CarInfo saved = SaveGameHandler.instance.GetCar();
		// A custom colour of (0.2, 0.4, 0.6) must reach this player's spawned car renderer.
		saved.currentColour = "Custom";
		saved.customColour = new colour { r = 0.2f, g = 0.4f, b = 0.6f };
		Host.Frames(3);
		PhotonHost.AddRoom("Arena", 8, 2, Room(ModeType.StarMode));
		lobby.OpenCoin(lobby.transform);
		lobby.QuickPlay();
		Host.Frames(2);

		MapController map = RandomMatchmaker.Instance.gameMap;
		GameObject mine = ControlScript.Instance.newVehicle;
		Assert.Equal("PhotonCar(Clone)", mine.name);
		Assert.Equal(map._variedStartPositions[0].transform.position, mine.transform.position);
		Assert.Equal("PlayerCar", mine.tag);
		Assert.True(ControlScript.Instance.multiPlayer);
		Assert.Equal(new Color(0.2f, 0.4f, 0.6f), mine.transform.Find("Renderer").renderer.material.color);
		PhotonPlayer bob = PhotonNetwork.otherPlayers[0];
		bob.name = "Bob";
		// Bob's custom pattern with colour (1, 0, 0) must paint his car red one frame after he
		// owns it.
		bob.SetCustomProperties(new Hashtable { { "pattern", "Custom" }, { "colour", new Vector3(1, 0, 0) }, { "paintType", 0 } });
		GameObject theirs = (GameObject)UnityEngine.Object.Instantiate(car);
		PhotonHost.SetOwner(theirs.GetPhotonView(), bob);
		Host.Frame();
		Assert.Equal(Color.red, theirs.transform.Find("Renderer").renderer.material.color);

		// Before StartCountdown, the HUD and score menu both report that the round is waiting.
		Assert.Equal("Waiting For Players", Text(Hud, "SubtitleLable"));
		Hud.OpenScoreMenu();
		Assert.Equal("Waiting for round to start", Text(Hud, "ScoreMenuPLayersLable"));
		PhotonHost.ReceiveRpc(stars.photonView, "StartCountdown");
		Assert.Equal("[FFFF00]Next Mode Stars[-]", Text(Hud, "TitleLable"));
		Assert.Equal("10", Text(Hud, "CountDownLable"));
		Assert.Equal("Boost to the top", Text(Hud, "BodyLable"));
		// The countdown starts at 10; 19 half-second frames (9.5 s) bring it to "1", and half a
		// second more shows "Go".
		Host.Frames(19, 0.5f);
		Assert.Equal("1", Text(Hud, "CountDownLable"));
		Host.Frame(0.5f);
		Assert.Equal("Go", Text(Hud, "CountDownLable"));

		// Three players: Bob on 7, this player on 4, and the room's unnamed third player on 0,
		// which ranks this player 2 of 3.
		PhotonNetwork.player.SetCustomProperties(new Hashtable { { "score", 4 } });
		bob.SetCustomProperties(new Hashtable { { "score", 7 } });
		Host.Frame(0.5f);
		Assert.Equal("0:29", Text(Hud, "ModeTimerLabel"));
		Assert.Equal("2", Text(Hud, "PosLable"));
		Assert.Equal("/3", Text(Hud, "PlayerNumberLable"));
		Assert.Equal("Stars: 4", Text(Hud, "ScoreLabel"));
		Assert.Equal("1. Bob 7\n2. " + PhotonNetwork.playerName + " 4\n3.  0", Text(Hud, "PlayerListLable"));
		Hud.OpenScoreMenu();
		Assert.Equal("1\n2\n3", Text(Hud, "ScoreMenuPosLable"));
		Assert.Equal("7\n4\n0", Text(Hud, "ScoreMenuSocreLable"));

		// Another 30 s of frames ends the 30 s round: the best score of 4 is saved, but CoinWins
		// stays 0 because Bob finished first.
		Host.Frames(60, 0.5f);
		Assert.Equal("Game Over", Text(Hud, "CountDownLable"));
		Assert.Equal(4, SaveGameHandler.instance.GetScore("CoinBest"));
		Assert.Equal(0, SaveGameHandler.instance.GetScore("CoinWins"));
		Vector3 drop = map.GetCargoDropZone();
		// The drop zone sits at CargoYPosition, with its x taken from inside the single coin box.
		Assert.Equal(map.CargoYPosition, drop.y);
		Assert.InRange(drop.x, -20, 20);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void D2_AWonRoundCountsTheWinAndUnlocksItsAchievements()
	{
		JoinStars(1);
		PhotonHost.ReceiveRpc(stars.photonView, "StartCountdown");
		PhotonNetwork.player.SetCustomProperties(new Hashtable { { "score", 9 } });
		// With one silent opponent and a score of 9, 90 half-second frames (45 s) cover the 10 s
		// countdown and the 30 s round, so the round must be won.
		Host.Frames(90, 0.5f);
		Assert.Equal("Game Over", Text(Hud, "CountDownLable"));
		Assert.Equal(1, SaveGameHandler.instance.GetScore("CoinWins"));
		Assert.True(AchievementManager.Instance.GeneralAchievements["On My First Whistle"].Unlocked);
		Assert.True(AchievementManager.Instance.ModeAchievements["Pocket Money"].Unlocked);
		Assert.Empty(Host.Exceptions);
	}

	[Theory]
	[InlineData(2, 2)]
	[InlineData(3, -1)]
	public void D2_TheCarTakesTheSlotOfItsRankByPlayerIdHighestFirst(int later, int slot)
	{
		JoinStars(2);
		PhotonNetwork.Destroy(ControlScript.Instance.newVehicle);
		Host.Frame();
		for (int i = 0; i < later; i++)
		{
			PhotonHost.AddPlayer("Later" + i);
		}
		MapController map = RandomMatchmaker.Instance.gameMap;
		map.MultiplayerSetup(true);
		int at = Array.FindIndex(map._variedStartPositions, p => p.transform.position == ControlScript.Instance.newVehicle.transform.position);
		// Past the last slot the car takes any of them.
		Assert.InRange(at, 0, 2);
		Assert.True(slot < 0 || slot == at);
	}

	[Fact]
	public void D3_AHostedStarsRoundShowsTheStarsAndEachPlayersOwnStarsAreItsScore()
	{
		Scene();
		Host.Frames(3);
		lobby.OpenCoin(lobby.transform);
		// With no rooms listed, quick play creates the room, so this player hosts and runs the
		// star logic.
		lobby.QuickPlay();
		Host.Frames(3);
		PhotonPlayer bob = PhotonHost.AddPlayer("Bob");
		PhotonHost.AddPlayer("Ann");
		GameObject go = World.Object("StarMode");
		PhotonView view = World.Add<PhotonView>(go);
		PunStarMode mode = World.Add<PunStarMode>(go);
		// Three stars start hidden and share four possible positions; the Current object marks the
		// star being collected and is coloured from coinColours.
		mode.coins = Enumerable.Range(0, 3).Select(i => World.Add<PunStarCoin>(World.Object("Star" + i, go.transform)).gameObject).ToArray();
		Array.ForEach(mode.coins, c => c.SetActive(false));
		mode.coinPositions = Enumerable.Range(0, 4).Select(i => Point("At" + i, go, new Vector3(i * 5, 2, 30)).transform).ToArray();
		MeshRenderer current = World.Add<MeshRenderer>(World.Object("Current", go.transform));
		current.material = new Material(Shader.Find("Diffuse"));
		mode.currentCoin = new[] { current.gameObject };
		mode.coinColours = new[] { new ColourData { name = "Gold", colour = Color.yellow } };
		mode.coinSound1 = AudioClip.Create("Coin1", 10, 1, 44100, false);
		mode.coinSound2 = AudioClip.Create("Coin2", 10, 1, 44100, false);
		mode.coinEffect = Host.Prefab(World.Object("Sparkle"));
		mode.coinEffect.SetActive(true);
		go.SetActive(true);
		GameObject mine = ControlScript.Instance.newVehicle;
		Collider front = mine.transform.Find("Body/frontcol").GetComponent<Collider>();

		// After 10 s the stars are still hidden; 1.5 s later all three are shown at three
		// different positions taken from coinPositions, and the sparkle appears at this player's
		// car.
		Host.Frames(20, 0.5f);
		Assert.All(mode.coins, c => Assert.False(c.activeSelf));
		Host.Frames(3, 0.5f);
		Assert.All(mode.coins, c => Assert.True(c.activeSelf));
		Assert.Equal(3, mode.coins.Select(c => c.transform.position).Distinct().Count());
		Assert.All(mode.coins, c => Assert.Contains(c.transform.position, mode.coinPositions.Select(p => p.position)));
		Assert.Equal(mine.transform.position, GameObject.Find("Sparkle(Clone)").transform.position);

		GameObject theirs = (GameObject)UnityEngine.Object.Instantiate(car);
		// Only this player's front collider collects: another car's front collider and this car's
		// main collider leave the star active.
		mode.coins[0].SendMessage("OnTriggerEnter", theirs.transform.Find("Body/frontcol").GetComponent<Collider>());
		mode.coins[0].SendMessage("OnTriggerEnter", mine.collider);
		Assert.True(mode.coins[0].activeSelf);
		mode.coins[0].SendMessage("OnTriggerEnter", front);
		Assert.False(mode.coins[0].activeSelf);
		// Collecting hides the marker and gives it the Gold colour; 11 half-second frames (5.5 s)
		// later it is shown again.
		Assert.False(current.gameObject.activeSelf);
		Assert.Equal(Color.yellow, current.material.color);
		Host.Frames(11, 0.5f);
		Assert.True(current.gameObject.activeSelf);
		// Bob takes star 2 by RPC, so only stars 0 and 1 produce CollectCoin RPCs from this
		// player, and this player's tally reaches 2.
		PhotonHost.ReceiveRpc(view, "CollectCoin", 2, bob.ID);
		bob.SetCustomProperties(new Hashtable { { "score", 1 } });
		Host.Frame(0.5f);
		mode.coins[1].SendMessage("OnTriggerEnter", front);
		Host.Frame(0.5f);
		Assert.Equal(new[] { 0, 1 }, PhotonHost.SentRpcs.Where(r => r.method == "CollectCoin").Select(r => (int)r.args[0]));
		Assert.Equal(2, mode.myCoinsCollected);
		Assert.Equal("Stars: 2", Text(Hud, "ScoreLabel"));
		Hud.OpenScoreMenu();
		Assert.Equal("2\n1\n0", Text(Hud, "ScoreMenuSocreLable"));
		Assert.StartsWith(PhotonNetwork.playerName + "\nBob", Text(Hud, "ScoreMenuPLayersLable"));
		// Every star has been taken, so the current star is not shown again.
		Host.Frames(11, 0.5f);
		Assert.False(current.gameObject.activeSelf);

		// SpawnCoin brings star 0 back, letting this player collect a third star.
		PhotonHost.ReceiveRpc(view, "SpawnCoin", 0, 3);
		mode.coins[0].SendMessage("OnTriggerEnter", front);
		Host.Frame();
		Assert.Equal(new[] { "Coin1", "Coin1", "Coin1", "Coin2" }, Host.Played.Select(c => c.name).Where(n => n.StartsWith("Coin")));
		// Ending the round saves a win and a best of 3, the three stars this player collected.
		Host.Frames(60, 0.5f);
		Assert.Equal(1, SaveGameHandler.instance.GetScore("CoinWins"));
		Assert.Equal(3, SaveGameHandler.instance.GetScore("CoinBest"));
		// The next round's first star scores 1 again.
		Host.Frames(32, 0.5f);
		mode.coins[1].SendMessage("OnTriggerEnter", front);
		Assert.Equal(1, PhotonNetwork.player.customProperties["score"]);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void D4_AnIdlePlayerIsWarnedAKeyCancelsAndAtZeroTheRoomIsLeft()
	{
		JoinStars(1);
		// With 30 s of allowed idling, 29.5 s passes without a warning and the warning shows at 30
		// s with 9 on its timer.
		World.Set(PhotonController.Instance, "IdleTime", 30f);
		GameObject timer = World.Get<GameObject>(Hud, "KickTimmerWidget");
		IdleWarning warning = Hud.GetComponent<IdleWarning>();
		Host.Frames(59, 0.5f);
		Assert.False(timer.activeSelf);
		Host.Frame(0.5f);
		Assert.True(timer.activeSelf);
		Assert.Equal("9", Text(Hud, "KickTimmerLable"));
		// A key press hides the timer and disables the warning component.
		Host.Press(KeyCode.Space);
		Host.Frame(0.5f);
		Host.Release(KeyCode.Space);
		Assert.False(timer.activeSelf);
		Assert.False(warning.enabled);

		// While an advert is showing, 40 s of idling never brings up the warning.
		PhotonController.Instance.ShowingAdvert = true;
		Host.Frames(80, 0.5f);
		Assert.False(timer.activeSelf);
		PhotonController.Instance.ShowingAdvert = false;
		Host.Frames(60, 0.5f);
		Assert.True(timer.activeSelf);
		// Once the warning is back, the player is still in the room 10 s later but leaves within
		// 1.5 s more, returning to Menu in single-player.
		Host.Frames(20, 0.5f);
		Assert.True(PhotonNetwork.inRoom);
		Host.Frames(3, 0.5f);
		Assert.False(PhotonNetwork.inRoom);
		Assert.Equal("Menu", Host.LoadedLevelName);
		Assert.False(ControlScript.Instance.multiPlayer);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void D5_InfectionPlayersAndTeleportersSpawnAtTheFirstFreePoints()
	{
		// Connects and creates a room directly, without the lobby scene, so the player manager can
		// spawn network objects.
		PhotonNetwork.ConnectUsingSettings("1.2");
		Host.Frames(3);
		PhotonNetwork.CreateRoom("Infection", new RoomOptions(), TypedLobby.Default);
		Host.Frames(2);
		GameObject go = World.Object("PlayerManager");
		PlayerManager manager = World.Add<PlayerManager>(go);
		SpawnClass classes = World.Add<SpawnClass>(go);
		// Zombie points sit at (0,0,0) and (20,0,100), the survivor point at (0,0,100), and
		// checkpoints at (0,0,100) and (20,0,200).
		manager.ZombiePositions = Points<CheckPlayerPosition>(go, 2, 0);
		manager.SurvivorPositions = Points<CheckPlayerPosition>(go, 1, 100);
		manager.CheckpointPositions = Points<CheckDistanceFromPlayers>(go, 2, 100);
		manager.resetTimerZombie = manager.resetTimerSurvivor = 4f;
		go.SetActive(true);
		Host.Frame();

		// Zombie and HostZombie take the two zombie points in spawn order, and the survivor takes
		// its only point.
		manager.SpawnPlayer(Player(PlayerState.Zombie));
		manager.SpawnPlayer(Player(PlayerState.HostZombie));
		manager.SpawnPlayer(Player(PlayerState.Survivor));
		Assert.Equal(new[] { manager.ZombiePositions[0].position, manager.ZombiePositions[1].position }, classes.Zombies.Select(z => z.position));
		Assert.Equal(PlayerState.HostZombie, classes.Zombies[1].GetComponent<PlayerStatus>().state);
		Assert.Equal(manager.SurvivorPositions[0].position, classes.Survivors[0].position);
		// With both zombie points already used, SpawnAI returns null.
		Assert.Null(manager.SpawnAI(Player(PlayerState.Zombie), PlayerState.Zombie));

		// Players moved far from their points are put back within 5 s, since both reset timers are
		// 4 s.
		classes.Zombies[0].position = classes.Survivors[0].position = new Vector3(500, 0, 500);
		Host.Frames(10, 0.5f);
		Assert.Equal(manager.ZombiePositions[0].position, classes.Zombies[0].position);
		Assert.Equal(manager.SurvivorPositions[0].position, classes.Survivors[0].position);

		// A teleporter prefab with two ends, four units apart along local z.
		GameObject teleporter = Host.Prefab(World.Object("Teleporter"));
		teleporter.SetActive(true);
		World.Add<PhotonView>(teleporter);
		World.Add<World_Object_Status>(teleporter);
		World.Add<OC_Object_Move_Around>(teleporter);
		for (int i = 0; i < 2; i++)
		{
			World.Add<OC_Teleporter>(World.Object("End" + i, teleporter.transform)).transform.localPosition = new Vector3(0, 0, i * 4);
		}
		PhotonHost.AddPrefab(teleporter);
		// Spawning makes a linked pair at checkpoint 1, and the first object's linkID is the
		// second object's view id.
		manager.SpawnWorldObject(teleporter.transform);
		World_Object_Status[] pair = UnityEngine.Object.FindObjectsOfType<World_Object_Status>();
		Assert.Equal(2, pair.Length);
		Assert.All(pair, p => Assert.Equal(manager.CheckpointPositions[1].position, p.transform.position));
		Assert.Equal(pair[1].GetComponent<PhotonView>().viewID, pair[0].linkID);

		// After 2.5 s the first teleporter has moved off its checkpoint.
		Host.Frames(5, 0.5f);
		Assert.NotEqual(manager.CheckpointPositions[1].position, pair[0].transform.position);
		GameObject car = World.Object("Car");
		World.Add<Rigidbody>(car);
		BoxCollider body = World.Add<BoxCollider>(car);
		car.SetActive(true);
		// Entering the first teleporter's second end moves the car to the other teleporter's first
		// end; entering that end then leaves the car where it is.
		pair[0].transform.GetChild(1).SendMessage("OnTriggerEnter", body);
		Assert.Equal(pair[1].transform.GetChild(0).position, car.transform.position);
		pair[1].transform.GetChild(0).SendMessage("OnTriggerEnter", body);
		Assert.Equal(pair[1].transform.GetChild(0).position, car.transform.position);
		Assert.Empty(Host.Exceptions);
	}

	// Points stepping 20 along x and 100 along z from z, each with its check: checkpoint 0 stands
	// on the survivors' point, so the teleporters take checkpoint 1.
	static Transform[] Points<T>(GameObject parent, int count, float z) where T : Component
	{
		return Enumerable.Range(0, count).Select(i => World.Add<T>(Point(typeof(T).Name + i, parent, new Vector3(i * 20, 0, z + i * 100))).transform).ToArray();
	}

	/// <summary>
	/// A spawnable, active player object carrying the given PlayerStatus state.
	/// </summary>
	static Transform Player(PlayerState state)
	{
		GameObject player = Host.Prefab(World.Object(state.ToString()));
		player.SetActive(true);
		World.Add<PlayerStatus>(player).state = state;
		return player.transform;
	}
}
