/*
 * Plays each single-player mode from its selection screen on scenes built by SoloWorld, sending
 * the trigger and collision messages by hand. Menu builds the game once, then the solo manager,
 * maps and screen, and opens the screen. Play also presses a mode button by name, starts the
 * round, and stores the spawned car and its front collider in fields that later steps use. Helpers
 * read HUD and main UI labels by field name. Frames are 0.02 s unless a test passes another step,
 * which many worked numbers below depend on.
 */
using System;
using System.Linq;
using GooglePlayGames;
using UnityEngine;
using Xunit;

/// <summary>
/// The solo modes run from the single-player screen as a player starts them, on the scenes of
/// SoloWorld; the host sends the trigger and collision messages the physics engine would.
/// </summary>
public class SoloModeTests : GameTest
{
	/// <summary>
	/// Set by Menu and used by Play and the tests. The car and its front collider are set by Play
	/// after the round starts.
	/// </summary>
	SinglePlayerUI screen;
	GameObject car;
	Collider front;

	SinglePlayerUI Menu(MapSelection map = MapSelection.Coliseum, Action<GameObject> extra = null)
	{
		// The game is built only when no ControlScript exists, so a test that built it first, for
		// example to set boost level or a score, keeps that state.
		if (ControlScript.Instance == null)
		{
			World.Game();
		}
		SoloWorld.Manager();
		SoloWorld.Map();
		SoloWorld.Map(map, extra);
		screen = SoloWorld.Menu();
		Host.Frame();
		screen.Open();
		return screen;
	}

	/// <summary>Opens the screen, presses the mode's button (none for Coin) and Start.</summary>
	T Play<T>(string button = null, MapSelection map = MapSelection.Coliseum, Action<GameObject> extra = null) where T : Component
	{
		Menu(map, extra);
		if (button != null)
		{
			// Mode buttons are public methods taking a sprite, called by name through reflection.
			// Coin mode needs no press because the screen starts on it.
			typeof(SinglePlayerUI).GetMethod(button).Invoke(screen, new object[] { Sprite() });
		}
		screen.StartMode();
		Host.Frames(2);
		car = ControlScript.Instance.newVehicle;
		// Only the collider named frontcol counts as the car touching a pickup; the car's main
		// collider does not.
		front = car.GetComponentsInChildren<Collider>().First(c => c.name == "frontcol");
		// Tests that only need the round running ask for Transform, which every manager object
		// has.
		return SinglePlayerManager.Instance.GetComponent<T>();
	}

	static UISprite Sprite()
	{
		return new GameObject("ModeIcon").AddComponent<UISprite>();
	}

	static string Hud(string label)
	{
		return World.Get<UILabel>(World.Get<InGameUI>(MainUIControler.Instance, "InGame"), label).text;
	}

	static string Ui(string label)
	{
		return World.Get<UILabel>(MainUIControler.Instance, label).text;
	}

	static bool ResultsShown
	{
		get { return World.Get<GameObject>(MainUIControler.Instance, "ResultsPanel").activeSelf; }
	}

