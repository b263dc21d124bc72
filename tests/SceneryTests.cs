/*
 * Checks scenery and UI behaviours frame by frame: each test builds objects holding the component
 * under test, steps the host clock by fixed frame times, and compares rotations, positions,
 * material names, label text and enabled flags with values worked out from the elapsed time. The
 * Near helpers allow 0.05 degrees between rotations and 1e-4 units between positions. Pickup and
 * DriveThrough build a trigger pickup and a car that sets it off; Hero builds an item database and
 * an equipped hero.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class SceneryTests : GameTest
{
	static void Near(Quaternion expected, Quaternion actual)
	{
		Assert.True(Quaternion.Angle(expected, actual) < 0.05f, "expected " + expected.eulerAngles + ", got " + actual.eulerAngles);
	}

	static void Near(Vector3 expected, Vector3 actual)
	{
		Assert.True(Vector3.Distance(expected, actual) < 1e-4f, "expected " + expected + ", got " + actual);
	}

	/// <summary>
	/// Gives the object a renderer with its own Diffuse material before adding the component, which
	/// colours or scrolls that material.
	/// </summary>
	static T Scenery<T>(string name) where T : MonoBehaviour
	{
		GameObject go = World.Object(name);
		go.AddComponent<MeshRenderer>().material = new Material(Shader.Find("Diffuse"));
		return World.Add<T>(go);
	}

	[Fact]
	public void F1_StairsStepThroughTheirColoursFromTheirPhaseAndTheNeonWallScrolls()
	{
		ColourStairs stairs = Scenery<ColourStairs>("Stairs");
		Material[] mats = "Purple Red Orange Yellow Green Blue LightPurple".Split(' ').Select(n => new Material(Shader.Find("Diffuse")) { name = n }).ToArray();
		stairs.PurpleMat = mats[0]; stairs.RedMat = mats[1]; stairs.OrangeMat = mats[2]; stairs.YellowMat = mats[3];
		stairs.GreenMat = mats[4]; stairs.BlueMat = mats[5]; stairs.LightPurpleMat = mats[6];
		stairs.stepColour = ColourStairs.StepColour.Blue;
		NeonWall wall = Scenery<NeonWall>("Neon");
		wall.scrollSpeed = 0.4f;
		stairs.gameObject.SetActive(true);
		wall.gameObject.SetActive(true);

		// Three 0.05 s frames leave the material unnamed, meaning none of the step materials has
		// been applied yet.
		Host.Frames(3, 0.05f);
		Assert.Equal("", stairs.renderer.material.name);
		string seen = "";
		// Sampling every 0.2 s from the Blue phase shows LightPurple first, then each colour in
		// order, and LightPurple again after seven steps.
		for (int i = 0; i < 8; i++)
		{
			Host.Frames(4, 0.05f);
			seen += stairs.renderer.material.name + " ";
		}
		Assert.Equal("LightPurple Purple Red Orange Yellow Green Blue LightPurple ", seen);

		Vector2 offset = wall.renderer.material.GetTextureOffset("_MainTex");
		// The wall scrolls x by scrollSpeed per second and y by half of it, so 0.4 and 0.2 times
		// the elapsed time.
		Assert.Equal(Time.time * 0.4f, offset.x, 4);
		Assert.Equal(Time.time * 0.2f, offset.y, 4);
	}

	[Fact]
	public void F1_FansObstaclesPendulumsSpinnerPulseAndCratesMoveAtTheirRates()
	{
		GameObject fan = World.Object("Fan");
		World.Add<EvtenoFan>(fan);
		GameObject obstacle = World.Object("Obstacle");
		World.Add<EvtenoSpinningObstacle>(obstacle).speed = 90;
		GameObject pendulum = World.Object("Pendulum");
		EvtenoPendulum swing = World.Add<EvtenoPendulum>(pendulum);
		swing.left = swing.right = true;
		GameObject spinner = World.Object("Spinner");
		spinner.transform.position = new Vector3(1, 2, 3);
		World.Add<LoadingSpinner>(spinner);
		GameObject parent = World.Object("Crate");
		parent.transform.rotation = Quaternion.Euler(0, 45, 0);
		GameObject particle = World.Object("Particle", parent.transform);
		particle.transform.localRotation = Quaternion.Euler(10, 0, 0);
		World.Add<CrateParticle>(particle);
		GameObject glow = World.Object("Glow");
		UISprite sprite = World.Add<UISprite>(glow);
		pulseEffect pulse = World.Add<pulseEffect>(glow);
		pulse.growFrames = 4;
		pulse.intensity = 100;
		foreach (GameObject go in new[] { fan, obstacle, pendulum, spinner, parent, glow })
		{
			go.SetActive(true);
		}

		// Eight 0.05 s frames make 0.4 s. Each frame the sprite's right anchor must mirror its
		// left anchor as 1 minus it.
		float[] left = new float[8];
		for (int i = 0; i < left.Length; i++)
		{
			Host.Frame(0.05f);
			left[i] = sprite.leftAnchor.relative;
			Assert.Equal(1 - left[i], sprite.rightAnchor.relative, 4);
		}
		// 0.4 s: the spinner's 5th pose, the pendulum at sin(0.8) of its 40.2 degrees about the first axis set.
		Near(Quaternion.Euler(0, 80, 0), fan.transform.rotation);
		Near(Quaternion.Euler(0, 36, 0), obstacle.transform.rotation);
		Near(Quaternion.AngleAxis(Mathf.Sin(0.8f) * 40.2f, Vector3.left), pendulum.transform.localRotation);
		Near(Quaternion.Euler(0, 0, 160), spinner.transform.rotation);
		// The spinner's x has moved from 1 to 1.008.
		Near(new Vector3(1.008f, 2, 3), spinner.transform.position);
		Near(Quaternion.identity, particle.transform.rotation);
		// The sprite grows from the middle of its breath, then shrinks past where it began.
		Assert.Equal(new[] { -0.005f, -0.01f, -0.015f, -0.01f, -0.005f, 0f, 0.005f, 0.01f }, left.Select(l => (float)System.Math.Round(l, 4)));
		// The vertical anchors also move inward, keeping top below 1 and bottom above 0.
		Assert.True(sprite.topAnchor.relative < 1 && sprite.bottomAnchor.relative > 0);
	}

	/// <summary>
	/// An active trigger with a WeaponPickup and two children, Part1 and Part2, used by the hiding
	/// tests.
	/// </summary>
	static EvtenoPickup Pickup(string tag = "Untagged")
	{
		GameObject go = World.Object("Pickup");
		go.tag = tag;
		EvtenoPickup pickup = World.Add<EvtenoPickup>(go);
		pickup.spawnable = true;
		World.Add<WeaponPickup>(go);
		World.Add<BoxCollider>(go).isTrigger = true;
		World.Object("Part1", go.transform);
		World.Object("Part2", go.transform);
		return pickup;
	}

	/// <summary>
	/// The car has a rigidbody and a collider, and its collider is sent straight to the pickup's
	/// trigger handler.
	/// </summary>
	static void DriveThrough(EvtenoPickup pickup)
	{
		GameObject car = World.Object("Car");
		World.Add<Rigidbody>(car);
		BoxCollider body = World.Add<BoxCollider>(car);
		car.SetActive(true);
		pickup.SendMessage("OnTriggerEnter", body);
	}

	[Fact]
	public void F2_ATakenWeaponPickupHidesItsMeshAndComesBackAfterItsRespawnTime()
	{
		EvtenoPickup pickup = Pickup();
		MeshRenderer mesh = pickup.gameObject.AddComponent<MeshRenderer>();
		pickup.gameObject.SetActive(true);
		Host.Frames(10);
		// Ten default frames turn the pickup 10 degrees about y.
		Near(Quaternion.Euler(0, 10, 0), pickup.transform.rotation);

		// Taking the pickup hides its mesh and disables the weapon; after 505 frames both are
		// back.
		DriveThrough(pickup);
		Assert.False(mesh.enabled);
		Assert.False(pickup.GetComponent<WeaponPickup>().enabled);
		Host.Frames(505);
		Assert.True(mesh.enabled);
		Assert.True(pickup.GetComponent<WeaponPickup>().enabled);
	}

	[Fact]
	public void F2_RespawnTimerRunsTheFullTimeEachCycle()
	{
		EvtenoPickup pickup = Pickup();
		MeshRenderer mesh = pickup.gameObject.AddComponent<MeshRenderer>();
		// With a respawn time of 1 the mesh is still hidden after 49 frames and shown after 51;
		// the second cycle must wait just as long.
		World.Set(pickup, "respawnTime", 1f);
		pickup.gameObject.SetActive(true);
		Host.Frame();
		for (int cycle = 0; cycle < 2; cycle++)
		{
			DriveThrough(pickup);
			Host.Frames(49);
			Assert.False(mesh.enabled);
			Host.Frames(2);
			Assert.True(mesh.enabled);
			Host.Frames(100);
		}
	}

	[Fact]
	public void F2_HidingFollowsThePickupsKind()
	{
		EvtenoPickup meshes = Pickup();
		Transform[] parts = meshes.transform.Cast<Transform>().ToArray();
		// The null entry in meshes is skipped, so only Part1 is hidden.
		meshes.meshes = new[] { parts[0].gameObject, null };
		// A pickup tagged Repair Pickup hides all its children, and a non-spawnable pickup keeps
		// its mesh enabled.
		EvtenoPickup repair = Pickup("Repair Pickup");
		EvtenoPickup fixedOne = Pickup();
		fixedOne.spawnable = false;
		MeshRenderer fixedMesh = fixedOne.gameObject.AddComponent<MeshRenderer>();
		foreach (EvtenoPickup p in new[] { meshes, repair, fixedOne })
		{
			p.gameObject.SetActive(true);
			p.DisablePickup();
		}

		Assert.Equal(new[] { false, true }, parts.Select(t => t.gameObject.activeSelf));
		Assert.All(repair.transform.Cast<Transform>(), t => Assert.False(t.gameObject.activeSelf));
		Assert.True(fixedMesh.enabled);
		Host.Frames(501);
		Assert.All(parts, t => Assert.True(t.gameObject.activeSelf));
		Assert.All(repair.transform.Cast<Transform>(), t => Assert.True(t.gameObject.activeSelf));
	}

	[Fact]
	public void F3_ExplosionsCombinedMeshesAndCubemaps()
	{
		GameObject blast = World.Object("Explosion");
		ParticleSystem particles = World.Add<ParticleSystem>(blast);
		// A one-second duration with two-second particle lifetimes; the object must still exist
		// after 149 frames and be gone after 152.
		particles.duration = 1;
		particles.startLifetime = 2;
		World.Add<EvtenoExplosion>(blast);
		blast.SetActive(true);

		GameObject block = World.Object("Block");
		World.Add<MeshFilter>(block);
		World.Add<MeshRenderer>(block);
		for (int i = 1; i <= 2; i++)
		{
			GameObject part = World.Object("Part", block.transform);
			part.transform.localPosition = new Vector3(0, 0, 10 * i);
			// Two parts, each with two vertices, at local z 10 and 20; with the parent turned 90
			// degrees about y, the combined four vertices lie along x at 10, 11, 20 and 21.
			World.Add<MeshFilter>(part).sharedMesh = new Mesh { vertices = new[] { Vector3.zero, Vector3.forward } };
		}
		block.transform.rotation = Quaternion.Euler(0, 90, 0);
		World.Add<CombineMeshScript>(block);
		block.SetActive(true);

		GameObject probe = World.Object("Cubemapper");
		Cubemapper cubemapper = World.Add<Cubemapper>(probe);
		probe.SetActive(true);
		MeshRenderer body = World.Add<MeshRenderer>(World.Object("Shiny"));
		// Only the first material has the _Cube property named in cubemapKeywords, so only it
		// receives the render texture.
		Material shiny = new Material(Shader.Find("Reflective")), plain = new Material(Shader.Find("Diffuse"));
		shiny.SetTexture("_Cube", null);
		body.materials = new[] { shiny, plain };
		CubemapperUtil util = World.Add<CubemapperUtil>(body.gameObject);
		util.thisCubemapper = cubemapper;
		util.cubemapKeywords = new[] { "_Cube" };
		body.gameObject.SetActive(true);

		Host.Frame();
		Vector3[] vertices = block.GetComponent<MeshFilter>().mesh.vertices;
		Assert.Equal(4, vertices.Length);
		Near(new Vector3(10, 0, 0), vertices[0]);
		Near(new Vector3(11, 0, 0), vertices[1]);
		Near(new Vector3(21, 0, 0), vertices[3]);
		Assert.True(block.activeSelf);
		Assert.All(block.transform.Cast<Transform>(), t => Assert.False(t.gameObject.activeSelf));
		Assert.Same(cubemapper.GetRenderTexture(), body.materials[0].GetTexture("_Cube"));
		Assert.False(body.materials[1].HasProperty("_Cube"));
		// The shared shiny material stays untouched because renderer.materials hands out
		// per-renderer copies.
		Assert.Null(shiny.GetTexture("_Cube"));
		body.materials[0].SetTexture("_Cube", null);
		// Once cleared, the copy's texture stays null for 148 frames, so it is not set again each
		// frame.
		Host.Frames(148);
		Assert.Null(body.materials[0].GetTexture("_Cube"));
		Assert.True(blast);
		Host.Frames(3);
		Assert.False(blast);
	}

	[Fact]
	public void F4_PreloaderStepsItsLabelWhileLevelOneLoadsAndTheMenuHidesTheAdBackground()
	{
		// Level 1 takes 5.5 s to load; every 51 frames the label steps to the next text, and the
		// level is loaded only after 25 more frames.
		Host.LoadSeconds = 5.5f;
		GameObject menu = null;
		Host.AddLevel(1, "MainMenu", () =>
		{
			menu = World.Object("MainMenuManager");
			MainMenuManager manager = World.Add<MainMenuManager>(menu);
			manager.GameOverScreen = World.Object("GameOver", menu.transform);
			World.Object("IASBG", manager.GameOverScreen.transform);
			menu.SetActive(true);
		});
		GameObject loading = World.Object("Preloading");
		UILabel label = World.Get<UILabel>(World.Add<EvtenoPreloading>(loading), "LoadingText");
		loading.SetActive(true);

		string seen = "";
		for (int second = 0; second < 5; second++)
		{
			Host.Frames(51);
			seen += label.text + ", ";
		}
		Assert.Equal("Loading Textures, Loading Vehicles, Loading Obstacles, Loading Items, Final Loading, ", seen);
		Assert.Equal(0, Host.LoadedLevel);
		Host.Frames(25);
		Assert.Equal(1, Host.LoadedLevel);
		// The preloader object is destroyed once the menu loads, and the menu manager becomes
		// MainMenuManager.Instance.
		Assert.False(loading);
		Assert.Same(menu.GetComponent<MainMenuManager>(), MainMenuManager.Instance);
		// The menu hides only the IASBG child and keeps the GameOver screen itself active.
		Assert.False(menu.transform.Find("GameOver/IASBG").gameObject.activeSelf);
		Assert.True(menu.transform.Find("GameOver").gameObject.activeSelf);
	}

	/// <summary>
	/// The database holds a Sword (levels 3 to 5, weapon slot) and Boots. EquipItems equips the
	/// given ids within one frame and then removes itself, leaving the hero's InvEquipment.
	/// </summary>
	static InvEquipment Hero(params int[] itemIDs)
	{
		GameObject data = World.Object("Database");
		InvDatabase database = World.Add<InvDatabase>(data);
		database.items.Add(new InvBaseItem { id = 0, name = "Sword", iconName = "sword", slot = InvBaseItem.Slot.Weapon, minItemLevel = 3, maxItemLevel = 5 });
		database.items.Add(new InvBaseItem { id = 1, name = "Boots", iconName = "boots", slot = InvBaseItem.Slot.Boots });
		data.SetActive(true);
		GameObject hero = World.Object("Hero");
		World.Add<EquipItems>(hero).itemIDs = itemIDs;
		hero.SetActive(true);
		Host.Frame();
		Assert.Null(hero.GetComponent<EquipItems>());
		return hero.GetComponent<InvEquipment>();
	}

	[Fact]
	public void F5_HeroIsEquippedAndSlotsSwapItems()
	{
		InvEquipment equipment = Hero(0);
		// The equipped item name only ends with the base name, and its level falls within the base
		// item's range of 3 to 5.
		Assert.EndsWith(" Sword", equipment.GetItem(InvBaseItem.Slot.Weapon).name);
		Assert.InRange(equipment.GetItem(InvBaseItem.Slot.Weapon).itemLevel, 3, 5);

		GameObject button = World.Object("EquipRandom");
		World.Add<EquipRandomItem>(button).equipment = equipment;
		button.SetActive(true);
		// Random equipping may pick the weapon again, so the button is clicked up to 40 times
		// until boots appear.
		for (int i = 0; i < 40 && equipment.GetItem(InvBaseItem.Slot.Boots) == null; i++)
		{
			button.SendMessage("OnClick");
		}
		Assert.EndsWith(" Boots", equipment.GetItem(InvBaseItem.Slot.Boots).name);
		InvGameItem sword = equipment.GetItem(InvBaseItem.Slot.Weapon);

		GameObject bag = World.Object("Bag");
		UIItemStorage storage = World.Add<UIItemStorage>(bag);
		UIStorageSlot stored = World.Add<UIStorageSlot>(World.Object("Slot", bag.transform));
		stored.storage = storage;
		stored.slot = 2;
		UIEquipmentSlot weapon = World.Add<UIEquipmentSlot>(World.Object("Weapon", bag.transform));
		weapon.equipment = equipment;
		weapon.slot = InvBaseItem.Slot.Weapon;
		bag.SetActive(true);

		// Clicking the weapon slot and then storage slot 2 moves the sword out of the equipment
		// and into that slot.
		weapon.SendMessage("OnClick");
		stored.SendMessage("OnClick");
		Assert.Null(equipment.GetItem(InvBaseItem.Slot.Weapon));
		Assert.Same(sword, storage.GetItem(2));
	}

	[Fact]
	public void F5_AnUnknownItemIDEquipsNothing()
	{
		StringWriter log = new StringWriter();
		// Log output is captured only while the hero with unknown id 99 is built, then sent back
		// to TextWriter.Null.
		Host.Log = log;
		InvEquipment equipment = Hero(99);
		Host.Log = TextWriter.Null;

		Assert.Contains("Can't resolve the item ID of 99", log.ToString());
		Assert.All(new[] { InvBaseItem.Slot.Weapon, InvBaseItem.Slot.Boots }, s => Assert.Null(equipment.GetItem(s)));
	}

	[Fact]
	public void F6_ViewportFitsTheAreaBetweenItsCornersWhileTopLeftIsActive()
	{
		GameObject main = World.Object("Main Camera");
		main.tag = "MainCamera";
		Camera source = World.Add<Camera>(main);
		main.transform.position = new Vector3(0, 0, -10);
		main.SetActive(true);
		GameObject view = World.Object("Viewport");
		Camera camera = World.Add<Camera>(view);
		UIViewport viewport = World.Add<UIViewport>(view);
		// A null source camera is filled from the camera tagged MainCamera.
		viewport.sourceCamera = null;
		viewport.fullSize = 2;
		// The corners sit at screen points (128, 504) and (384, 144), 10 units in front of the
		// main camera.
		viewport.topLeft.position = source.ScreenToWorldPoint(new Vector3(128, 504, 10));
		viewport.bottomRight.position = source.ScreenToWorldPoint(new Vector3(384, 144, 10));
		view.SetActive(true);

		Host.Frame();
		Assert.Same(source, viewport.sourceCamera);
		// The rect is the corners' box as fractions of the screen: left 128 and bottom 144, 256
		// wide and 360 high. The orthographic size is fullSize 2 times the 0.5 height fraction,
		// giving 1.
		Assert.Equal(0.1f, camera.rect.x, 4);
		Assert.Equal(0.2f, camera.rect.y, 4);
		Assert.Equal(0.2f, camera.rect.width, 4);
		Assert.Equal(0.5f, camera.rect.height, 4);
		Assert.Equal(1f, camera.orthographicSize, 4);
		Assert.True(camera.enabled);

		// Deactivating the top-left corner disables the camera, while deactivating the
		// bottom-right corner does not.
		viewport.topLeft.gameObject.SetActive(false);
		Host.Frame();
		Assert.False(camera.enabled);
		viewport.topLeft.gameObject.SetActive(true);
		viewport.bottomRight.gameObject.SetActive(false);
		Host.Frame();
		Assert.True(camera.enabled);
	}
}
