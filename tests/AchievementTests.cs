/*
 * Tests the achievement system from the game's side. Each test starts a game with World.Game and
 * one Host.Frame. It then drives AchievementTriggerManager.Instance directly, or sends trigger and
 * collision messages to scene objects. The checks cover unlock flags, save data, money paid,
 * analytics events, Play Games reports, and the popup and menu UI. Achievements are looked up by
 * name across the general, vehicle and mode dictionaries of AchievementManager.Instance. Most
 * tests end by requiring Host.Exceptions to be empty, so anything gathered there fails the test
 * even when its other asserts hold.
 */
using System.Collections.Generic;
using System.Linq;
using GooglePlayGames;
using UnityEngine;
using Xunit;

public class AchievementTests : GameTest
{
	static AchievementTriggerManager Tracker
	{
		get { return AchievementTriggerManager.Instance; }
	}

	/// <summary>
	/// Takes the first dictionary that holds the key; First throws when none does, so a misspelt
	/// name fails the test instead of giving null.
	/// </summary>
	static Achievement Find(string name)
	{
		AchievementManager m = AchievementManager.Instance;
		return new[] { m.GeneralAchievements, m.VehicleAchievements, m.ModeAchievements }.First(d => d.ContainsKey(name))[name];
	}

	static void Start()
	{
		World.Game();
		Host.Frame();
	}

	// A1: the lists are built at Start from the save; a cargo drop at the counter's target unlocks,
	// pays, saves, notifies and reports, and a restart reads the unlock back without paying again.
	[Fact]
	public void A1_CargoDropUnlocksSpecialDeliveryOnceAndTheSaveKeepsIt()
	{
		Start();
		Assert.Equal("Level 10", AchievementSetup.GeneralAchievementTitle[0]);
		Assert.Equal("Reach Level 10", AchievementSetup.GeneralAchievementDescription[0]);
		Assert.Equal("Won a game on Race Track", AchievementSetup.GeneralAchievementDescription[24]);
		// The counter is set to 1 before the crate call; after the restart, Progress reads back
		// this same 1, and Priority Mail on the same counter stays locked because its target is
		// 250.
		SaveGameHandler.instance.SetScore("BonusDropsCollected", 1);

		Tracker.CollectedBonusCrate();

		Achievement delivery = AchievementManager.Instance.GeneralAchievements["Special Delivery"];
		Assert.True(delivery.Unlocked);
		Assert.Equal(10, SaveGameHandler.instance.data.money);
		Assert.Contains(AnalyticsHost.Events, e => e.label == "Special Delivery");
		Assert.True(PlayGamesHost.Achievements.ContainsKey("YOUR_GPG_ACHIEVEMENT_ID_11"));
		Assert.NotNull(Object.FindObjectOfType<AchievementPopupAnimation>());
		Assert.False(AchievementManager.Instance.GeneralAchievements["Priority Mail"].Unlocked);
		// Lets the popup run for 200 frames; nothing is asserted about it beyond the absence of
		// exceptions.
		Host.Frames(200);
		Assert.Empty(Host.Exceptions);

		Host.Reset();
		Start();
		delivery = AchievementManager.Instance.GeneralAchievements["Special Delivery"];
		Assert.True(delivery.Unlocked);
		Assert.Equal(1, delivery.Progress);
		// A second crate after the restart must find the unlock already loaded: money stays at 10
		// and no new popup appears.
		Tracker.CollectedBonusCrate();
		Assert.Equal(10, SaveGameHandler.instance.data.money);
		Assert.Null(Object.FindObjectOfType<AchievementPopupAnimation>());
		Assert.Empty(Host.Exceptions);
	}

	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void A1_ATriggerAchievementPaysOnceAndReportsOnlyWhenSignedIn(bool signedIn)
	{
		Start();
		if (!signedIn)
		{
			// Only the signed-out case logs out, so only the Play Games report may differ between
			// the two runs.
			GooglePlayManager.Logout();
		}
		Tracker.CurrentColour = "White";
		Tracker.GameWon = true;

		// With colour White and a won game, GameModeEnded unlocks Welcome To Stunt Car Arena. The
		// second call and the HitTrigger by name must not pay again: money stays at one reward of
		// 10, and there is a single analytics event.
		Tracker.GameModeEnded();
		Tracker.GameModeEnded();
		Tracker.HitTrigger("Welcome To Stunt Car Arena");

		Assert.True(Find("Welcome To Stunt Car Arena").Unlocked);
		Assert.True(SaveGameHandler.instance.GetAchievement("Welcome To Stunt Car Arena").unlocked);
		Assert.Equal(10, SaveGameHandler.instance.data.money);
		Assert.Single(AnalyticsHost.Events);
		Assert.Equal(signedIn, PlayGamesHost.Achievements.ContainsKey("YOUR_GPG_ACHIEVEMENT_ID_13"));
		Assert.Empty(Host.Exceptions);
	}

