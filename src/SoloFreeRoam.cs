/*
 * Provides an untimed, unscored free drive: InitialiseMode sets up the UI, and ModeReset only
 * respawns the vehicle. There is no leaderboard, so ShowScoreBoard does nothing and GetModeScore
 * returns an empty string.
 */
using UnityEngine;

public class SoloFreeRoam : MonoBehaviour, ISinglePlayerGameMode {
	private SinglePlayerManager		spManager;
	private bool					_initialised;
	
	[TextArea(3, 10), SerializeField]private string Description = "This is a mode";
	[SerializeField] private string ModeName = "NameMOde"; 
	
	public void InitialiseMode()
	{
		spManager = GetComponent<SinglePlayerManager>();
		Debug.Log("Solo Free Roam Mode Initialised");
		_initialised = true;
		MainUIControler.Instance.SetUpSoloGameMode(SoloGameMode.FreeRoam, ModeName, 60, -1);
	}
	
	public bool IsActive() {
		return _initialised;
	}
	
	
	public void ModeReset()
	{
		Debug.Log("Mode Reset");
		// Leaves _initialised as it is; only ModeFinish and ModeQuit clear it.
		spManager.mapController.SinglePlayerSetup(spManager.vehicle);
	}
	
	public void ModeFinish()
	{
		_initialised = false;
	}
	
	public void ShowScoreBoard()
	{
	}
	public string GetModeDescription()
	{
		return Description;
	}
	
	public string GetModeScore()
	{
		return string.Empty;
	}
	
	public string GetModeName()
	{
		return ModeName;
	}
	
	public void ModeQuit()
	{
		_initialised = false;
	}
}