	[Fact]
	public void B1_ScreenShowsEachModeFromTheModeAndStartBeginsTheRound()
	{
		World.Game();
		// The saved score of 12 must show as the high score when the screen opens on Coin Mode.
		SaveGameHandler.instance.SetScore("COIN_MODE_LEADERBOARD_ID", 12);
		Menu();
		Assert.Equal("Coin Mode", World.Get<UILabel>(screen, "ModeTitle").text);
		Assert.Equal("Collect the stars before the time runs out.", World.Get<UILabel>(screen, "ModeDisctription").text);
		Assert.Equal("High Score: 12", World.Get<UILabel>(screen, "ScoreLable").text);
		// Each pair is a button method and the title it must show. Coin Mode comes last, so Start
		// begins coin mode.
		foreach (string[] b in new[] { new[] { "ShowPinballMode", "Pinball" }, new[] { "ShowBowlingMode", "Bowling" }, new[] { "ShowShootingMode", "Shooting Range" }, new[] { "ShowFlagMode", "Flag Mode" }, new[] { "ShowStuntMode", "Stunt Mode" }, new[] { "ShowCoinMode", "Coin Mode" } })
		{
			typeof(SinglePlayerUI).GetMethod(b[0]).Invoke(screen, new object[] { Sprite() });
			Assert.Equal(b[1], World.Get<UILabel>(screen, "ModeTitle").text);
			Assert.Equal("Start", World.Get<UILabel>(screen, "StartButton").text);
		}

		screen.StartMode();
		Host.Frames(2);

		Assert.Equal("Coliseum", Application.loadedLevelName);
		// The car spawns at (0, 1, 0) on the Coliseum scene.
		Assert.Equal(new Vector3(0, 1, 0), ControlScript.Instance.newVehicle.transform.position);
		Assert.Same(RandomMatchmaker.Instance.gameMap, SinglePlayerManager.Instance.mapController);
		Assert.True(SinglePlayerManager.Instance.GetMode(SoloGameMode.CoinMode).IsActive());
		Assert.Equal("Coin Mode", Hud("ModeNameLabel"));
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void B2_CoinModeScoresStarsAndRunsTheClockDown()
	{
		SoloCoinMode mode = Play<SoloCoinMode>();
		Host.Frames(100);
		SoloCoin[] stars = UnityEngine.Object.FindObjectsOfType<SoloCoin>();
		Assert.Equal(15, stars.Length);
		// The 15 stars must rest between 0.09 and 0.5 units high once 100 frames have run.
		Assert.All(stars, s => Assert.InRange(s.transform.position.y, 0.09f, 0.5f));
		string time = Hud("ModeTimerLabel");

		SoloCoin gold = stars.First(s => s.coinType == SoloCoinType.Gold);
		Vector3 was = gold.transform.position;
		// A touch from the car's main collider scores nothing, whereas the front collider
		// collects.
		gold.SendMessage("OnTriggerEnter", car.collider);
		Assert.Equal(0, mode.coinScore);
		gold.SendMessage("OnTriggerEnter", front);
		stars.First(s => s.coinType == SoloCoinType.Silver).SendMessage("OnTriggerEnter", front);
		// One star of each kind together brings the total to 6, and the collected gold star is
		// moved elsewhere.
		stars.First(s => s.coinType == SoloCoinType.Bronze).SendMessage("OnTriggerEnter", front);
		Assert.NotEqual(was, gold.transform.position);
		// A star that falls below -50 must be brought back up on the next frame.
		gold.transform.position = new Vector3(0, -60, 0);
		Host.Frame();

		Assert.True(gold.transform.position.y > -50);
		Assert.Equal("Stars: 6", Hud("PlayerNumberLable"));
		Assert.NotEqual(time, Hud("ModeTimerLabel"));
		Assert.Equal(3, Host.Played.Count(c => c.name == "CoinSound"));
		Assert.Empty(Host.Exceptions);
	}

	static void Pinball(GameObject level)
	{
		GameObject bumpers = World.Object("Bumpers", level.transform);
		PinballColliders bumper = World.Object("Bumper", bumpers.transform).AddComponent<PinballColliders>();
		// The bumper tag and the five hit materials let the bumper change its look as consecutive
		// hits rise.
		bumper.tag = "PinballBumper";
		bumper.gameObject.AddComponent<MeshRenderer>();
		bumper.defaultMaterial = new Material(Shader.Find("Diffuse"));
		bumper.hitMaterial = Enumerable.Range(0, 5).Select(i => new Material(Shader.Find("Diffuse"))).ToArray();
		World.Object("Resetter", bumpers.transform).AddComponent<PinballColliders>();
	}

	[Fact]
	public void B3_PinballBumpersScoreRisingPointsAndTheResetterSpendsATurn()
	{
		PinballMode mode = Play<PinballMode>("ShowPinballMode", MapSelection.Pinball, Pinball);
		PinballColliders bumper = GameObject.Find("Bumper").GetComponent<PinballColliders>();
		Assert.Equal("Pinball", Application.loadedLevelName);
		Assert.Equal("Tries left: 3", Hud("ModeTimerLabel"));

		for (int i = 0; i < 6; i++)
		{
			// Two collisions per round with 30 frames between rounds. The expected points climb
			// 25, 50, 75, 100, then stay at 150, for 550 in all.
			bumper.SendMessage("OnCollisionEnter", new Collision(car.collider));
			bumper.SendMessage("OnCollisionEnter", new Collision(car.collider));
			Host.Frames(30);
		}
		Assert.Equal(25 + 50 + 75 + 100 + 150 + 150, mode.bumperScore);
		// After six rounds the bumper shows hit material 3.
		Assert.Same(bumper.hitMaterial[3], bumper.renderer.sharedMaterial);

		// The resetter spends a turn, 3 down to 2, shows the score, and puts the bumper back to
		// its default material.
		GameObject.Find("Resetter").SendMessage("OnTriggerEnter", car.collider);
		Assert.Equal("Tries left: 2", Hud("ModeTimerLabel"));
		Assert.Equal("Score: 550", Hud("PlayerNumberLable"));
		Assert.Same(bumper.defaultMaterial, bumper.renderer.sharedMaterial);
		Assert.Contains(Host.Played, c => c.name == "PinballPing");
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void B4_FlagModeMovesTheFlagAddsTimeAndPointsTheArrow()
	{
		SoloFlagMode mode = Play<SoloFlagMode>("ShowFlagMode");
		SoloFlag flag = UnityEngine.Object.FindObjectOfType<SoloFlag>();
		Transform[] points = SinglePlayerManager.Instance.mapController.Flags;
		Vector3 was = flag.transform.position;
		// The flag starts at one of the map's flag points.
		Assert.Contains(points, p => p.position == was);
		Host.Frame();
		Transform arrow = TargetArrow.Instance.transform;
		// The arrow must face from its position to the flag, compared with a tolerance because of
		// float error.
		Assert.Equal((was - arrow.position).normalized, arrow.forward, new VectorComparer());

		flag.SendMessage("OnTriggerEnter", front);
		Host.Frames(10);

		Assert.True(flag.gameObject.activeSelf);
		Assert.NotEqual(was, flag.transform.position);
		Assert.Contains(points, p => p.position == flag.transform.position);
		Assert.Equal("Flags: 1", Hud("PlayerNumberLable"));
		Assert.Equal("+20s", Hud("TimeBonusLable"));
		// The flag clock starts at 90 s, the pickup adds 20 s, and 13 frames of 0.02 s have run.
		// 110 minus 0.26 is 109.74, shown as 01:49.
		Assert.StartsWith("01:49", Hud("ModeTimerLabel").Replace("\t", ""));
		// Falling below -50 returns the car to its spawn at (0, 1, 0).
		car.transform.position = new Vector3(5, -50, 5);
		Host.Frame();
		Assert.Equal(new Vector3(0, 1, 0), car.transform.position);
		Assert.Contains(Host.Played, c => c.name == "FlagBeep");
		Assert.Empty(Host.Exceptions);
	}

	/// <summary>
	/// Compares vectors within 0.001. GetHashCode returns 0 for every vector, so vectors that are
	/// close but not identical still land in the same bucket and Equals decides.
	/// </summary>
	class VectorComparer : System.Collections.Generic.IEqualityComparer<Vector3>
	{
		public bool Equals(Vector3 a, Vector3 b) { return Vector3.Distance(a, b) < 1e-3f; }
		public int GetHashCode(Vector3 v) { return 0; }
	}

	static void Bowling(GameObject level)
	{
		level.AddComponent<Eventmanager>();
		GameObject piece = Host.Prefab(World.Object("FloorPiece"));
		piece.SetActive(true);
		FloorPiece floor = World.Add<FloorPiece>(piece);
		// The piece acts as a gate whose connection point sits 2 down and 20 ahead. Laid pieces
		// therefore step by those amounts.
		floor.amGate = true;
		floor.GetConnectionPosition.localPosition = new Vector3(0, -2, 20);
		BowlingPinManager pins = World.Object("Pins", piece.transform).AddComponent<BowlingPinManager>();
		// Empty pin arrays are set first; the ten pins added below sit in a row 15 ahead on the
		// piece.
		World.Set(pins, "_bowlingPins", new BowlingPin[0]);
		World.Set(pins, "_bowlingPinPositions", new Vector3[0]);
		for (int i = 0; i < 10; i++)
		{
			GameObject pin = World.Object("Pin", pins.transform);
			pin.AddComponent<Rigidbody>();
			pin.AddComponent<BowlingPin>();
			pin.transform.localPosition = new Vector3(i - 5, 0, 15);
		}
		World.Set(World.Object("Track", level.transform).AddComponent<BowlingController>(), "floorPiece", piece);
	}

	BowlingPin[] Pins(int piece)
	{
		// Finds the floor piece by gate id and returns its pins, so tests can tip the pins of a
		// given gate.
		return UnityEngine.Object.FindObjectsOfType<FloorPiece>().First(p => p.GateID == piece).GetComponentsInChildren<BowlingPin>();
	}

	static void Tip(BowlingPin pin)
	{
		// A pin turned 90 degrees about x lies on its side.
		pin.transform.rotation = Quaternion.Euler(90, 0, 0);
	}

	[Fact]
	public void B5_BowlingLaysTheTrackCountsFallenPinsAndRecyclesPassedGates()
	{
		Play<SoloBowlingMode>("ShowBowlingMode", MapSelection.Bowling, Bowling);
		BowlingController track = UnityEngine.Object.FindObjectOfType<BowlingController>();
		FloorPiece[] pieces = UnityEngine.Object.FindObjectsOfType<FloorPiece>().OrderBy(p => p.GateID).ToArray();
		// Five pieces are laid, each 2 lower and 20 further than the last, so the lowest sits at
		// -8. Only the first two show railings.
		Assert.Equal(new[] { 0f, -2, -4, -6, -8 }, pieces.Select(p => p.transform.position.y));
		Assert.Equal(new[] { 0f, 20, 40, 60, 80 }, pieces.Select(p => p.transform.position.z));
		Assert.Equal(new[] { true, true, false, false, false }, pieces.Select(p => World.Get<GameObject>(p, "_railings").activeSelf));
		Assert.Equal(-8, track.lowestPiece);
		car.GetComponent<VehicleParent>().boost = 0.2f;

		foreach (BowlingPin pin in Pins(0))
		{
			Tip(pin);
		}
		// After 180 frames all ten tipped pins are counted as a strike, and the strike fills the
		// boost from 0.2 to 1.
		Host.Frames(180);

		Assert.Equal(10, SoloBowlingMode.GetScore);
		Assert.Equal("Score: 10", Hud("PlayerNumberLable"));
		Assert.Equal("STRIKE!", Hud("BonusLable"));
		Assert.Equal(1f, car.GetComponent<VehicleParent>().boost);

		// Leaving the first gate hides it and lays a sixth piece after the last one, at y -10 and
		// z 100. Five pieces stay active.
		pieces[0].SendMessage("OnTriggerExit", car.collider);
		Assert.False(pieces[0].gameObject.activeSelf);
		Assert.Equal(5, UnityEngine.Object.FindObjectsOfType<FloorPiece>().Length);
		Assert.Equal(new Vector3(0, -10, 100), UnityEngine.Object.FindObjectsOfType<FloorPiece>().First(p => p.GateID == 5).transform.position);
		Assert.Equal(-10, track.lowestPiece);

		// Falling far below the lowest piece ends the round.
		car.transform.position = new Vector3(0, -111, 0);
		Host.Frame();
		Assert.True(ResultsShown);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void PinCountWaitsForThePinsToSettle()
	{
		Play<SoloBowlingMode>("ShowBowlingMode", MapSelection.Bowling, Bowling);
		BowlingPin[] pins = Pins(0);
		// The first pin falls at the start and the second 100 frames later. The count is still 0
		// seventy frames after the second fall and 2 ten frames later, so the first pin was never
		// counted alone.
		Tip(pins[0]);
		Host.Frames(100);
		Tip(pins[1]);
		Host.Frames(70);
		Assert.Equal(0, SoloBowlingMode.GetScore);
		Host.Frames(10);
		Assert.Equal(2, SoloBowlingMode.GetScore);
		Assert.Equal("2 PINS", Hud("BonusLable"));
	}

	static void Range(GameObject level)
	{
		World.Object("ResetBox", level.transform).AddComponent<ResetBox>();
	}

	[Theory]
	[InlineData(-6, 8, 2)]
	public void B6_ShootingRangeRingsScoreAndAddTimeAndTheResetBoxBringsTargetsBack(float x, int points, int seconds)
	{
		ShootingRangeMode mode = Play<ShootingRangeMode>("ShowShootingMode", MapSelection.Coliseum, Range);
		// From x -6 the shot knocks out Target0 and is expected to give 8 points and 2 extra
		// seconds.
		car.transform.position = new Vector3(x, 1, 0);
		World.Get<InGameUI>(MainUIControler.Instance, "InGame").UIControl.ClickedFire();
		Host.Frames(40);

		Assert.False(GameObject.Find("Target0"));
		Assert.Equal("Score: " + points, Hud("PlayerNumberLable"));
		// The clock starts at 120 s, gains 2 s, and loses 41 frames of 0.02 s, giving about
		// 121.18.
		Assert.Equal(120 + seconds - 41 * 0.02f, World.Get<float>(mode, "_timeRemaining"), 2);

		// A second shot from the centre brings the hit count to 2.
		Host.Press(KeyCode.Z);
		car.transform.position = new Vector3(0, 1, 0);
		Host.Frames(40);
		Assert.Equal(2, mode.targetsHit);
		// With 2 hits the reset box leaves the targets down. With 8 it restores both targets and
		// clears the count.
		GameObject.Find("ResetBox").SendMessage("OnTriggerEnter", car.collider);
		Assert.False(GameObject.Find("Target0"));
		mode.targetsHit = 8;
		GameObject.Find("ResetBox").SendMessage("OnTriggerEnter", car.collider);
		Assert.True(GameObject.Find("Target0"));
		Assert.True(GameObject.Find("Target1"));
		Assert.Equal(0, mode.targetsHit);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void B7_StuntModeShowsTheVehiclesStuntScoreEasedAndItsAirScore()
	{
		SoloStuntMode mode = Play<SoloStuntMode>("ShowStuntMode");
		// The map holds exactly one set of stunt coins.
		Assert.Single(SinglePlayerManager.Instance.mapController.GetComponentsInChildren<Transform>(), t => t.name == "StuntCoins(Clone)");
		VehicleParent vehicle = car.GetComponent<VehicleParent>();
		car.transform.position = new Vector3(0, 10, 0);
		// Starting 10 up with one full turn per second (2π rad/s) and the spawn drop turned off,
		// the car spins in the air for 1.5 s.
		car.rigidbody.angularVelocity = new Vector3(0, 2 * Mathf.PI, 0);
		vehicle.startDrop = false;
		Host.Frames(75);
		// While in the air, the subtitle shows the whole running stunt score with a x2 suffix.
		Assert.Equal((int)vehicle.tempScore + "  x2", Hud("SubtitleLable"));

		car.transform.position = new Vector3(0, 1, 0);
		// On landing the run is banked and the subtitle cleared. The score label then eases up
		// from 2% of the banked score to the full value over the following 200 frames.
		Host.Frame();
		float banked = vehicle.score;
		Assert.InRange(banked, 140, 160);
		Assert.Equal("", Hud("SubtitleLable"));
		Assert.Equal("Score:\n" + (int)(banked * 0.02f), Hud("PlayerNumberLable"));
		Host.Frames(200);
		Assert.Equal("Score:\n" + (int)banked, Hud("PlayerNumberLable"));
		Assert.True(ControlScript.Instance.isStunt);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void B8_FreeRoamStartsOnTheChosenMapWithNoClockAndNoScore()
	{
		Menu(MapSelection.RaceTrack);
		// Free mode shows the map list, and the Start button turns into back. Pressing it returns
		// to the modes, labelled Show maps, and pressing again shows the maps before a map is
		// picked.
		screen.ShowFreeMode(Sprite());
		Assert.False(World.Get<GameObject>(screen, "Modes").activeSelf);
		Assert.True(World.Get<GameObject>(screen, "Maps").activeSelf);
		Assert.Equal("back", World.Get<UILabel>(screen, "StartButton").text);
		screen.StartMode();
		Assert.True(World.Get<GameObject>(screen, "Modes").activeSelf);
		Assert.Equal("Show maps", World.Get<UILabel>(screen, "StartButton").text);
		screen.StartMode();

		screen.StartFreeRoamRaceTrack();
		Host.Frames(100);

		Assert.Equal("RaceTrack", Application.loadedLevelName);
		Assert.True(SinglePlayerManager.Instance.GetMode(SoloGameMode.FreeRoam).IsActive());
		Assert.Equal("Free Roam", Hud("ModeNameLabel"));
		// Free roam has no clock and no score, so these labels stay empty.
		Assert.Equal("", Hud("ModeTimerLabel") + Hud("ScoreLabel") + Hud("PlayerNumberLable"));
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void B9_ResultsPayKeepTheBestAndRetryLeaderboardAndQuitReachTheMode()
	{
		SoloCoinMode mode = Play<SoloCoinMode>();
		Host.Frames(100);
		foreach (SoloCoin star in UnityEngine.Object.FindObjectsOfType<SoloCoin>().Take(5))
		{
			star.SendMessage("OnTriggerEnter", front);
		}
		int score = mode.coinScore;
		// Sixty one-second frames run out coin mode's 60 s clock.
		Host.Frames(60, 1f);

		Assert.True(ResultsShown);
		Assert.Equal("Coin Mode", Ui("ResultsTitle"));
		// The results show the score, the upload progress and the update. They pay half the score,
		// rounded down, and post the score once.
		Assert.Equal("YOU GOT " + score + " STARS.\nWANT TO TRY AGAIN?\n\nUploading score...\n\nScore updated", Ui("ResultsText"));
		Assert.Equal(score / 2, SaveGameHandler.instance.data.money);
		Assert.Equal(new long[] { score }, PlayGamesHost.Scores["COIN_MODE_LEADERBOARD_ID"]);
		MainUIControler.Instance.ShowSoloLeaderboard();
		Assert.Equal("COIN_MODE_LEADERBOARD_ID", PlayGamesHost.BoardsShown.Last());

		// Retry restarts the same mode with a zero score, shows the new best, and brings the stars
		// back below 100.
		MainUIControler.Instance.RetrySoloMode();
		Host.Frame();
		Assert.True(mode.IsActive());
		Assert.Equal(0, mode.coinScore);
		Assert.Equal("High Score: " + score, Hud("ScoreLabel"));
		Assert.All(UnityEngine.Object.FindObjectsOfType<SoloCoin>(), s => Assert.True(s.transform.position.y < 100));
		Host.Frames(60, 1f);
		Assert.Equal(score, SaveGameHandler.instance.GetScore("COIN_MODE_LEADERBOARD_ID"));

		// Quit ends the mode, loads level 1 and destroys the car.
		MainUIControler.Instance.QuitSoloMode();
		Assert.False(mode.IsActive());
		Assert.Equal(1, Application.loadedLevel);
		Assert.False(car);
		Assert.Empty(Host.Exceptions);
	}

	[Theory]
	[InlineData(SoloGameMode.CoinMode, null, "_coinScore", 7, "COIN_MODE_LEADERBOARD_ID", 3)]
	[InlineData(SoloGameMode.PinballMode, "ShowPinballMode", "bumperScore", 249, "YOUR_PINBALL_LEADERBOARD_ID", 2)]
	[InlineData(SoloGameMode.FlagMode, "ShowFlagMode", "_flagsCollected", 3, "YOUR_FLAG_LEADERBOARD_ID", 3)]
	[InlineData(SoloGameMode.Bowling, "ShowBowlingMode", null, 47, "BOWLING_LEADERBOARD_ID", 4)]
	[InlineData(SoloGameMode.ShootingRange, "ShowShootingMode", "_score", 9, "YOUR_SHOOTING_RANGE_LEADERBOARD_ID", 4)]
	[InlineData(SoloGameMode.StuntMode, "ShowStuntMode", "score", 300f, "YOUR_STUNT_LEADERBOARD_ID", 0)]
	public void EachModePaysItsMoneyAndKeepsItsBestScore(SoloGameMode solo, string button, string field, object score, string key, int money)
	{
		// Pinball runs on its own scene; every other mode uses the bowling scene.
		Play<Transform>(button, solo == SoloGameMode.PinballMode ? MapSelection.Pinball : MapSelection.Bowling, solo == SoloGameMode.PinballMode ? (Action<GameObject>)Pinball : Bowling);
		// A best of 1000 is set before finishing, so the lower round score must leave it
		// unchanged.
		SaveGameHandler.instance.SetScore(key, 1000);
		ISinglePlayerGameMode mode = SinglePlayerManager.Instance.GetMode(solo);
		if (field == null)
		{
			// Bowling's score is set through its static increment; the other modes have a private
			// field set by name.
			SoloBowlingMode.IncrementScore((int)score);
		}
		else
		{
			World.Set(mode, field, score);
		}
		mode.ModeFinish();
		Host.Frame();

		Assert.True(ResultsShown);
		Assert.Contains(Convert.ToInt32(score).ToString(), Ui("ResultsText"));
		// Each row gives the money this score pays, for example 7 stars pay 3 and a 300-point
		// stunt pays 0.
		Assert.Equal(money, SaveGameHandler.instance.data.money);
		Assert.Equal(1000, SaveGameHandler.instance.GetScore(key));
		// With the saved best at 0, finishing again must store the round's score.
		SaveGameHandler.instance.SetScore(key, 0, false);
		mode.ModeFinish();
		Assert.Equal(Convert.ToInt32(score), SaveGameHandler.instance.GetScore(key));
	}

	[Theory]
	[InlineData(null, 60)]
	[InlineData("ShowFlagMode", 90)]
	[InlineData("ShowBowlingMode", 90)]
	[InlineData("ShowShootingMode", 120)]
	[InlineData("ShowStuntMode", 90)]
	public void ARoundEndsOnceWhenItsClockReachesZero(string button, int seconds)
	{
		Play<Transform>(button, MapSelection.Bowling, Bowling);
		// One frame before the clock's length the round is still going; the next one-second frame
		// ends it.
		Host.Frames(seconds - 1, 1f);
		Assert.False(ResultsShown);
		Host.Frame(1f);
		Assert.True(ResultsShown);
		int money = SaveGameHandler.instance.data.money;
		// Ten more seconds must neither pay again nor post a second score.
		Host.Frames(10, 1f);
		Assert.Equal(money, SaveGameHandler.instance.data.money);
		Assert.Equal(1, PlayGamesHost.Scores.Values.Sum(s => s.Count));
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void PinballEndsWhenATurnIsAskedForWithNoneLeft()
	{
		PinballMode mode = Play<PinballMode>("ShowPinballMode", MapSelection.Pinball, Pinball);
		GameObject resetter = GameObject.Find("Resetter");
		// Three resets use up the three turns, yet the round goes on until one more turn is asked
		// for.
		for (int turn = 0; turn < 3; turn++)
		{
			resetter.SendMessage("OnTriggerEnter", car.collider);
		}
		Assert.Equal("Tries left: 0", Hud("ModeTimerLabel"));
		Assert.True(mode.IsActive());
		resetter.SendMessage("OnTriggerEnter", car.collider);
		Assert.False(mode.IsActive());
		Assert.True(ResultsShown);
	}

	[Fact]
	public void StarBoxesAreChosenByTheirArea()
	{
		Play<SoloCoinMode>();
		MapController map = SinglePlayerManager.Instance.mapController;
		// Of 3000 sampled star positions, about a third, between 850 and 1150, must fall west of x
		// -20, matching the boxes' share of the area.
		int west = Enumerable.Range(0, 3000).Count(i => map.RandomCoinPos().x < -20);
		Assert.InRange(west, 850, 1150);
	}

	[Fact]
	public void B10_HudShowsSpeedBoostFpsAndNotesAndItsButtonsReachTheGame()
	{
		World.Game();
		// The game is built first so boost level 2 is in the save before Play starts the round.
		SaveGameHandler.instance.data.boostLevel = 2;
		Play<SoloCoinMode>();
		InGameUI hud = World.Get<InGameUI>(MainUIControler.Instance, "InGame");
		GameUIControlScript controls = hud.UIControl;
		VehicleParent vehicle = car.GetComponent<VehicleParent>();
		car.rigidbody.velocity = new Vector3(0, 0, 10);
		// Filling is turned off so the boost stays at 0.9 while the HUD reads it.
		vehicle.boostFillRate = 0;
		vehicle.boost = 0.9f;
		Host.Frame(0.2f);
		// 10 m/s shows as 22 mph, and boost 0.9 at level 2 fills the main bar and puts 0.35 on the
		// extra bar.
		Assert.Equal("22 mph", Hud("SpeedLable"));
		Assert.Equal(1f, World.Get<UISlider>(hud, "BoostLevel").value, 3);
		Assert.Equal(0.35f, World.Get<UISlider>(hud, "BoostLevelExtra").value, 3);
		// A 0.2 s frame gives 5 FPS in red, and a 0.02 s frame gives 50 FPS in white.
		Assert.Equal("[FF0000]FPS: 5[-]", Hud("FpsLable"));
		Host.Frame();
		Assert.Equal("[FFFFFF]FPS: 50[-]", Hud("FpsLable"));
		Assert.True(World.Get<GameObject>(controls, "FireButton").activeSelf);

		MainUIControler.Instance.UpdateKickTimmer(5);
		Assert.Equal("5", Hud("KickTimmerLable"));
		// A negative kick time hides the kick timer widget.
		MainUIControler.Instance.UpdateKickTimmer(-1);
		Assert.False(World.Get<GameObject>(hud, "KickTimmerWidget").activeSelf);
		MainUIControler.Instance.SendUIMessage("GO", 1);
		Assert.Equal("GO", Hud("BonusLable"));
		MainUIControler.Instance.playScorePopUp(car.transform, 3);
		Assert.Equal("+ 3", World.Get<ScorePopup[]>(hud, "ScorePopupArray")[0].labelText.text);

		HornScript horn = car.GetComponent<HornScript>();
		// Holding the horn enables its sound and the headlights, and releasing it disables the
		// sound.
		controls.HornDown();
		Assert.True(horn.HornSound.enabled && horn.Headlights.activeSelf);
		controls.HornUp();
		Assert.False(horn.HornSound.enabled);
		controls.ClickedFire();
		Host.Frame();
		Assert.Single(UnityEngine.Object.FindObjectsOfType<EvtenoBullet>());

		// Pause, quit and confirm end the mode, hide the HUD and return to level 1.
		hud.OpenPauseMenu();
		hud.OpenQuit();
		MainUIControler.Instance.ConfirmNote();
		Assert.False(hud.gameObject.activeSelf);
		Assert.False(SinglePlayerManager.Instance.GetMode(SoloGameMode.CoinMode).IsActive());
		Assert.Equal(1, Application.loadedLevel);
		Assert.Empty(Host.Exceptions);
	}
}
