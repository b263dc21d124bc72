/*
 * Tests the garage paint, the shop, premium unlocking, the Google Play menu, banners and push
 * notes. Each test builds only the scene objects a menu needs, drives its public methods, and
 * checks labels, materials, save data and what the test hosts recorded. Static builders at the top
 * create menus active or inactive, give vehicles renderers at slash-separated part paths, set the
 * equipped car's paint, open a networked room, and run a one-shot local time service. Every test
 * starts the game through World, advances frames through Host, and usually ends by asserting that
 * no exception reached the host. The constructor and Dispose reset state that would otherwise leak
 * between tests.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using GooglePlayGames;
using MG;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

public class ShopAndPaintTests : GameTest, IDisposable
{
	/// <summary>
	/// Product id of the premium unlock. It is used both to set the billing host's purchase count
	/// and as the expected first row of the shop list.
	/// </summary>
	const string Premium = "com.fog.unlockpremiumfree";

	/// <summary>
	/// Runs before every test, so each one starts with the listener flag cleared and may create a
	/// MoreGamersListener again.
	/// </summary>
	public ShopAndPaintTests()
	{
		// The listener keeps its one-per-game flag in a static, as the game's process would.
		typeof(MoreGamersListener).GetField("instanceCreated", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
	}

	/// <summary>
	/// Hides the base Dispose to undo this class's own changes before the base teardown runs: the
	/// Android platform set by the shop tests, and a premium purchase count set by the premium
	/// test.
	/// </summary>
	public new void Dispose()
	{
		Host.Platform = RuntimePlatform.LinuxPlayer;
		BillingTestHost.SetPurchaseCount(Premium, 0);
		base.Dispose();
	}

	// ---- scene builders

	static T Menu<T>(string name, bool active = true) where T : Component
	{
		// The object is created before its component so the component's lifecycle follows the
		// chosen active flag. An inactive menu lets a test set private fields before the component
		// is enabled.
		GameObject go = World.Object(name);
		T menu = World.Add<T>(go);
		go.SetActive(active);
		return menu;
	}

	/// <summary>The game's data with the vehicles whose parts paint apart, and the Tiger pattern.</summary>
	static CarData Garage()
	{
		CarData data = World.Cars();
		// Adds the four vehicles whose parts are painted separately, with old ids 20 to 23 and the
		// first colour of the palette as their default.
		data.cars = data.cars.Concat(new[] { Vehicles.LiteBike, Vehicles.DuckKart, Vehicles.Dodger, Vehicles.CanVan }
			.Select((v, i) => new Car { name = v.ToString(), vehicleType = v, oldID = 20 + i, defaultColour = data.colours[0] })).ToArray();
		// The pattern and its texture both carry the name Tiger, so tests can check a part's
		// texture by name.
		Material tiger = new Material(Shader.Find("Diffuse")) { name = "Tiger", mainTexture = new Texture2D(8, 8) { name = "Tiger" } };
		data.patterns = data.patterns.Append(new PatternData { name = "Tiger", pattern = tiger }).ToArray();
		return data;
	}

	/// <summary>A spawned vehicle with a renderer at each part path.</summary>
	static GameObject Vehicle(string name, params string[] parts)
	{
		GameObject prefab = World.Vehicle(name);
		// Each path is walked one segment at a time, reusing a child that already exists. This
		// lets "wheelF/carwheel/FrontWheel" and "wheelR/carwheel/RearWheel" build two separate
		// branches, and lets a path repeat an existing child such as Renderer.
		foreach (string path in parts)
		{
			Transform at = prefab.transform;
			foreach (string part in path.Split('/'))
			{
				at = at.Find(part) ?? World.Object(part, at).transform;
			}
			// Each renderer gets its own material named after its leaf, so a test can tell whether
			// paint replaced the material, which changes the name, or only tinted it.
			World.Add<MeshRenderer>(at.gameObject).material = new Material(Shader.Find("Diffuse")) { name = at.name };
		}
		// Tests work on a clone, so paint applied to it never touches the prefab.
		return (GameObject)UnityEngine.Object.Instantiate(prefab);
	}

	static Material Part(GameObject car, string path)
	{
		Transform at = car.transform;
		// Follows the same slash path as the Vehicle builder. It reads the renderer's material
		// property, the same one the paint code sets.
		foreach (string part in path.Split('/'))
		{
			at = at.Find(part);
		}
		return at.GetComponent<Renderer>().material;
	}

	static UIVehicleicon Icon(Vehicles vehicle)
	{
		UIVehicleicon icon = Menu<UIVehicleicon>("Icon", false);
		// The vehicle is set while the icon is still inactive, so it is already in place when the
		// icon becomes active.
		World.Set(icon, "thisVehicle", vehicle);
		icon.gameObject.SetActive(true);
		return icon;
	}

	static UILabel[] Labels(Transform parent, int count)
	{
		return Enumerable.Range(0, count).Select(i => World.Add<UILabel>(World.Object("Label" + i, parent))).ToArray();
	}

	static string Text(Component owner, string label)
	{
		return World.Get<UILabel>(owner, label).text;
	}

	static CarInfo Paint(string colour, PaintType type, int equipped = 0)
	{
		// The equipped index picks which saved car GetCar returns, so it has to be set before the
		// colour and paint type are written to that record.
		SaveGameHandler.instance.data.equippedVehicle = equipped;
		CarInfo car = SaveGameHandler.instance.GetCar();
		car.currentColour = colour;
		car.paintType = type;
		return car;
	}

	/// <summary>The game, in a room of its own as master.</summary>
	static void Room()
	{
		World.Game();
		// Multiplayer is started before connecting. The frame pauses give the Photon host time to
		// finish connecting, and then to finish creating the room, before the test goes on.
		ControlScript.Instance.startMultiPlayer();
		PhotonNetwork.ConnectUsingSettings("1");
		Host.Frames(5);
		PhotonNetwork.CreateRoom(null, null, null);
		Host.Frames(5);
	}

	static void AssertPaint(Material mat, string texture, Color colour)
	{
		Assert.Equal(texture, mat.mainTexture?.name);
		Assert.Equal(colour, mat.color);
	}

	static ShopControler Shop()
	{
		// The shop is built inactive so its button prefab and empty button list are in place
		// before Open enables it and fills the list.
		ShopControler shop = Menu<ShopControler>("Shop", false);
		IAPMenuButton prefab = World.Add<IAPMenuButton>(Host.Prefab(World.Object("IapButton")));
		prefab.gameObject.SetActive(true);
		World.Set(shop, "IapPrefab", prefab);
		World.Set(shop, "Iaps", new List<IAPMenuButton>());
		return shop;
	}

	/// <summary>A daytime service on this machine that answers one NIST-style line, or none.</summary>
	static void TimeServer(DateTime? utc)
	{
		// Port 0 lets the system pick a free loopback port. The game is pointed at that exact host
		// and port.
		TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
		listener.Start();
		CurrencyManager.timeServer = "127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port;
		// With no time given, the listener stops at once, so the game's request finds nothing
		// listening and the network time is missing.
		if (utc == null)
		{
			listener.Stop();
			return;
		}
		// Accepts one client, writes a single line with the time as two-digit year, month, day,
		// hours, minutes and seconds, closes that client, then stops listening. A second request
		// would therefore fail.
		listener.AcceptTcpClientAsync().ContinueWith(t =>
		{
			using (TcpClient client = t.Result)
			{
				client.GetStream().Write(Encoding.ASCII.GetBytes("\n61206 " + utc.Value.ToString("yy-MM-dd HH:mm:ss") + " 00 0 0 0.0 UTC(NIST) *\n"));
			}
			listener.Stop();
		});
	}

	/// <summary>
	/// A fixed UTC instant that the time service reports. The tests convert it to local time before
	/// comparing it with saved login dates.
	/// </summary>
	static readonly DateTime Noon = new DateTime(2026, 6, 15, 14, 30, 0, DateTimeKind.Utc);

	/// <summary>The open note's text; null when no note shows.</summary>
	static string Note
	{
		// Reads the body label only while the note panel is active, so tests can tell "no note"
		// apart from a note with empty text.
		get { return World.Get<GameObject>(MainUIControler.Instance, "NotePanel").activeSelf ? Text(MainUIControler.Instance, "NoteBody") : null; }
	}

	// ---- E1 paint

	[Fact]
	public void E1_GarageAdvancedPaintPreviewsThenSavesACustomColourThatTheCarWears()
	{
		World.Game();
		UIVehicleicon icon = Icon(Vehicles.RWDCar);
		AdvancedPaint paint = Menu<AdvancedPaint>("AdvancedPaint", false);
		UILabel[] values = Labels(paint.transform, 3);
		UISlider[] sliders = Enumerable.Range(0, 3).Select(i => World.Add<UISlider>(World.Object("Slider" + i, paint.transform))).ToArray();
		World.Set(paint, "Values", values);
		World.Set(paint, "Sliders", sliders);
		CustomiseMenuControler menu = Menu<CustomiseMenuControler>("Customise");
		World.Set(menu, "Vehicle", icon);
		World.Set(menu, "AdvancedPaint", paint);
		// One frame lets the menu and icon start before the menu is opened.
		Host.Frame();

		menu.OpenAdvancedPaint();
		Assert.True(paint.gameObject.activeSelf);
		// Opening the panel starts the three sliders and labels at zero.
		Assert.Equal(new[] { "0", "0", "0" }, values.Select(v => v.text));
		sliders[0].value = 0.5f;
		sliders[1].value = 0.25f;
		sliders[2].value = 1f;
		// The label values are the slider values times 255, truncated: 0.5 gives 127 (from 127.5),
		// 0.25 gives 63 (from 63.75), and 1 gives 255.
		paint.UseColour();
		Color chosen = new Color(0.5f, 0.25f, 1f);
		Material skin = World.Get<MeshRenderer[]>(icon, "ColourChange")[0].material;
		Assert.Equal(new[] { "127", "63", "255" }, values.Select(v => v.text));
		Assert.Equal(chosen, skin.color);
		// UseColour only previews. The icon shows the new colour, but the saved colour is still
		// White until ApplyColour.
		Assert.Equal("White", SaveGameHandler.instance.GetCar().currentColour);

		paint.ApplyColour();
		Assert.False(paint.gameObject.activeSelf);
		Assert.Equal("Custom", SaveGameHandler.instance.GetCar().currentColour);
		Assert.Equal(chosen, SaveGameHandler.instance.GetCar().GetColour());
		// ApplyColour also writes the save file, which must now name the Custom colour.
		Assert.Contains("\"Custom\"", File.ReadAllText(Path.Combine(Application.persistentDataPath, "save.json")));
		Assert.Equal(chosen, World.Get<MeshRenderer[]>(icon, "ColourChange")[0].material.color);

		GameObject car = Vehicle("PhotonCar");
		ColourManager.Instance.ApplyColour(car, true);
		// A custom colour tints the Default material rather than loading a named material.
		Assert.Equal("Default", Part(car, "Renderer").name);
		Assert.Equal(chosen, Part(car, "Renderer").color);
		Host.Frames(5);
		Assert.Empty(Host.Exceptions);
	}

	[Theory]
	[InlineData("Red", PaintType.basic, null, "Red")]
	[InlineData("Stripes", PaintType.gold, "Stripes", "White")]
	[InlineData("Police", PaintType.basic, "Police", "White")]
	public void E1_TheCarAndItsGarageIconWearTheSavedPaint(string colour, PaintType type, string texture, string tint)
	{
		World.Game();
		// Each row sets the saved colour and paint type before the icon and car are made, so both
		// read the same record.
		Paint(colour, type);
		UIVehicleicon icon = Icon(Vehicles.RWDCar);
		Host.Frame();
		GameObject car = Vehicle("PhotonCar", "PoliceLight");

		ColourManager.Instance.ApplyColour(car, true);

		Color expected = ControlScript.Instance.carData.GetColour(tint);
		AssertPaint(Part(car, "Renderer"), texture, expected);
		AssertPaint(World.Get<MeshRenderer[]>(icon, "ColourChange")[0].material, texture, expected);
		// Gold paint is expected on a material named "gold" and a plain red on "Default"; any
		// other colour is expected on a material named after the colour itself.
		Assert.Equal(type == PaintType.gold ? "gold" : colour == "Red" ? "Default" : colour, Part(car, "Renderer").name);
		// The police light must be active only when the paint is Police.
		Assert.Equal(colour == "Police", car.transform.Find("PoliceLight").gameObject.activeSelf);
		Assert.Empty(Host.Exceptions);
	}

	[Theory]
	[InlineData("Custom", PaintType.basic, "Default", null)]
	[InlineData("Stripes", PaintType.gold, "gold", "Stripes")]
	public void E1_ARemoteCarWearsItsOwnersPublishedPaintNotTheSave(string pattern, PaintType type, string material, string texture)
	{
		Room();
		// The local save holds plain Red, so any other result on the rival's car must come from
		// the rival's published properties.
		Paint("Red", PaintType.basic);
		PhotonPlayer rival = PhotonHost.AddPlayer("Rival");
		// The rival publishes a pattern, a custom colour as a Vector3, and the paint type as an
		// int. Only a Custom pattern should use that colour; otherwise the tint stays white.
		rival.SetCustomProperties(new ExitGames.Client.Photon.Hashtable { { "pattern", pattern }, { "colour", new Vector3(0.2f, 0.4f, 0.6f) }, { "paintType", (int)type } });
		GameObject car = Vehicle("PhotonCar");
		PhotonHost.SetOwner(car.GetPhotonView(), rival);

		ColourManager.Instance.ApplyColour(car);

		Assert.Equal(material, Part(car, "Renderer").name);
		AssertPaint(Part(car, "Renderer"), texture, pattern == "Custom" ? new Color(0.2f, 0.4f, 0.6f) : Color.white);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void E1_CarsInARoomKeepTheirOwnCustomPaint()
	{
		Room();
		// Sets the equipped car to Custom and gives it its own colour, which the locally spawned
		// car must wear.
		Paint("Custom", PaintType.basic).customColour = new colour { r = 0.1f, g = 0.5f, b = 0.9f };
		PhotonHost.AddPrefab(World.Vehicle("PhotonCar"));
		PhotonController.Instance.SpawnCar(World.Object("Spawn").transform);
		PhotonPlayer rival = PhotonHost.AddPlayer("Rival");
		// The rival publishes a different Custom colour. Each car must keep its owner's colour and
		// not take the other's.
		rival.SetCustomProperties(new ExitGames.Client.Photon.Hashtable { { "pattern", "Custom" }, { "colour", new Vector3(0.9f, 0.1f, 0.1f) }, { "paintType", 0 } });
		GameObject theirs = Vehicle("PhotonCar");
		PhotonHost.SetOwner(theirs.GetPhotonView(), rival);
		Host.Frame();

		Assert.Equal(new Color(0.1f, 0.5f, 0.9f), Part(ControlScript.Instance.newVehicle, "Renderer").color);
		Assert.Equal(new Color(0.9f, 0.1f, 0.1f), Part(theirs, "Renderer").color);
		Assert.Empty(Host.Exceptions);
	}

	[Theory]
	[InlineData("PhotonSpaceship")]
	[InlineData("PhotonTank")]
	public void E1_AnUnknownOrFixedVehicleIsLeftAlone(string name)
	{
		World.Game();
		Paint("Stripes", PaintType.gold);
		GameObject car = Vehicle(name);
		// A material replaced just before painting must still be the shared material afterwards.
		// For these vehicles ApplyColour must leave the renderer untouched.
		Material own = car.transform.Find("Renderer").GetComponent<Renderer>().material = new Material(Shader.Find("Diffuse")) { name = "Own" };

		ColourManager.Instance.ApplyColour(car, true);

		Assert.Same(own, car.transform.Find("Renderer").GetComponent<Renderer>().sharedMaterial);
		Assert.Empty(Host.Exceptions);
	}

	[Theory]
	[InlineData(Vehicles.LiteBike, "Tiger", "wheelF/carwheel/FrontWheel", "Bike", "wheelR/carwheel/RearWheel")]
	[InlineData(Vehicles.DuckKart, "Custom", "Renderer2")]
	[InlineData(Vehicles.Dodger, "Stripes", "Renderer2")]
	[InlineData(Vehicles.Dodger, "Custom", "Renderer2")]
	[InlineData(Vehicles.CanVan, "Custom", "Renderer2")]
	public void E1_VehiclesPaintTheirOwnParts(Vehicles vehicle, string colour, string part, params string[] others)
	{
		World.Game(Garage());
		// The equipped index is 3 plus the vehicle's position among the four added in Garage, so
		// LiteBike is 3, DuckKart 4, Dodger 5 and CanVan 6.
		CarInfo saved = Paint(colour, PaintType.basic, 3 + Array.IndexOf(new[] { Vehicles.LiteBike, Vehicles.DuckKart, Vehicles.Dodger, Vehicles.CanVan }, vehicle));
		saved.customColour = new colour { r = 0.1f, g = 0.2f, b = 0.3f };
		// The painted part path goes last, after the other paths that vehicle needs, such as the
		// bike's body and rear wheel.
		GameObject car = Vehicle("Photon" + vehicle, others.Append(part).ToArray());

		ColourManager.Instance.ApplyColour(car, true);

		Material painted = Part(car, part);
		// For the bike, the Tiger pattern goes on the Bike body while the wheel part is tinted
		// orange (1, 0.47, 0). Other vehicles either tint a Default material with the custom
		// colour or take the pattern's texture.
		if (vehicle == Vehicles.LiteBike)
		{
			Assert.Equal(new Color(1, 0.47f, 0), painted.color);
			Assert.Equal("Tiger", Part(car, "Bike").mainTexture.name);
		}
		else if (colour == "Custom")
		{
			Assert.Equal(new Color(0.1f, 0.2f, 0.3f), painted.color);
			Assert.Equal("Default", painted.name);
		}
		else
		{
			Assert.Equal(colour, painted.mainTexture.name);
		}
		Assert.Empty(Host.Exceptions);
	}

	// ---- E2 shop

	[Fact]
	public void E2_ShopListsTheStorePaysForAWatchedVideoAndForTheHourBonus()
	{
		World.Game();
		// The Android platform and boost level 4 shape the shop's list and which rows show as
		// owned. Enabling notifications lets the hour bonus post a notice.
		Host.Platform = RuntimePlatform.Android;
		SaveGameHandler.instance.data.boostLevel = 4;
		PlayerPrefs.SetString("Notifications", "Enabled");
		ShopControler shop = Shop();
		Host.Frame();

		shop.Open();
		Host.Frames(3);
		List<IAPMenuButton> iaps = World.Get<List<IAPMenuButton>>(shop, "Iaps");
		// The seven product rows are expected in this exact order, with the premium product first.
		Assert.Equal(new[] { Premium, "com.fog.unlockallfree", "com.fog.boost4free", "com.fog.allboostfree", "com.fog.500creditsfree", "com.fog.2000creditsfree", "com.fog.5000creditsfree" },
			iaps.Select(b => Text(b, "Name")));
		// With boost level 4, only the third and fourth rows show as owned.
		Assert.Equal(new[] { false, false, true, true, false, false, false }, iaps.Select(b => Text(b, "Price") == "Owned"));
		Assert.All(iaps, b => Assert.Same(World.Get<UIGrid>(shop, "Grid").transform, b.transform.parent));

		shop.ShowVideoAd();
		Assert.Equal("+15 bonus credits!", Text(shop, "AddResult"));
		// After the video pays its 15 credits, the advert-showing flag must be cleared again.
		Assert.False(PhotonController.Instance.ShowingAdvert);

		DateTime now = Noon.ToLocalTime();
		// The last login is set 23 hours 50 minutes before the service's time, so more than an
		// hour has passed and the bonus is due.
		SaveGameHandler.instance.SetLastLoginDate(now.AddDays(-1).AddMinutes(10).ToString());
		TimeServer(Noon);
		shop.collectHourBonus();
		// The bonus of 25 credits is paid, the login date moves to the service's time, and exactly
		// one notice is posted.
		Assert.Equal(25, SaveGameHandler.instance.data.money);
		Assert.Equal(now.ToString(), SaveGameHandler.instance.GetLastLoginDate());
		Assert.Single(OneSignalHost.Posted);
		Assert.Empty(Host.Exceptions);
	}

	[Theory]
	[InlineData(true, ShowResult.Skipped, "Video skipped!")]
	[InlineData(true, ShowResult.Failed, "Video failed")]
	[InlineData(false, ShowResult.Finished, "Video Error")]
	public void E2_AVideoNotWatchedToTheEndPaysNothingAndSaysSo(bool supported, ShowResult result, string said)
	{
		World.Game();
		Host.Platform = RuntimePlatform.Android;
		// Each row sets whether ads are supported and how the next video ends. Only a Finished
		// result on a supported platform would pay, so none of these rows changes the money.
		AdsHost.Supported = supported;
		AdsHost.NextResult = result;
		ShopControler shop = Shop();
		shop.Open();

		shop.ShowVideoAd();

		Assert.Equal(said, Text(shop, "AddResult"));
		Assert.Equal(0, SaveGameHandler.instance.data.money);
	}

	[Theory]
	[InlineData(10)]
	[InlineData(50)]
	[InlineData(-1)]
	public void E2_TheHourBonusIsRefusedWithinTheHourOrWithoutTheNetworkTime(int minutesAgo)
	{
		World.Game();
		Host.Frame();
		// Minutes are taken as absolute values, so the -1 row also sets a last login 1 minute ago;
		// in that row, however, the time service is absent.
		string last = Noon.ToLocalTime().AddMinutes(-Math.Abs(minutesAgo)).ToString();
		SaveGameHandler.instance.SetLastLoginDate(last);
		// 10 and 50 minutes fall within the hour, and -1 means no network time. In every case the
		// money and the saved date must stay unchanged.
		TimeServer(minutesAgo < 0 ? null : Noon);

		Menu<ShopControler>("Shop", false).collectHourBonus();

		Assert.Equal(0, SaveGameHandler.instance.data.money);
		Assert.Equal(last, SaveGameHandler.instance.GetLastLoginDate());
	}

	[Theory]
	[InlineData(0, "^Hour Bonus Available In 5\\d:\\d\\d$")]
	[InlineData(120, "^Collect Hourly Bonus$")]
	[InlineData(1440, "^Collect Hourly Bonus$")]
	public void E2_HourBonusTextCountsDownToTheNextBonus(int minutesAgo, string shown)
	{
		World.Game();
		SaveGameHandler.instance.SetLastLoginDate(DateTime.Now.AddMinutes(-minutesAgo).ToString());

		HourBonusText text = Menu<HourBonusText>("HourBonus");
		// 60 frames of the default 0.02 s step is about 1.2 s. A login just now therefore shows
		// about 58 minutes left, while 2 hours or a day ago offers the bonus.
		Host.Frames(60);

		Assert.Matches(shown, text.labelText);
		Assert.Empty(Host.Exceptions);
	}

	// ---- premium

	[Theory]
	[InlineData(0)]
	[InlineData(1)]
	public void PremiumComesOnlyFromAPurchase(int bought)
	{
		// The purchase count is set before the game starts, so premium is decided only by what
		// billing reports.
		BillingTestHost.SetPurchaseCount(Premium, bought);
		World.Game();
		LobbyControler lobby = Menu<LobbyControler>("Lobby");
		UIVehicleMainScreen preview = Menu<UIVehicleMainScreen>("MainIcon", false);
		Host.Prefab(preview.gameObject).SetActive(true);
		World.Set(lobby, "MainIcon", preview);
		Menu<MoreGamersListener>("MoreGamers");
		IASHolder banner = Menu<IASHolder>("Banner");
		ShopControler shop = Shop();
		Host.Frame();

		// The landing panel is opened twice to check that the second opening reuses the same
		// preview icon instead of making another.
		lobby.OpenLandingPanel();
		UIVehicleMainScreen icon = World.Get<UIVehicleMainScreen>(lobby, "Icon");
		lobby.OpenLandingPanel();
		shop.Open();
		Host.Frames(3);
		// Moving to the next colour from the start is expected to show red on the icon.
		icon.MoveToNextColour();
		Host.Frames(60);

		Assert.Same(icon, World.Get<UIVehicleMainScreen>(lobby, "Icon"));
		// The icon moves under the premium landing when premium is bought, and under the
		// more-games landing when it is not.
		Assert.Same(World.Get<Transform>(lobby, bought > 0 ? "PremiumIcon" : "MoreGamersIcon"), icon.transform.parent);
		Assert.Equal(bought > 0, World.Get<UIWidget>(lobby, "PremiumLanding").gameObject.activeSelf);
		Assert.Equal(bought == 0, World.Get<UIWidget>(lobby, "MoreGamersLanding").gameObject.activeSelf);
		Assert.Equal(Color.red, World.Get<MeshRenderer[]>(icon, "ColourChange")[0].material.color);
		Assert.Equal(bought > 0, Text(World.Get<List<IAPMenuButton>>(shop, "Iaps")[0], "Price") == "Owned");
		// The banner and its loaded texture stay only for players without premium.
		Assert.Equal(bought == 0, banner.gameObject.activeSelf);
		Assert.Equal(bought == 0, banner.texture.mainTexture != null);
		Assert.Empty(Host.Exceptions);
	}

	// ---- E3 Google Play menu

	[Fact]
	public void E3_GooglePlayMenuCopiesTheSaveAfterConfirmingAndLogsOut()
	{
		World.Game();
		GooglePlayMenu menu = Menu<GooglePlayMenu>("GooglePlay", false);
		Host.Frame();

		menu.Open();
		Assert.True(menu.gameObject.activeSelf);
		// The player name and avatar come from the social platform's local user.
		Assert.Equal("Player", Text(menu, "PlayerLable"));
		Assert.Same(Social.localUser.image, World.Get<UITexture>(menu, "PlayerIcon").mainTexture);

		SaveGameHandler.instance.data.money = 40;
		menu.UploadCloudSave();
		// Uploading first asks for confirmation, and nothing reaches the cloud until the note is
		// confirmed.
		Assert.StartsWith("This will Overwrite the current cloud save", Note);
		Assert.Empty(PlayGamesHost.Cloud);
		MainUIControler.Instance.ConfirmNote();
		Assert.Null(Note);
		Assert.Contains("\"money\":40", Encoding.UTF8.GetString(PlayGamesHost.Cloud[0]));

		SaveGameHandler.instance.data.money = 5;
		// Downloading also waits for confirmation. The money stays 5 until the cloud copy holding
		// 40 is loaded.
		menu.DownloadCloudSave();
		Assert.Equal(5, SaveGameHandler.instance.data.money);
		MainUIControler.Instance.ConfirmNote();
		Assert.Equal(40, SaveGameHandler.instance.data.money);

		// Logging out signs the user out and closes the menu. Afterwards Open leaves the menu
		// closed.
		menu.LogOut();
		MainUIControler.Instance.ConfirmNote();
		Assert.False(Social.localUser.authenticated);
		Assert.False(menu.gameObject.activeSelf);
		menu.Open();
		Assert.False(menu.gameObject.activeSelf);
		Assert.Empty(Host.Exceptions);
	}

	// ---- E4 banners

	[Fact]
	public void E4_ABannerIsAskedForEveryThreeSecondsUntilOneArrivesThenOpensItsLink()
	{
		World.Game();
		Menu<MoreGamersListener>("MoreGamers");
		IASHolder holder = Menu<IASHolder>("Banner");
		BannerHost.Available = false;
		Host.Frame();
		// The first request finds nothing. 100 frames is 2 s at 0.02 s each, and still no banner
		// has loaded.
		BannerHost.Available = true;
		Host.Frames(100);
		Assert.Null(holder.texture.mainTexture);

		// After 60 more frames, 3.2 s in total, the next request brings a 300-pixel-wide banner.
		Host.Frames(60);

		Assert.Equal(300, holder.texture.mainTexture.width);
		holder.ToAdd();
		MoreGamesButton more = Menu<MoreGamesButton>("MoreGames");
		more.OpenStore();
		more.OpenSite();
		// The banner click, the store link and the site link must be opened in that order.
		Assert.Equal(new[] { BannerHost.ClickUrl, "ms-windows-store:Publisher?name=Sample%20Publisher", "http://m.studio.example" }, Host.OpenedUrls);
		Assert.Empty(Host.Exceptions);
	}

	// ---- E5 push notes

	[Fact]
	public void E5_APushNotePaysItsBonusCreditsAndShowsAndTheBonusNoticeIsPostedWhenEnabled()
	{
		World.Game();
		// Loading level 1 puts the game on its menu level, where notes are shown at once.
		Host.AddLevel(1, "Menu", () => { });
		Application.LoadLevel(1);
		Host.Frame();
		NotificationHandler notes = NotificationHandler.Instance;

		// A note carrying bonusCredits pays them and names the amount in its title. A note without
		// them only shows its text.
		OneSignalHost.Receive("Free credits!", new Dictionary<string, object> { { "bonusCredits", 30 } }, true);
		Assert.Equal(30, SaveGameHandler.instance.data.money);
		Assert.Equal("30 bonus credits", Text(MainUIControler.Instance, "NoteTitle"));
		Assert.Equal("Free credits!", Text(MainUIControler.Instance, "NoteBody"));
		OneSignalHost.Receive("New map", new Dictionary<string, object>(), false);
		Assert.Equal("New map", Text(MainUIControler.Instance, "NoteBody"));
		Assert.Equal(30, SaveGameHandler.instance.data.money);

		// The bonus notice is posted only once the Notifications preference is Enabled. It goes
		// only to this player's note id and carries the English message.
		notes.SendBounusNotice();
		Assert.Empty(OneSignalHost.Posted);
		PlayerPrefs.SetString("Notifications", "Enabled");
		notes.SendBounusNotice();
		Dictionary<string, object> posted = Assert.Single(OneSignalHost.Posted);
		Assert.Equal(new[] { notes.NoteID }, (List<string>)posted["include_player_ids"]);
		Assert.Equal("Your Bonus Coins are Ready", ((Dictionary<string, string>)posted["contents"])["en"]);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void E5_ANoteThatArrivesWhilePlayingWaitsForLevelOne()
	{
		World.Game();
		Host.AddLevel(1, "Menu", () => { });
		Host.AddLevel(2, "Map", () => { });
		// Level 2 stands for play, so a note arriving there is held back.
		Application.LoadLevel(2);
		Host.Frame();

		OneSignalHost.Receive("Welcome back", new Dictionary<string, object> { { "bonusCredits", 20 } }, true);
		Assert.NotEqual("Welcome back", Note);
		Application.LoadLevel(1);
		// Five frames after returning to level 1 the note is still unpaid. By ten more it has been
		// shown, 20 credits are paid, and the pending flag is cleared.
		Host.Frames(5);
		Assert.Equal(0, SaveGameHandler.instance.data.money);
		Host.Frames(10);

		Assert.Equal("Welcome back", Note);
		Assert.Equal(20, SaveGameHandler.instance.data.money);
		Assert.False(NotificationHandler.ShowOnNextLoad);
		// Once in level 1, a new note pays at once: 20 plus 5 gives 25.
		OneSignalHost.Receive("Again", new Dictionary<string, object> { { "bonusCredits", 5 } }, true);
		Assert.Equal(25, SaveGameHandler.instance.data.money);
		Assert.Empty(Host.Exceptions);
	}
}
