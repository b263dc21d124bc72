/*
 * Runs a timed shooting round: InitialiseMode spawns the target set from a prefab, ModeReset
 * resets targets, respawns the vehicle and restarts the clock, and Update counts down until
 * ModeFinish saves and reports the score. Each TargetHit adds points and buys extra time, and the
 * reset box reads targetsHit to decide when all targets come back. _initialised gates the
 * countdown.
 */
using UnityEngine;

public class ShootingRangeMode : MonoBehaviour, ISinglePlayerGameMode 
{
	private const string LeaderboardId = "YOUR_SHOOTING_RANGE_LEADERBOARD_ID";

	[HideInInspector] public SinglePlayerManager		_spManager;
	
	private int											_score;
	
	[SerializeField] private float						_maxTimeInSeconds = 120;
	[SerializeField] private GameObject					_targetPrefab;
	private GameObject									_targetPrefabInstance;
	private ShootingTarget[]							_shootingTargets;
	
	private float								 		_timeRemaining;
	private float										_notifierTimer;
	private bool										_initialised;
	
	public int											targetsHit;
	
	[SerializeField][TextArea(3, 10)]private string Description = "This is a mode";
	[SerializeField] private string ModeName = "NameMOde";
	
	public bool IsActive()
	{
		return _initialised;
	}
	
	
	public void InitialiseMode()
	{
		_spManager = GetComponent<SinglePlayerManager>();
		// A new target set is instantiated each time InitialiseMode runs.
		_targetPrefabInstance = Instantiate(_targetPrefab) as GameObject;
		_shootingTargets 	= _targetPrefabInstance.GetComponentsInChildren<ShootingTarget>();
		// ModeReset needs _spManager and _shootingTargets, so it must come after the two lines
		// above.
		ModeReset();
		
		_initialised 		= true;
		_score				= 0;
		
		MainUIControler.Instance.SetUpSoloGameMode(SoloGameMode.ShootingRange, ModeName, _maxTimeInSeconds, SaveGameHandler.instance.GetScore(LeaderboardId));
	}
	
	private void Update()
	{
		if(_initialised)
		{
			_timeRemaining -= Time.deltaTime;
			_notifierTimer -= Time.deltaTime;
			if(_notifierTimer < 0) 
			{
				_notifierTimer = 0;
			}
			
			
			// Finishes once time reaches zero; the UI call below still runs that frame, showing 0.
			if(_timeRemaining <= 0)
			{
				_timeRemaining = 0;
				ModeFinish();
			
			}
			
			
			MainUIControler.Instance.UpdateSoloModeUI(SoloGameMode.ShootingRange, "Score: ", _timeRemaining, _score);
		}
		
		// The Z key fires on non-mobile platforms whether or not a round is running.
		if( !Application.isMobilePlatform && Input.GetKeyDown(KeyCode.Z) )
		{
			ControlScript.Instance.Fire();
		}
	}
	
	public void ModeReset()
	{
		ResetAllTargets();
		MainUIControler.Instance.SetUpSoloGameMode(SoloGameMode.ShootingRange, ModeName, _maxTimeInSeconds, SaveGameHandler.instance.GetScore(LeaderboardId));
		
		_spManager.mapController.SinglePlayerSetup(_spManager.vehicle);
		_timeRemaining 		= _maxTimeInSeconds;
		
		_score 				= 0;
		
		_initialised 		= true;
	}
	
	public void ModeFinish()
	{
		
		// Integer division pays half the score rounded down, so 45 points pay 22.
		SaveGameHandler.instance.IncrementMoney(_score / 2);
		SaveGameHandler.instance.SetScore(LeaderboardId, _score);
		SaveGameHandler.instance.SaveLocal();
		
		string finaltext = "YOU GOT " + _score.ToString() + " POINTS.\nWANT TO TRY AGAIN?";
		if (!ControlScript.Instance.amazonVersion)
		{
			finaltext += Social.Active.localUser.authenticated ? "\n\nUploading score..." : "\n\nSign into Google Play Games to submit your score!";
		}
		
		
		
		
		if (Social.Active.localUser.authenticated)
		{
			// Reports the saved score under the leaderboard id; the callback rebuilds the text and
			// adds the upload result before showing the finish screen.
			Social.ReportScore( SaveGameHandler.instance.GetScore (LeaderboardId) , LeaderboardId ,(bool data) =>
			                   {
				finaltext = "YOU GOT " + _score.ToString() + " POINTS.\nWANT TO TRY AGAIN?";
				finaltext += data ? "\n\nScore updated" : "\n\nScore upload failed";
				MainUIControler.Instance.FinishSoloMode(SoloGameMode.ShootingRange, ModeName, finaltext, data);
			});
			
		}
		else 
		{
			MainUIControler.Instance.FinishSoloMode(SoloGameMode.ShootingRange, ModeName, finaltext, false);
		}
		
		
		_initialised = false;
	}
	
	public void ShowScoreBoard()
	{
		GooglePlayManager.OpenLeaderBoard(LeaderboardId);
	}
	
	
	public void TargetHit (int targetValue, Transform textTarget, string message)
	{
		_score			+= targetValue;
		// Integer division gives a third of the value in whole seconds: 10 points add 3 seconds,
		// and 2 points add none.
		_timeRemaining 	+= targetValue / 3;
		Debug.Log(message);
		

		MainUIControler.Instance.playScorePopUp(textTarget, "+" + targetValue.ToString() + " pts\n+" + (targetValue / 3).ToString() + " secs");
		targetsHit++;
	}
	
	
	public void ResetAllTargets()
	{
	
		for (int i = 0; i < _shootingTargets.Length; ++i)
		{
			_shootingTargets[i].Reset();
		}
		// Zeroing the count here means the reset box needs eight new hits before it resets the
		// targets again.
		targetsHit = 0;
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
		_initialised = false;
	}
}