	[Theory]
	[InlineData("BonusDropsCollected", 249, "Priority Mail", false)]
	[InlineData("BonusDropsCollected", 250, "Priority Mail", true)]
	[InlineData("level", 9, "Level 10", false)]
	[InlineData("level", 10, "Level 10", true)]
	public void A1_AStatisticAchievementUnlocksOnlyAtItsTarget(string counter, int value, string name, bool unlocked)
	{
		Start();
		// HitTrigger on a statistic achievement must not unlock it before its counter reaches the
		// target.
		Tracker.HitTrigger(name);
		Assert.False(Find(name).Unlocked);
		// The level counter is fed through data.playerLevel and LevelUp, the others through
		// SetScore and GameModeEnded. For example, 249 drops leave Priority Mail locked and 250
		// unlock it, while Progress equals the counter value in both cases.
		if (counter == "level")
		{
			SaveGameHandler.instance.data.playerLevel = value;
			Tracker.LevelUp();
		}
		else
		{
			SaveGameHandler.instance.SetScore(counter, value);
			Tracker.GameModeEnded();
		}

		Assert.Equal(unlocked, Find(name).Unlocked);
		Assert.Equal(unlocked, SaveGameHandler.instance.GetAchievement(name).unlocked);
		Assert.Equal(value, Find(name).Progress);
	}

