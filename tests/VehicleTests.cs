/*
 * Tests that drive the vehicle game through a simulated host, stepping frames with Host and then
 * asserting on vehicle, camera and network state. Each test calls World.Game() first, then builds
 * what it needs from the helpers: a ground box, a game mode, a car and a car controller. Spawn
 * records the new car as ControlScript.Instance.newVehicle, which the camera and the multiplayer
 * code read. Most tests end by checking that no frame threw, through Host.Exceptions.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class VehicleTests : GameTest
{
	// A floor under the origin, where a vehicle spawned there stands on its wheels.
	static BoxCollider Ground()
	{
		GameObject ground = World.Object("Ground");
		BoxCollider box = World.Add<BoxCollider>(ground);
		box.size = new Vector3(200, 1, 200);
		// The box is 1 tall and centred at -1.2, so its top face lies at -0.7; the spark test
		// below expects exactly that height under a wheel.
		ground.transform.position = new Vector3(0, -1.2f, 0);
		ground.SetActive(true);
		return box;
	}

	static VehicleParent Spawn(GameObject prefab = null)
	{
		// The car always spawns at the origin with no rotation, above the ground box. With no
		// prefab given, the default World.Vehicle() is used.
		GameObject car = (GameObject)UnityEngine.Object.Instantiate(prefab ?? World.Vehicle(), Vector3.zero, Quaternion.identity);
		// The camera test that needs the camera to search for a car clears this field again after
		// spawning.
		ControlScript.Instance.newVehicle = car;
		return car.GetComponent<VehicleParent>();
	}

	static void Near(Vector3 expected, Vector3 actual)
	{
		// Passes when the two points are less than 0.001 apart; the message shows both vectors.
		Assert.True(Vector3.Distance(expected, actual) < 1e-3f, "expected " + expected + ", got " + actual);
	}

	static ModeType3 Mode()
	{
		GameObject mode = World.Object("Mode");
		// The PhotonView is added before ModeType3, and the controller reuses it as both its
		// game-mode view and its boost view.
		World.Add<PhotonView>(mode);
		ModeType3 type = World.Add<ModeType3>(mode);
		mode.SetActive(true);
		return type;
	}

	static CarController Controller(VehicleParent vehicle, ModeType3 mode)
	{
		CarController controller = vehicle.gameObject.AddComponent<CarController>();
		controller.WheelColliders = vehicle.wheels;
		controller.carRigidBody = vehicle.rigidbody;
		// Top speed 50 is the limit the torque test reaches with a wheel rpm of 200.
		controller.maxspeed = 50;
		controller.gameModeView = controller.boostView = mode.photonView;
		// Boost data comes from the car entry named "Car", the same rocket data the jump pad and
		// rocket tests use.
		controller.boostData = ControlScript.Instance.carData.GetCarFromName("Car").GetRocketData;
		return controller;
	}

	[Fact]
	public void C1_LocalCarDrivesOnceTheRoundStartsAndItsWheelsAndSparksFollowTheGround()
	{
		World.Game();
		// The ground is built before the car, so the car lands on it and its wheels report
		// contact.
		Ground();
		ModeType3 mode = Mode();
		VehicleParent vehicle = Spawn();
		CarController controller = Controller(vehicle, mode);
		GameObject spark = World.Object("Spark");
		spark.AddComponent<SparkScript>().target = vehicle.wheels[0].GetComponent<CarWheelColScript>().visualWheel;
		spark.SetActive(true);

		// At 0.02 s a frame, the round starts somewhere between 2 s (100 frames) and 3.2 s (160
		// frames); until then every wheel has zero torque.
		Host.Frames(100);
		Assert.False(mode.gameHasStarted);
		Assert.All(vehicle.wheels, w => Assert.Equal(0, w.motorTorque));
		Host.Frames(60);
		Assert.True(mode.gameHasStarted);
		Assert.All(vehicle.wheels, w => Assert.Equal(90, w.motorTorque));

		// The press is caught in Update and spent by the next physics step, which the vehicle's
		// state shows a step later.
		Host.Press(KeyCode.JoystickButton2);
		Host.Frame();
		Host.Release(KeyCode.JoystickButton2);
		Host.Frames(2);
		// 0.6 is 30 times one 0.02 s step. forwardSpeed and velMag equal the z speed because the
		// car moves straight ahead on flat ground.
		Assert.Equal(30 * 0.02f, vehicle.rigidbody.velocity.z, 4);
		Assert.Equal(30 * 0.02f, vehicle.forwardSpeed, 4);
		Assert.Equal(30 * 0.02f, vehicle.velMag, 4);
		Assert.True(vehicle.oneGrounded);
		Near(Vector3.up, vehicle.normalAverage);
		Near(Vector3.forward, vehicle.norm.forward);

		Transform visual = vehicle.wheels[0].GetComponent<CarWheelColScript>().visualWheel;
		// The front-left visual wheel sits at x -1, z 1.5. The spark below it rests on the
		// ground's top face at -0.7 and faces backwards.
		Near(new Vector3(-1, -0.3f, 1.5f), visual.position);
		Near(new Vector3(-1, -0.7f, 1.5f), spark.transform.position);
		Near(Vector3.back, spark.transform.forward);

		// Upgrades add to the velocity's x and z, the front wheels' steering and all the brakes.
		controller.Upgrade(UpgradeType.Acceleration, 2);
		controller.Upgrade(UpgradeType.Handeling, 5);
		controller.Upgrade(UpgradeType.Breakes, 7);
		// Velocity goes from (0, 0, 0.6) to (2, 0, 2.6), because the acceleration upgrade of 2 is
		// added to x and z.
		Near(new Vector3(2, 0, 2.6f), vehicle.rigidbody.velocity);
		// Only the first two wheels steer, so the handling value of 5 reaches those two and leaves
		// the others at 0.
		Assert.Equal(new[] { 5f, 5f, 0f, 0f }, vehicle.wheels.Select(w => w.steerAngle));
		Assert.All(vehicle.wheels, w => Assert.Equal(7, w.brakeTorque));
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void C1_NoTorqueBeforeTheStartOrAtTopSpeed()
	{
		World.Game();
		VehicleParent vehicle = Spawn();
		ModeType3 mode = Mode();
		// A start delay of 100 keeps the round from starting during the ten frames that follow;
		// the test then sets gameHasStarted by hand.
		mode.startDelay = 100;
		Controller(vehicle, mode);
		Host.Frames(10);
		Assert.All(vehicle.wheels, w => Assert.Equal(0, w.motorTorque));

		mode.gameHasStarted = true;
		Host.Frame();
		Assert.All(vehicle.wheels, w => Assert.Equal(90, w.motorTorque));
		// 200 rpm on a 0.4 radius wheel gives a wheel speed of 50.3, at the top speed of 50.
		vehicle.wheels[0].rpm = 200;
		Host.Frame();
		// Torque is cut on every wheel once one wheel's speed passes maxspeed.
		Assert.All(vehicle.wheels, w => Assert.Equal(0, w.motorTorque));
		Assert.Empty(Host.Exceptions);
	}

	/// <summary>
	/// Boost refills 0.002 a frame (0.5 to 0.52 over ten frames) and is capped at 1 (0.995 stops
	/// there). While boosting, it falls 0.01 a frame overall, from 0.5 to 0.4.
	/// </summary>
	[Theory]
	[InlineData(0.5f, false, 0.52f)]
	[InlineData(0.995f, false, 1f)]
	[InlineData(0.5f, true, 0.4f)]
	public void C1_BoostRefillsAtBoostFillRateStopsAtOneAndIsSpentWhileBoosting(float start, bool boosting, float after)
	{
		World.Game();
		VehicleParent vehicle = Spawn();
		vehicle.boost = start;
		if (boosting)
		{
			Host.Press("Boost");
		}
		Host.Frames(10);
		Assert.Equal(boosting, vehicle.boosting);
		Assert.Equal(after, vehicle.boost, 4);
	}

	[Theory]
	[InlineData(false, 100)]
	[InlineData(true, 0)]
	public void C1_LandingBanksTheStuntScoreAndACrashLosesIt(bool crash, float score)
	{
		World.Game();
		BoxCollider ground = Ground();
		// With the ground off, the car falls freely; twenty frames of falling without spin score
		// nothing.
		ground.enabled = false;
		VehicleParent vehicle = Spawn();
		vehicle.setStuntMode(true);
		Host.Frames(20);
		Assert.Equal(0, vehicle.tempScore);

		// One frame on the enabled ground counts as a landing and clears startDrop, so the next
		// time in the air is scored as a stunt.
		ground.enabled = true;
		Host.Frame();
		Assert.False(vehicle.startDrop);
		ground.enabled = false;
		// A second in the air at 7 rad/s is one full turn: 50 points, twice.
		vehicle.rigidbody.angularVelocity = new Vector3(7, 0, 0);
		Host.Frames(50);
		Assert.Equal(50, vehicle.tempScore, 3);
		Assert.Equal(2, vehicle.tempScoreMultiplier);
		if (crash)
		{
			// A downward impact of 20 counts as a crash and plays the hit sound.
			vehicle.gameObject.SendMessage("OnCollisionEnter", new Collision(ground, new Vector3(0, -20, 0)));
			Assert.True(vehicle.hitSource.isPlaying);
		}
		ground.enabled = true;
		Host.Frame();
		Assert.Equal(0, vehicle.tempScore);
		// On landing, the pending 50 points times the multiplier of 2 are banked as 100, unless
		// the car crashed, in which case they are lost. In both cases tempScore resets.
		Assert.Equal(score, vehicle.score, 3);
		Assert.Equal(crash, vehicle.crashing);
		Host.Frames(60);
		// The crash state clears by itself within 60 frames, 1.2 s.
		Assert.False(vehicle.crashing);
	}

	[Theory]
	[InlineData(1, false, false, 0f)]
	[InlineData(2, false, true, 0f)]
	[InlineData(2, true, true, 5f)]
	public void C1_OneWheelVehicleKeepsNoSteeringOrCamber(int wheels, bool singleAxle, bool steered, float camber)
	{
		World.Game();
		GameObject prefab = World.Vehicle();
		VehicleParent parent = prefab.GetComponent<VehicleParent>();
		// The wheels are trimmed on the prefab before spawning, so the car starts with only these
		// wheels.
		parent.wheels = parent.wheels.Take(wheels).ToArray();
		parent.singleAxle = singleAxle;
		parent.wheels[0].GetComponent<CarWheelColScript>().camber = 5;
		if (wheels == 2 && !singleAxle)
		{
			// A wheel may have no capsule colliders.
			parent.wheels[0].GetComponent<CarWheelColScript>().wideCol = null;
		}
		CarWheelColScript wheel = Spawn(prefab).wheels[0].GetComponent<CarWheelColScript>();
		Host.Frame();
		// One wheel: not steered, camber reset to 0. Two wheels on separate axles: steered, camber
		// reset. Two wheels on a single axle: steered, camber 5 kept.
		Assert.Equal(steered, wheel.steered);
		Assert.Equal(camber, wheel.camber);
		if (wheels == 1)
		{
			// The capsules take the wheel's size: 0.25 wide, as tall as the 0.4 radius wheel.
			Assert.Equal(0.25f, wheel.wideCol.radius);
			Assert.Equal(0.8f, wheel.wideCol.height, 4);
			Assert.Equal(0.4f, wheel.vertCol.height, 4);
			Assert.Equal(0.6f, wheel.wideCol.GetComponent<WheelEnhance>().poppedHeight, 4);
		}
	}

	[Fact]
	public void C1_FinishedTireMarkFadesAfterTireMarkTimeAndIsRemoved()
	{
		World.Game();
		GameObject mark = World.Object("TireMark");
		// Two opaque white vertex colours give the fade an alpha that starts at 1.
		mark.AddComponent<MeshFilter>().mesh.colors = new[] { Color.white, Color.white };
		TireMarkScript script = mark.AddComponent<TireMarkScript>();
		mark.SetActive(true);
		// Setting done starts the countdown to the fade.
		script.done = true;
		// 600 delta units are 10 s, 500 frames; then alpha falls 0.002 a frame.
		Host.Frames(490);
		Assert.Equal(1f, mark.GetComponent<MeshFilter>().mesh.colors[0].a);
		// After 890 frames the fade has run 390 frames, leaving alpha at about 0.22, so the mark
		// still exists.
		Host.Frames(400);
		Assert.True(mark);
		Host.Frames(120);
		// After 1010 frames the fade has run 510 frames, past the 500 needed to reach zero, and
		// the object has been destroyed; Unity's bool conversion is false for a destroyed object.
		Assert.False(mark);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void C2_CameraRigsFromTheVehicleFollowsLooksBackAndReactsToBoostAndCrash()
	{
		World.Game();
		Ground();
		GameObject prefab = World.Vehicle();
		prefab.GetComponent<VehicleParent>().camZoom = 2;
		prefab.GetComponent<VehicleParent>().camAngleChange = 5;
		prefab.GetComponent<VehicleParent>().camForward = new Vector3(0, 1, 0.5f);
		VehicleParent vehicle = Spawn(prefab);
		Camera camera = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Camera>();
		CameraScript cam = camera.gameObject.AddComponent<CameraScript>();
		Host.Frame();
		// Distance 11 is the default of 9, seen in the next test, plus camZoom 2.
		Assert.Equal(11, cam.distance);
		Assert.Equal(30, cam.angle);
		Assert.Equal(-20, cam.angle2);

		Host.Frames(300);
		// The camera trails behind and above at distance 11 and 30 degrees: z about -9.53 and y
		// 5.5.
		Assert.Equal(-11 * Mathf.Cos(30 * Mathf.Deg2Rad), camera.transform.position.z, 1);
		Assert.Equal(11 * Mathf.Sin(30 * Mathf.Deg2Rad), camera.transform.position.y, 1);
		Host.Press(ControlScript.lookBackButtonStatic);
		Host.Frames(300);
		Host.Release(ControlScript.lookBackButtonStatic);
		// Holding look-back moves the camera to the front of the car, so z turns positive.
		Assert.Equal(11 * Mathf.Cos(30 * Mathf.Deg2Rad), camera.transform.position.z, 1);

		Host.Press(ControlScript.changeCamModeButtonStatic);
		Host.Frame();
		Assert.True(cam.mode);
		Host.SetAxis(ControlScript.camAxisXStatic, 1);
		Host.Frames(150);
		Vector3 side = vehicle.transform.InverseTransformPoint(camera.transform.position);
		// In the free camera mode, the x axis swings the camera round to the car's left side and
		// ahead of its middle.
		Assert.True(side.x < -4 && side.z > 0);
		Host.SetAxis(ControlScript.camAxisXStatic, 0);
		Host.Frames(150);
		Host.Press(ControlScript.changeCamPosButtonStatic);
		Host.Frames(2);
		Assert.Equal(1, cam.pos);
		// Position mode 1 parents the camera to the car and places it at camForward.
		Assert.Same(vehicle.transform, camera.transform.parent);
		Near(vehicle.camForward, camera.transform.localPosition);
		// The button is released before the second press so that it counts as a new press; that
		// press returns the camera to position 0.
		Host.Release(ControlScript.changeCamPosButtonStatic);
		Host.Press(ControlScript.changeCamPosButtonStatic);
		Host.Frame();
		Assert.Equal(0, cam.pos);

		float fov = camera.fieldOfView;
		Host.Press("Boost");
		Host.Frames(20);
		// Boosting widens the field of view.
		Assert.True(camera.fieldOfView > fov);
		vehicle.gameObject.SendMessage("OnCollisionEnter", new Collision(vehicle.GetComponent<BoxCollider>(), new Vector3(0, 0, 20)));
		Host.Frames(2);
		// A frontal impact of 20 pulls the distance in from 11 to 10.
		Assert.Equal(10, cam.distance, 2);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void C2_CameraFindsAVehicleWhenItHasNone()
	{
		World.Game();
		// newVehicle is cleared both before the camera is added and after the spawn, so the camera
		// has no car handed to it and must find one itself.
		ControlScript.Instance.newVehicle = null;
		CameraScript cam = GameObject.FindGameObjectWithTag("MainCamera").AddComponent<CameraScript>();
		Host.Frames(5);
		Assert.Null(cam.target);
		VehicleParent vehicle = Spawn();
		ControlScript.Instance.newVehicle = null;
		Host.Frames(30);
		Assert.Same(vehicle.transform, cam.target);
		// The default prefab has no zoom, so the distance is 9.
		Assert.Equal(9, cam.distance);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void C3_JumpPadLiftsTheVehicleWithItsRocketDataThenMarksItCrashingOnce()
	{
		World.Game();
		VehicleParent vehicle = Spawn();
		GameObject pad = World.Object("JumpPad");
		RocketJump jump = World.Add<RocketJump>(pad);
		jump.multiplier = 2;
		pad.SetActive(true);
		Collider front = vehicle.transform.Find("Body/frontcol").GetComponent<Collider>();

		pad.SendMessage("OnTriggerEnter", front);
		Host.Frames(11);
		// The car's rocket (force 30, radius 5, upwards 2) doubled, from the nose 2 ahead: the push
		// points up and back, (0, 4, -2) normalised, times 60 and a falloff of 0.6.
		Vector3 push = new Vector3(0, 4, -2).normalized * 60 * 0.6f;
		Near(push, vehicle.rigidbody.velocity);
		Assert.False(vehicle.crashing);
		// A second entry with no exit in between pushes no further, so the velocity is unchanged,
		// but it marks the car as crashing.
		pad.SendMessage("OnTriggerEnter", front);
		Host.Frames(11);
		Assert.True(vehicle.crashing);
		Near(push, vehicle.rigidbody.velocity);

		// After an exit, a new entry pushes again and the velocity doubles.
		pad.SendMessage("OnTriggerExit");
		pad.SendMessage("OnTriggerEnter", front);
		Host.Frames(11);
		Near(push * 2, vehicle.rigidbody.velocity);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void C4_HornTellsTheOthersAndTurnsSoundAndLightsOnUntilOffOrTwoSeconds()
	{
		World.Game();
		VehicleParent vehicle = Spawn();
		HornScript horn = vehicle.GetComponent<HornScript>();
		Host.Frame();
		Assert.False(horn.HornSound.enabled);

		horn.HornOn();
		Assert.True(horn.HornSound.enabled);
		Assert.True(horn.Headlights.activeSelf);
		Assert.Contains(PhotonHost.SentRpcs, r => r.method == "ToggleSound" && r.target == PhotonTargets.Others && (bool)r.args[0]);
		// 101 frames is just over 2 s at 0.02 s a frame, and the horn has switched itself off.
		Host.Frames(101);
		Assert.False(horn.HornSound.enabled);
		Assert.False(horn.Headlights.activeSelf);

		horn.HornOn();
		horn.HornOff();
		Assert.False(horn.HornSound.enabled);
		// Four ToggleSound calls: the first on, its timed-out off, the second on, and the manual
		// off.
		Assert.Equal(4, PhotonHost.SentRpcs.Count(r => r.method == "ToggleSound"));
		Assert.Empty(Host.Exceptions);
	}

	[Theory]
	[InlineData(typeof(Projectile))]
	[InlineData(typeof(ProjectileScript))]
	public void C5_ARocketFiredInARoomIsTheShootersHitsAnotherClientsCarOnceAndIsGoneEverywhere(Type type)
	{
		World.Game();
		ControlScript.Instance.startMultiPlayer();
		PhotonNetwork.ConnectUsingSettings("1");
		Host.Frames(5);
		// The room has room for 4 players and already holds 1, so joining gives this client a
		// rival who stays the master client.
		PhotonHost.AddRoom("Match", 4, 1, new ExitGames.Client.Photon.Hashtable());
		PhotonNetwork.JoinRoom("Match");
		Host.Frames(5);
		PhotonPlayer rival = PhotonNetwork.otherPlayers[0];
		// The rival's pattern and paint properties are set before their car is spawned and handed
		// to them.
		rival.SetCustomProperties(new ExitGames.Client.Photon.Hashtable { { "pattern", "Red" }, { "paintType", 0 } });
		VehicleParent other = Spawn();
		PhotonHost.SetOwner(other.GetComponent<PhotonView>(), rival);
		PhotonHost.AddPrefab(World.Vehicle("PhotonCar"));
		// The local car is spawned over the network from the PhotonCar prefab and becomes
		// newVehicle.
		PhotonController.Instance.SpawnCar(World.Object("Spawn").transform);
		GameObject own = ControlScript.Instance.newVehicle;

		GameObject prefab = World.Object("Rocket");
		World.Add<PhotonView>(prefab);
		Component script = prefab.AddComponent(type);
		RocketData data = ControlScript.Instance.carData.GetCarFromName("Car").GetRocketData;
		AudioClip boom = AudioClip.Create("Boom", 100, 1, 100, false);
		// Fields are set by name, so "ExlposionEffect" must match the script's field spelling
		// exactly.
		World.Set(script, "rocketData", data);
		World.Set(script, "ExplosionSound", boom);
		GameObject explosion = Host.Prefab(World.Object("Explosion"));
		explosion.SetActive(true);
		World.Set(script, "ExlposionEffect", explosion.transform);
		prefab.SetActive(true);
		PhotonHost.AddPrefab(prefab);
		ControlScript.Instance.bullet = prefab;
		// Firing creates the rocket over the network; the local client owns it even though it is
		// not the master client.
		UnityEngine.Object.FindObjectOfType<GameUIControlScript>().ClickedFire();
		GameObject rocket = GameObject.Find("Rocket(Clone)");
		Assert.False(PhotonNetwork.isMasterClient);
		Assert.Same(PhotonNetwork.player, rocket.GetPhotonView().owner);
		if (type == typeof(Projectile))
		{
			// A Projectile gains its trigger SphereCollider only between frames 120 and 130, that
			// is between 2.4 s and 2.6 s.
			Host.Frames(120);
			Assert.Null(rocket.GetComponent<SphereCollider>());
			Host.Frames(10);
			Assert.True(rocket.GetComponent<SphereCollider>().isTrigger);
		}

		// Hitting the shooter's own car does nothing: the rocket survives and health stays 100.
		rocket.SendMessage("OnTriggerEnter", own.transform.Find("Shooters").GetComponent<Collider>());
		Host.Frame();
		Assert.True(rocket);
		Assert.Equal(100, own.GetComponentInChildren<Health>().health);

		rocket.SendMessage("OnTriggerEnter", other.transform.Find("Shooters").GetComponent<Collider>());
		Assert.Contains(boom, Host.Played);
		Assert.NotNull(GameObject.Find("Explosion(Clone)"));
		// The rival's car loses 30 health and is thrown straight up at 30.
		Assert.Equal(70, other.GetComponentInChildren<Health>().health);
		Near(new Vector3(0, 30, 0), other.rigidbody.velocity);
		// Both destroy calls go to all clients, buffered, in this order: the projectile first,
		// then the object.
		Assert.Equal(new[] { "DestroyProjectile", "DestroyObject" }, PhotonHost.SentRpcs.Where(r => r.target == PhotonTargets.AllBuffered).Select(r => r.method));
		Host.Frame();
		Assert.False(rocket);
		// Once the rocket is gone, health stays at 70, so the hit counted once.
		Assert.Equal(70, other.GetComponentInChildren<Health>().health);
		Assert.Empty(Host.Exceptions);
	}
}
