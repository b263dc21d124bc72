using ExitGames.Client.Photon;
using UnityEngine;

/// <summary>
/// The local player in a room: spawns the equipped vehicle over the network, warns of and kicks
/// an idle player, and goes back to the menu on leaving.
/// </summary>
public class PhotonController : MonoBehaviour
{
	public static PhotonController Instance;

	void Awake()
	{
		Instance = this;
		DontDestroyOnLoad(gameObject);
	}

	// Set when a reconnect is asked: PhotonConnection drops the connection under way and connects again.
	public bool shutdown;
	public bool ShowingAdvert;

	// Seconds in a room without a key press before IdleWarning counts down to the kick.
	[SerializeField]
	private float IdleTime = 60f;

	private float idleSeconds;

	/// <summary>
	/// The other clients build this vehicle from the prefab "Photon" + its name and paint it from
	/// the owner's "pattern", "colour" and "paintType".
	/// </summary>
	public void SpawnCar(Transform spawn)
	{
		CarInfo car = SaveGameHandler.instance.GetCar();
		Color custom = car.GetColour();
		PhotonNetwork.player.SetCustomProperties(new Hashtable { { "pattern", car.currentColour }, { "colour", new Vector3(custom.r, custom.g, custom.b) }, { "paintType", (int)car.paintType } });

		GameObject vehicle = PhotonNetwork.Instantiate("Photon" + car.name, spawn.position, spawn.rotation, 0);
		// The local car is the PlayerCar, and its body the LocalPlayer the modes look for.
		vehicle.tag = "PlayerCar";
		vehicle.transform.GetChild(0).tag = "LocalPlayer";
		ControlScript.Instance.newVehicle = vehicle;
		car.timesUsed++;
		AchievementTriggerManager.Instance.CurrentVehicle = ControlScript.Instance.carData.GetCarFromName(car.name).GetVehicleType;
		AchievementTriggerManager.Instance.CurrentColour = car.currentColour;
	}

	public void KickPlayer()
	{
		PhotonNetwork.LeaveRoom();
	}

	void Update()
	{
		if (!PhotonNetwork.inRoom || ShowingAdvert || Input.anyKeyDown)
		{
			idleSeconds = 0f;
			return;
		}
		idleSeconds += Time.deltaTime;
		if (idleSeconds >= IdleTime)
		{
			idleSeconds = 0f;
			FindObjectOfType<IdleWarning>().StartCoundown();
		}
	}

	void OnLeftRoom()
	{
		ControlScript.Instance.multiPlayer = false;
		InGameUI hud = FindObjectOfType<InGameUI>();
		if (hud)
		{
			hud.Close();
		}
		Application.LoadLevel(1);
	}
}