	[Theory]
	[InlineData("No Such Achievement")]
	public void A1_AnUnknownNameUnlocksNothing(string name)
	{
		Start();
		// Both entry points get the unknown name; nothing may be paid, reported or unlocked in the
		// save, and nothing may throw.
		Tracker.HitTrigger(name);
		Tracker.CheckTrigger(name);

		Assert.Equal(0, SaveGameHandler.instance.data.money);
		Assert.Empty(AnalyticsHost.Events);
		Assert.DoesNotContain(SaveGameHandler.instance.data.achievements, a => a.unlocked);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void A1_TheDodgemCountIgnoresARepeatedPlayer()
	{
		Start();
		// The ids hold five distinct players, 1 to 5, so the count is 5 and Head On is still
		// locked; the sixth distinct id unlocks it.
		foreach (int id in new[] { 1, 2, 2, 3, 1, 4, 5, 5 })
		{
			Tracker.DodgemHitPlayerID(id);
		}
		Assert.Equal(5, Tracker.UniquePlayersHit);
		Assert.False(Find("Head On").Unlocked);

		Tracker.DodgemHitPlayerID(6);
		Assert.True(Find("Head On").Unlocked);

		// Ending the mode clears the set of players hit.
		Tracker.GameModeEnded();
		Assert.Equal(0, Tracker.UniquePlayersHit);
	}

	[Theory]
	[InlineData(Vehicles.Mini, "It's Not The Size That Counts", "Winning In Luxury")]
	[InlineData(Vehicles.Limo, "Winning In Luxury", "It's Not The Size That Counts")]
	public void A1_AWinUnlocksTheVehicleThatWon(Vehicles vehicle, string won, string other)
	{
		Start();
		// CurrentVehicle picks which vehicle achievement a win unlocks; the other vehicle's stays
		// locked.
		Tracker.CurrentVehicle = vehicle;
		Tracker.GameWon = true;
		Tracker.GameModeEnded();

		Assert.True(Find(won).Unlocked);
		Assert.False(Find(other).Unlocked);
	}

	static Collider Front(GameObject car)
	{
		// First throws when the car has no child BoxCollider named frontcol.
		return car.GetComponentsInChildren<BoxCollider>().First(c => c.name == "frontcol");
	}

	static GameObject PlayerCar()
	{
		// Each call makes a new copy of World.Vehicle(), tagged so the triggers treat it as the
		// player's car.
		GameObject car = (GameObject)Object.Instantiate(World.Vehicle());
		car.tag = "PlayerCar";
		return car;
	}

	static T Trigger<T>(string name) where T : Component
	{
		GameObject go = World.Object(name);
		World.Add<BoxCollider>(go).isTrigger = true;
		T trigger = World.Add<T>(go);
		// The object is activated only after both the trigger collider and the component are on
		// it.
		go.SetActive(true);
		return trigger;
	}

	static LiteBikeAchievementTrigger Tunnel(LiteBikeAchievementTrigger.Locations location)
	{
		LiteBikeAchievementTrigger t = Trigger<LiteBikeAchievementTrigger>("Tunnel" + location);
		t.TriggerLocation = location;
		return t;
	}

	// A2: in a multiplayer match the player's front passes the prize slots and the LiteBike
	// tunnel's start, mid and finish, as the physics engine reports them.
	[Fact]
	public void A2_PlayerCarThroughPrizeSlotsAndTunnelUnlocks()
	{
		Start();
		// Multiplayer must be on; the single player case below shows that nothing counts without
		// it.
		ControlScript.Instance.multiPlayer = true;
		AchievementTrigger slots = Trigger<AchievementTrigger>("PrizeSlots");
		slots.AchievementName = "Getting Dizzy Now";
		LiteBikeAchievementTrigger[] tunnel = { Tunnel(LiteBikeAchievementTrigger.Locations.Start), Tunnel(LiteBikeAchievementTrigger.Locations.Mid), Tunnel(LiteBikeAchievementTrigger.Locations.Finish) };
		Collider front = Front(PlayerCar());
		Host.Frame();

		// The stub physics sends no trigger messages itself, so the test sends OnTriggerEnter with
		// the front collider, in the order the car would pass them.
		slots.gameObject.SendMessage("OnTriggerEnter", front);
		foreach (LiteBikeAchievementTrigger t in tunnel)
		{
			t.gameObject.SendMessage("OnTriggerEnter", front);
		}

		Assert.True(Find("Getting Dizzy Now").Unlocked);
		Assert.True(Find("Two Games In One").Unlocked);
		// Two unlocks at a reward of 10 each give 20.
		Assert.Equal(20, SaveGameHandler.instance.data.money);
		Assert.Empty(Host.Exceptions);
	}

	[Theory]
	[InlineData("single player")]
	[InlineData("body collider")]
	[InlineData("enemy car")]
	[InlineData("mid missed")]
	[InlineData("obstacle hit")]
	public void A2_TriggersCountOnlyThePlayersFrontInMultiplayerThroughAClearTunnel(string miss)
	{
		Start();
		// Each case breaks one condition: single player, the car body instead of its front, an
		// enemy tag, skipping the mid tunnel trigger, or an obstacle hit flagged before the
		// finish.
		ControlScript.Instance.multiPlayer = miss != "single player";
		AchievementTrigger slots = Trigger<AchievementTrigger>("PrizeSlots");
		slots.AchievementName = "Getting Dizzy Now";
		LiteBikeAchievementTrigger[] tunnel = { Tunnel(LiteBikeAchievementTrigger.Locations.Start), Tunnel(LiteBikeAchievementTrigger.Locations.Mid), Tunnel(LiteBikeAchievementTrigger.Locations.Finish) };
		GameObject car = PlayerCar();
		car.tag = miss == "enemy car" ? "EnemyCar" : "PlayerCar";
		Collider hit = miss == "body collider" ? car.GetComponent<BoxCollider>() : Front(car);
		Host.Frame();

		slots.gameObject.SendMessage("OnTriggerEnter", hit);
		tunnel[0].gameObject.SendMessage("OnTriggerEnter", hit);
		if (miss != "mid missed")
		{
			tunnel[1].gameObject.SendMessage("OnTriggerEnter", hit);
		}
		// The flag is set just before the finish trigger, so only the tunnel's completion check
		// can see it.
		Tracker.HitObjectLiteBikeTunnel = miss == "obstacle hit";
		tunnel[2].gameObject.SendMessage("OnTriggerEnter", hit);

		// Only the mid missed and obstacle hit cases still let the prize slots count. Two Games In
		// One never unlocks here, since every case breaks the tunnel run.
		bool counts = miss == "mid missed" || miss == "obstacle hit";
		Assert.Equal(counts, Find("Getting Dizzy Now").Unlocked);
		Assert.False(Find("Two Games In One").Unlocked);
		Assert.Empty(Host.Exceptions);
	}

	// A2: the football enters the net; the GoalReward slides back and, in multiplayer only, the
	// achievement unlocks.
	[Theory]
	[InlineData("OnTriggerEnter", true)]
	[InlineData("OnCollisionEnter", true)]
	[InlineData("OnCollisionEnter", false)]
	public void A2_FootballInTheGoalSlidesTheRewardAndUnlocksInMultiplayer(string message, bool multiplayer)
	{
		Start();
		ControlScript.Instance.multiPlayer = multiplayer;
		GameObject reward = World.Object("GoalReward");
		reward.tag = "GoalReward";
		// The reward starts at z = -238, the reference for the slide distances checked below.
		reward.transform.position = new Vector3(0, 0, -238);
		World.Add<EvtenoGoal>(reward);
		reward.SetActive(true);
		GameObject goal = World.Object("Goal");
		Collider net = World.Add<BoxCollider>(goal);
		goal.SetActive(true);
		GameObject ball = World.Object("Football");
		World.Add<SphereCollider>(ball);
		World.Add<Rigidbody>(ball);
		World.Add<EvtenoBall>(ball);
		ball.SetActive(true);
		Host.Frame();

		// OnTriggerEnter gets the net collider itself, while OnCollisionEnter gets a Collision
		// wrapping it; both must start the slide.
		ball.SendMessage(message, message == "OnTriggerEnter" ? (object)net : new Collision(net));
		Host.Frames(10);
		// After 10 frames the reward has moved 0.6 back, to -238.6, checked to three decimals.
		Assert.Equal(-238 - 0.6f, reward.transform.position.z, 3);
		Host.Frames(100);

		// After 100 more frames it rests between -239.81 and -239.75, about 1.8 behind where it
		// began.
		Assert.InRange(reward.transform.position.z, -239.81f, -239.75f);
		Assert.Equal(multiplayer, Find("This Isn’t A Football Game?").Unlocked);
		Assert.Empty(Host.Exceptions);
	}

	// A3: a win unlocks two achievements at once; the popup shows each through its phases, one
	// after the other, then removes itself and the panel hears it is done.
	[Fact]
	public void A3_TwoUnlocksPlayOneAfterTheOtherThroughThePopupsPhases()
	{
		Start();
		NotificationPannel panel = Object.FindObjectOfType<NotificationPannel>();
		AchievementPopupAnimation prefab = panel.PopupPrefab;
		// The prefab's trophy, slider and labels start at 0, so each phase can be read from a
		// label's alpha reaching 1.
		World.Get<UISprite>(prefab, "Trophy").alpha = 0;
		World.Get<UISlider>(prefab, "MainSlider").value = 0;
		foreach (string label in new[] { "AchievementUnlockedLabel", "Title", "Description", "Reward" })
		{
			World.Get<UILabel>(prefab, label).alpha = 0;
		}
		// Red with a win unlocks two achievements at once: Welcome To Stunt Car Arena on the
		// Classic Map, and Groovy Baby.
		Tracker.CurrentColour = "Red";
		Tracker.GameWon = true;

		Tracker.GameModeEnded();

		AchievementPopupAnimation popup = Object.FindObjectOfType<AchievementPopupAnimation>();
		Assert.Same(panel.transform, popup.transform.parent);
		Assert.Equal("Welcome To Stunt Car Arena", World.Get<UILabel>(popup, "Title").text);
		Assert.Equal("Won a game on Classic Map", World.Get<UILabel>(popup, "Description").text);
		Assert.Equal("10\ncr", World.Get<UILabel>(popup, "Reward").text);
		List<string> seen = new List<string>();
		// Runs up to 2000 frames and stops as soon as the popup object tests false, that is, once
		// it has removed itself.
		for (int frame = 0; frame < 2000 && popup; frame++)
		{
			Host.Frame();
			UILabel title = World.Get<UILabel>(popup, "Title");
			// The state is the title plus ": unlocked" while the unlocked label is at full alpha,
			// otherwise ": details" while the title is, otherwise no suffix. Only states with a
			// colon are kept, and a repeat of the last one is dropped.
			string state = title.text + (World.Get<UILabel>(popup, "AchievementUnlockedLabel").alpha >= 1 ? ": unlocked" : title.alpha >= 1 ? ": details" : "");
			if (popup && (seen.Count == 0 || seen[seen.Count - 1] != state) && state.Contains(':'))
			{
				seen.Add(state);
			}
		}

		Assert.Equal(new[] { "Welcome To Stunt Car Arena: unlocked", "Welcome To Stunt Car Arena: details", "Groovy Baby: unlocked", "Groovy Baby: details" }, seen);
		Assert.False(popup);
		// ReferenceEquals bypasses any == overload, so this checks that the panel's popup field
		// was set to null, not only that its object was destroyed.
		Assert.True(ReferenceEquals(null, World.Get<AchievementPopupAnimation>(panel, "popup")));
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void A3_ThePopupManagerStaysTheSingleInstanceAcrossLevelLoads()
	{
		Start();
		// Level 1, named Arena, adds another PopupManager each time it loads; it is loaded once by
		// index and once by name.
		Host.AddLevel(1, "Arena", () => World.Add<AchievementPopupManager>(World.Object("PopupManager")).gameObject.SetActive(true));
		AchievementPopupManager first = World.Add<AchievementPopupManager>(World.Object("PopupManager"));
		first.gameObject.SetActive(true);

		Application.LoadLevel(1);
		Host.Frame();
		Application.LoadLevel("Arena");
		Host.Frame();

		// The first manager must stay Instance and remain the only one, so each manager the level
		// adds must remove itself.
		Assert.Same(first, AchievementPopupManager.Instance);
		Assert.Same(first, Object.FindObjectsOfType<AchievementPopupManager>().Single());
		Assert.Empty(Host.Exceptions);
	}

	static AchievementMenu Menu()
	{
		// The icon and stats objects go through Host.Prefab and are then wired into the menu's
		// fields by name with World.Set.
		AchievementIcon icon = World.Add<AchievementIcon>(Host.Prefab(World.Object("AchievementIcon")));
		icon.gameObject.SetActive(true);
		Stats stats = World.Add<Stats>(Host.Prefab(World.Object("Stats")));
		stats.gameObject.SetActive(true);
		AchievementMenu menu = World.Add<AchievementMenu>(World.Object("AchievementMenu"));
		World.Set(menu, "Achievements", new List<AchievementIcon>());
		World.Set(menu, "Achievement", icon);
		World.Set(menu, "StatsPrfab", stats);
		// The Grid is put under the scroll view's transform, where Icons and the stats page lookup
		// search.
		World.Get<UIGrid>(menu, "Grid").transform.parent = World.Get<UIScrollView>(menu, "View").transform;
		return menu;
	}

	static AchievementIcon[] Icons(AchievementMenu menu)
	{
		return World.Get<UIGrid>(menu, "Grid").GetComponentsInChildren<AchievementIcon>();
	}

	static string Text(Component owner, string label)
	{
		return World.Get<UILabel>(owner, label).text;
	}

	// A4: the player opens the achievements menu, goes through its tabs and the stats page, and
	// closes it.
	[Fact]
	public void A4_MenuListsEachTabsAchievementsAndTheStats()
	{
		Start();
		AchievementMenu menu = Menu();
		// The counters are set to 3, 4 and 2, and the crate then unlocks Special Delivery before
		// the menu opens.
		SaveGameHandler.instance.SetScore("BonusDropsCollected", 3);
		SaveGameHandler.instance.SetScore("CoinWins", 4);
		SaveGameHandler.instance.SetScore("FlagBest", 2);
		Tracker.CollectedBonusCrate();
		Host.Frame();

		menu.Open();
		Host.Frame();
		AchievementIcon[] icons = Icons(menu);
		Assert.Equal(AchievementManager.Instance.GeneralAchievements.Keys, icons.Select(i => Text(i, "NameLabel")));
		AchievementIcon mail = icons.Single(i => Text(i, "NameLabel") == "Priority Mail");
		Assert.Equal("Collect 250 Cargo Drops", Text(mail, "DisctpitionLabel"));
		// A locked entry shows count over target and its reward: 3/250 gives a bar value of 0.012.
		Assert.Equal("3/250", Text(mail, "ProgessLable"));
		Assert.Equal("50\ncr", Text(mail, "RewardLabel"));
		Assert.Equal(3 / 250f, World.Get<UIProgressBar>(mail, "ProgressBar").value, 4);
		AchievementIcon delivery = icons.Single(i => Text(i, "NameLabel") == "Special Delivery");
		// An unlocked entry shows "Unlocked", no reward, a full bar, the gold trophy and a green
		// coin.
		Assert.Equal("Unlocked", Text(delivery, "ProgessLable"));
		Assert.Equal("", Text(delivery, "RewardLabel"));
		Assert.Equal(1, World.Get<UIProgressBar>(delivery, "ProgressBar").value);
		Assert.Equal("trophy gold", World.Get<UISprite>(delivery, "trophy").spriteName);
		Assert.Equal(Color.green, World.Get<UISprite>(delivery, "coin").color);

		menu.OpenModeAchivments();
		Host.Frame();
		Assert.Equal(AchievementManager.Instance.ModeAchievements.Keys, Icons(menu).Select(i => Text(i, "NameLabel")));
		// After a tab switch, the first icon sits at the grid's origin.
		Assert.Equal(Vector3.zero, Icons(menu)[0].transform.localPosition);
		menu.OpenVehicleslAchivments();
		Host.Frame();
		Assert.Equal(AchievementManager.Instance.VehicleAchievements.Keys, Icons(menu).Select(i => Text(i, "NameLabel")));

		menu.OpenStats();
		Host.Frame();
		// The stats page replaces the icons, and its labels show the counters set above.
		Assert.Empty(Icons(menu));
		Stats page = World.Get<UIScrollView>(menu, "View").GetComponentInChildren<Stats>();
		Assert.Equal("Car", Text(page, "faveLabel"));
		Assert.Equal("Air Drops Collected:\n3", Text(page, "dropsLabel"));
		Assert.Equal("1st Place Wins:4", Text(page, "CoinWins"));
		Assert.Equal("Best Flag Score:2", Text(page, "FlagBest"));

		menu.OpenGeneralAchivments();
		Host.Frame();
		// Going back to a tab destroys the stats page and lists the general icons again.
		Assert.False(page);
		Assert.Equal(AchievementManager.Instance.GeneralAchievements.Count, Icons(menu).Length);

		menu.Close();
		Host.Frame();
		Assert.False(menu.gameObject.activeSelf);
		Assert.Empty(Object.FindObjectsOfType<AchievementIcon>());
		// Each tab and the stats page log a screen name in the order they were opened, with the
		// spellings the menu sends.
		Assert.Equal(new[] { "General Achivments", "Mode Achivments", "Vehicles Achivments", "Stats Menus", "General Achivments" }, AnalyticsHost.Screens);
		Assert.Empty(Host.Exceptions);
	}
}
