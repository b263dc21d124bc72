/*
 * Runs a timed flag hunt: one flag is spawned at a map-supplied position, each collection adds to
 * the count and 20 seconds, and the flag moves to the next position with the target arrow
 * following it. Update counts the time down, respawns a vehicle that falls below y = -45, and
 * calls ModeFinish at zero. InitialiseMode must run before ModeReset, since it caches the manager
 * and creates the flag both use. ModeQuit destroys that flag.
 */
using UnityEngine;

public class SoloFlagMode : MonoBehaviour, ISinglePlayerGameMode 
{
	private const string LeaderboardId = "YOUR_FLAG_LEADERBOARD_ID";

	[HideInInspector] public SinglePlayerManager		spManager;
	[SerializeField] private GameObject			 		_flagPrefab;
	private SoloFlag					 		 		_flagInstance;
	public float 										maxTimeInSeconds = 90f;
	private float								 		_timeRemaining;
	private int 								 		_flagsCollected;
	/// <summary>
	/// Passed by ref to GetFlagPos on each placement, so the map controller can update the position
	/// index between calls.
	/// </summary>
	[HideInInspector] public int						flagPositionIndex = 1;
	private bool										_initialised;
	private float										_notifierTimer;
	
	[TextArea(3, 10), SerializeField]private string Description = "This is a mode";
	[SerializeField] private string ModeName = "NameMOde"; 
	public bool IsActive()
	{
		return _initialised;
	}
	
	
	public void InitialiseMode()
	{
		spManager 					= GetComponent<SinglePlayerManager>();
		_timeRemaining 				= maxTimeInSeconds;
		Transform pos 				= spManager.mapController.GetFlagPos(ref flagPositionIndex);
		_flagInstance 				= ((GameObject)(Instantiate(_flagPrefab, pos.position, pos.rotation))).GetComponent<SoloFlag>();
		// Gives the flag a reference back to this mode.
		_flagInstance.flagMode 		= this;
		TargetArrow.Instance.ChangeTarget(_flagInstance.gameObject);
		_initialised 				= true;
		_flagsCollected 			= 0;
		TargetArrow.Instance.SetColors(Color.yellow, Color.red);
		MainUIControler.Instance.SetUpSoloGameMode(SoloGameMode.FlagMode, ModeName, maxTimeInSeconds, SaveGameHandler.instance.GetScore(LeaderboardId));
	}
	
	
	void Update()
	{
		if(_initialised)
		{
			_timeRemaining -= Time.deltaTime;
			_notifierTimer -= Time.deltaTime;
			if(_notifierTimer < 0) 
			{
				_notifierTimer = 0;
			}
			
			
			if(_timeRemaining <= 0)
			{
				_timeRemaining = 0;
				ModeFinish();
				
			}
			
			// A vehicle below y = -45 is put back at the start, and its velocity and spin are
			// cleared so it does not keep its fall speed.
			if(spManager.vehicle.transform.position.y < -45f)
			{
				spManager.mapController.SinglePlayerSetup(spManager.vehicle);
				spManager.vehicle.GetComponent<Rigidbody>().velocity = Vector3.zero;
				spManager.vehicle.GetComponent<Rigidbody>().angularVelocity = Vector3.zero;
			}
			MainUIControler.Instance.UpdateSoloModeUI(SoloGameMode.FlagMode, "Flags: ", _timeRemaining, _flagsCollected);
		}
	}
	
	
	
	/// <summary>
	/// With the default true the flag counts as collected: the count rises, 20 seconds are added,
	/// and the popup and time notice play before the flag moves. With false it only moves.
	/// </summary>
	public void RepositionFlag(bool colected = true)
	{
		if(colected)
		{
			_flagsCollected++;
			_timeRemaining += 20;
			_notifierTimer = 2f;
			MainUIControler.Instance.playScorePopUp(_flagInstance.transform, 1);
			MainUIControler.Instance.TimeAwarded(20);
		}
		
		
		Transform pos = spManager.mapController.GetFlagPos(ref flagPositionIndex);
		_flagInstance.transform.position = pos.position;
		_flagInstance.transform.rotation = pos.rotation;
		
		TargetArrow.Instance.ChangeTarget(_flagInstance.gameObject);
	}
	

	public void ModeReset()
	{
		
		_timeRemaining 				= maxTimeInSeconds;
		_flagsCollected 			= 0;
		_notifierTimer 				= 0;
		
		
		spManager.mapController.SinglePlayerSetup(spManager.vehicle);
		TargetArrow.Instance.ChangeTarget(_flagInstance.gameObject);
		MainUIControler.Instance.SetUpSoloGameMode(SoloGameMode.FlagMode, ModeName, maxTimeInSeconds, SaveGameHandler.instance.GetScore(LeaderboardId));
		
		// Moves the flag without scoring, since collected is false.
		RepositionFlag(false);
		
		_initialised = true;
	}
	
	public void ModeFinish()
	{
		// Money equals the number of flags collected.
		SaveGameHandler.instance.IncrementMoney(_flagsCollected);
		SaveGameHandler.instance.SetScore(LeaderboardId, _flagsCollected);
		SaveGameHandler.instance.SaveLocal();
		
		string finaltext = "YOU GOT " + _flagsCollected.ToString() + " FLAGS.\nWANT TO TRY AGAIN?";
		if (!ControlScript.Instance.amazonVersion)
		{
			finaltext += Social.Active.localUser.authenticated ? "\n\nUploading score..." : "\n\nSign into Google Play Games to submit your score!";
		}

		if (Social.Active.localUser.authenticated)
		{
			// The finish screen waits for the upload callback, which fires whatever the bool
			// result is and says it.
			Social.ReportScore( SaveGameHandler.instance.GetScore (LeaderboardId) , LeaderboardId ,(bool data) =>
			                   {
				// The result line is appended after whatever finaltext already holds, including
				// the uploading line when that was added.
				finaltext += data ? "\n\nScore updated" : "\n\nScore upload failed";
				MainUIControler.Instance.FinishSoloMode(SoloGameMode.FlagMode, ModeName, finaltext, data);
			});

		}
		else 
		{
			MainUIControler.Instance.FinishSoloMode(SoloGameMode.FlagMode, ModeName, finaltext, false);
		}
		
		// The arrow target is removed right after the report starts, without waiting for the
		// callback.
		TargetArrow.Instance.RemoveTarget();
		_initialised = false;
	}
	
	public void ShowScoreBoard()
	{
		GooglePlayManager.OpenLeaderBoard(LeaderboardId);
	}
	
	
	
	
	public string GetModeDescription()
	{
		return Description;
	}
	
	public string GetModeScore()
	{
		return "High Score: " + SaveGameHandler.instance.GetScore(LeaderboardId);
	}
	
	public string GetModeName()
	{
		return ModeName;
	}
	
	public void ModeQuit()
	{
		TargetArrow.Instance.RemoveTarget();
		Destroy(_flagInstance.gameObject);
		_initialised = false;
	}
}
