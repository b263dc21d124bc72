using UnityEngine;

/// <summary>
/// The game's central state on a persistent object: the car data, the local player's vehicle, the
/// edition flags, the camera input names and the frame steps that other scripts scale by.
/// </summary>
public class ControlScript : MonoBehaviour
{
	public static ControlScript Instance;
	public static CameraScript camScript;

	// Frame steps scaled so that 1 is a 60th (delta) and a 50th (fixedDelta) of a second.
	public static float delta = 1f;
	public static float fixedDelta = 1f;

	public static string camAxisXStatic = "Camera X";
	public static string camAxisYStatic = "Camera Y";
	public static string lookBackButtonStatic = "Look Back";
	public static string changeCamModeButtonStatic = "Camera Mode";
	public static string changeCamPosButtonStatic = "Camera Position";

	// How long, in delta units, a finished tire mark stays before it fades.
	public static float tireMarkTime = 600f;
	public static Color vehicleColour = Color.white;

	public CarData carData;
	public GameObject newVehicle;
	public GameObject bullet;
	public bool multiPlayer;
	public bool isStunt;
	public bool premiumVersion;
	public bool amazonVersion;

	/// <summary>
	/// The premium unlock as the store has it bought.
	/// </summary>
	public bool unlockedPremiumVersion
	{
		get { return Unibiller.GetPurchaseCount(Unibiller.GetPurchasableItemById("com.fog.unlockpremiumfree")) > 0; }
	}

	public bool IsPremium
	{
		get { return premiumVersion || unlockedPremiumVersion; }
	}

	void Awake()
	{
		if (Instance)
		{
			DestroyImmediate(gameObject);
			return;
		}
		Instance = this;
		DontDestroyOnLoad(gameObject);
	}

	void Update()
	{
		delta = Time.deltaTime * 60f;
	}

	void FixedUpdate()
	{
		fixedDelta = Time.fixedDeltaTime * 50f;
	}

	public void startMultiPlayer()
	{
		multiPlayer = true;
	}

	/// <summary>
	/// Fires the vehicle's shot. The bullet flies along its own -Z, so it is turned to face back. In
	/// a multiplayer game the shot is a network object of the shooter, spawned by the prefab's name.
	/// </summary>
	public void Fire()
	{
		if (newVehicle == null)
		{
			return;
		}
		Transform from = newVehicle.transform;
		Quaternion back = from.rotation * Quaternion.Euler(0, 180, 0);
		if (multiPlayer)
		{
			PhotonNetwork.Instantiate(bullet.name, from.position, back, 0);
		}
		else
		{
			Instantiate(bullet, from.position, back);
		}
	}
}
