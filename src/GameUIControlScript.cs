using UnityEngine;

/// <summary>
/// The on-screen controls over the in-game UI: horn, fire and quit buttons, and each frame the
/// vehicle's speed and boost and the frame rate for the HUD.
/// </summary>
public class GameUIControlScript : MonoBehaviour
{
	public InGameUI gameUI;

	[SerializeField]
	private GameObject FireButton;

	/// <summary>
	/// Solo modes show the fire button; a multiplayer mode shows it through ShowFireButton.
	/// </summary>
	public void Activate(bool singlePlayer = true)
	{
		gameObject.SetActive(true);
		FireButton.SetActive(singlePlayer);
	}

	public void ShowFireButton(bool show, bool deathmatch)
	{
		FireButton.SetActive(show);
	}

	public void Close()
	{
		gameObject.SetActive(false);
	}

	public void ClickedQuit()
	{
		gameUI.Close();
		if (ControlScript.Instance.multiPlayer)
		{
			PhotonNetwork.LeaveRoom();
		}
		else
		{
			SinglePlayerManager.Instance.QuitGame();
		}
	}

	void Update()
	{
		// Nothing to show before the HUD first opens or while there is no vehicle.
		if (gameUI == null || ControlScript.Instance.newVehicle == null)
		{
			return;
		}
		VehicleParent vp = ControlScript.Instance.newVehicle.GetComponent<VehicleParent>();
		// velMag is in metres a second; the HUD shows miles an hour.
		gameUI.setSpeed(Mathf.RoundToInt(vp.velMag * 2.237f) + " mph", vp.boost);
		gameUI.UpdateFps(Mathf.RoundToInt(1f / Time.deltaTime));
	}

	public void HornDown()
	{
		ControlScript.Instance.newVehicle.GetComponent<HornScript>().HornOn();
	}

	public void HornUp()
	{
		ControlScript.Instance.newVehicle.GetComponent<HornScript>().HornOff();
	}

	public void ClickedFire()
	{
		ControlScript.Instance.Fire();
	}
}
