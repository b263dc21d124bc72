/*
 * Runs a timed stunt round scored by the player's vehicle: InitialiseMode switches the vehicle
 * into stunt mode, spawns coins and starts the clock. Update reads the vehicle's score, eases the
 * displayed value toward it and ends the round at zero time. ControlScript.Instance.isStunt is set
 * true while the round runs and is cleared by ModeFinish and ModeQuit.
 */
using UnityEngine;

public class SoloStuntMode : MonoBehaviour, ISinglePlayerGameMode {
	private const string LeaderboardId = "YOUR_STUNT_LEADERBOARD_ID";

	[HideInInspector] public SinglePlayerManager		spManager;
	public float 										maxTimeInSeconds = 90f;
	public VehicleParent 								targetScript;
	
	[TextArea(3, 10), SerializeField]private string Description = "This is a mode";
	[SerializeField] private string ModeName = "NameMOde"; 
	
	private float 										_timeRemaining;
	private bool										_initialised;
	
	private float score;
	
	
	void Update()
	{
		if(_initialised)
		{
			// While no vehicle script is set, the timer does not run: the script is looked up from
			// ControlScript's new vehicle, and counting starts on a later frame.
			if(targetScript == null){
				if(ControlScript.Instance.newVehicle != null){
					targetScript = ControlScript.Instance.newVehicle.GetComponent<VehicleParent>();
				}
				return;
			}
			
			
			_timeRemaining -= Time.deltaTime;
			
			if(_timeRemaining <= 0)
			{
				_timeRemaining = 0;
				ModeFinish();
			}
			
			
			
			// A gap under 1, or any drop, snaps the shown score. A gap under 100 closes at 100
			// points per second, so 50 takes half a second. Larger gaps close at the gap's own
			// size per second, so a gap of 500 with 0.02 s frames moves 10 on the first frame.
			if(targetScript.score != score){
				float diff = targetScript.score - score;
				if(diff < 1){
					score = targetScript.score;
				}
				else if(diff < 100){
					diff = 100f;
					score = Mathf.MoveTowards(score, targetScript.score ,diff * Time.deltaTime);
				}
				else{
					score = Mathf.MoveTowards(score, targetScript.score ,diff * Time.deltaTime);
				}
				
			}
			
			
			// The third argument is true when the vehicle's in-air score is zero.
			MainUIControler.Instance.UpdateInAirScore(targetScript.tempScore, targetScript.tempScoreMultiplier, targetScript.tempScore == 0);
			MainUIControler.Instance.UpdateSoloModeUI(SoloGameMode.StuntMode, "Score:\n", _timeRemaining, (int)score);
		}
	}
	
	public void InitialiseMode()
	{
		_timeRemaining 				= maxTimeInSeconds;
		_initialised 				= true;
		// Takes the vehicle from ControlScript when none is assigned in the inspector.
		if(targetScript == null && ControlScript.Instance.newVehicle != null){
			targetScript = ControlScript.Instance.newVehicle.GetComponent<VehicleParent>();
		}
		
		ControlScript.Instance.isStunt = true;
		
		targetScript.setStuntMode(true);
		SinglePlayerManager.Instance.mapController.SinglePlayerSetup(targetScript.gameObject);
		SinglePlayerManager.Instance.mapController.SpawnStuntCoins();
		MainUIControler.Instance.SetUpSoloGameMode(SoloGameMode.StuntMode, ModeName, maxTimeInSeconds, SaveGameHandler.instance.GetScore(LeaderboardId));
	}
	
	
	public void ModeReset()
	{
		_timeRemaining 				= maxTimeInSeconds;
		score 						= 0;
		targetScript.score 			= 0;
		// Both the shown score and the vehicle's score are zeroed, so the easing restarts from
		// zero.
		targetScript.startDrop 		= true;
		_initialised 				= true;
		
		SinglePlayerManager.Instance.mapController.SpawnStuntCoins();
		
		if(targetScript == null && ControlScript.Instance.newVehicle != null){
			targetScript = ControlScript.Instance.newVehicle.GetComponent<VehicleParent>();
		}
		
		ControlScript.Instance.isStunt = true;
		
		MainUIControler.Instance.SetUpSoloGameMode(SoloGameMode.StuntMode, ModeName, maxTimeInSeconds, SaveGameHandler.instance.GetScore(LeaderboardId));
		SinglePlayerManager.Instance.mapController.SinglePlayerSetup(targetScript.gameObject);
		
	}
	
	public void ModeFinish()
	{
		
		string finaltext = "YOU GOT " + ((int)score).ToString() + " Points.\nWANT TO TRY AGAIN?";
		// Stores the truncated displayed score; unlike the other modes, no money is paid here.
		SaveGameHandler.instance.SetScore(LeaderboardId, ((int)score));
		SaveGameHandler.instance.SaveLocal();
		
		if (!ControlScript.Instance.amazonVersion)
		{
			finaltext += Social.Active.localUser.authenticated ? "\n\nUploading score..." : "\n\nSign into Google Play Games to submit your score!";
		}
		
		if (Social.Active.localUser.authenticated)
		{
			Social.ReportScore( SaveGameHandler.instance.GetScore (LeaderboardId) , LeaderboardId ,(bool data) =>
			                   {
				finaltext += data ? "\n\nScore updated" : "\n\nScore upload failed";
				MainUIControler.Instance.FinishSoloMode(SoloGameMode.StuntMode, ModeName, finaltext, data);
			});
			
		}
		else 
		{
			MainUIControler.Instance.FinishSoloMode(SoloGameMode.StuntMode, ModeName, finaltext, false);
		}
		
		// The arrow target, running state and stunt flag are cleared as the report starts, without
		// waiting for the callback.
		TargetArrow.Instance.RemoveTarget();
		_initialised = false;
		ControlScript.Instance.isStunt = false;
		
		
	}
	
	
	public void ModeQuit()
	{
		ControlScript.Instance.isStunt = false;
		_initialised = false;
	}
	
	public void ShowScoreBoard()
	{
		GooglePlayManager.OpenLeaderBoard(LeaderboardId);
	}
	
	
	public bool IsActive()
	{
		return _initialised;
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
}
