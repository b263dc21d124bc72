/*
 * Runs pinball as a turn-limited round: NewTurn spends turns, TriggerBumperScore adds bumper hits
 * to bumperScore, and ModeFinish saves the score, pays money and shows the finish screen.
 * InitialiseMode must run first, since it caches the manager and bumper list the other methods
 * use. _initialised gates scoring, so hits after the finish are ignored.
 */
using UnityEngine;

public class PinballMode : MonoBehaviour, ISinglePlayerGameMode 
{
	private const string LeaderboardId = "YOUR_PINBALL_LEADERBOARD_ID";

	[HideInInspector] public SinglePlayerManager		spManager;
	public int											maxTurns = 3;
	public int											turnsLeft;
	public int											bumperScore;
	public PinballColliders[]							bumpers;
	
	[TextArea(3, 10), SerializeField]private string Description = "This is a mode";
	[SerializeField] private string ModeName = "NameMOde"; 

	private bool										_initialised;
	
	public bool IsActive()
	{
		return _initialised;
	}
	
	
	public void InitialiseMode()
	{
		spManager = GetComponent<SinglePlayerManager>();
		// Boost is set to 1 with a fill rate of zero for the whole mode.
		spManager.vehicle.GetComponent<VehicleParent>().boost 	= 1f;
		spManager.vehicle.GetComponent<VehicleParent>().boostFillRate 	= 0f;
		// With maxTurns 3, NewTurn calls take turnsLeft to 2, 1 and 0, and the fourth call
		// finishes the mode.
		turnsLeft 						= maxTurns;
		bumpers 						= GameObject.Find("Bumpers").GetComponentsInChildren<PinballColliders>();
		_initialised 					= true;
		MainUIControler.Instance.SetUpSoloGameMode(SoloGameMode.PinballMode, ModeName, maxTurns , SaveGameHandler.instance.GetScore(LeaderboardId));
		bumperScore = 0;
	}
	
	public void NewTurn()
	{
		// The vehicle is stopped on every call, whether a turn remains or the mode finishes.
		UnityEngine.Physics.solverIterationCount = 1;
		spManager.vehicle.GetComponent<Rigidbody>().velocity = Vector3.zero;
		spManager.vehicle.GetComponent<VehicleParent>().boost = 1f;
		spManager.vehicle.GetComponent<Rigidbody>().angularVelocity = Vector3.zero;
		if(turnsLeft > 0)
		{
			turnsLeft--;
			ResetAllBumpers();
			
			spManager.mapController.SinglePlayerSetup(spManager.vehicle);
			MainUIControler.Instance.UpdateSoloModeUI(SoloGameMode.PinballMode, "Score: ", turnsLeft, bumperScore);
		}
		else
		{
			ModeFinish();
		}
				
	}
	
	public void ModeReset()
	{
		_initialised = true;
		bumperScore = 0;
		spManager.mapController.SinglePlayerSetup(spManager.vehicle);
		// Starts one turn lower than InitialiseMode, so with maxTurns 3 the third NewTurn call
		// finishes the mode.
		turnsLeft = (maxTurns - 1);
		ResetAllBumpers();
		MainUIControler.Instance.SetUpSoloGameMode(SoloGameMode.PinballMode, ModeName, maxTurns , SaveGameHandler.instance.GetScore(LeaderboardId));
		MainUIControler.Instance.UpdateSoloModeUI(SoloGameMode.PinballMode, "Score: ", turnsLeft, bumperScore);
		
		
	}
	
	
	public void ResetAllBumpers()
	{
		for (int i = 0; i < bumpers.Length; ++i)
		{
			bumpers[i].ResetBumper();
		}
	}
	
	
	public void TriggerBumperScore(Transform pos, int value)
	{
		if(_initialised)
		{
			bumperScore += value;
			MainUIControler.Instance.UpdateSoloModeUI(SoloGameMode.PinballMode, "Score: ", turnsLeft, bumperScore);
			MainUIControler.Instance.playScorePopUp(pos, value);
		}
	}
	
	public void ModeFinish()
	{
		_initialised = false;
		// Money is one hundredth of the score, truncated: 1250 points pay 12.
		SaveGameHandler.instance.IncrementMoney((int)(bumperScore * 0.01f));
		SaveGameHandler.instance.SetScore(LeaderboardId, bumperScore);
		SaveGameHandler.instance.SaveLocal();
		
		string finaltext = "YOU GOT " + bumperScore.ToString() + " POINTS.\nWANT TO TRY AGAIN?";
		if (!ControlScript.Instance.amazonVersion)
		{
			finaltext += Social.Active.localUser.authenticated ? "\n\nUploading score..." : "\n\nSign into Google Play Games to submit your score!";
		}
		
		if (Social.Active.localUser.authenticated)
		{
			
			// Reports the value GetScore returns after SetScore above; the callback rebuilds the
			// text without the sign-in or uploading line and adds the upload result.
			Social.ReportScore( SaveGameHandler.instance.GetScore (LeaderboardId) , LeaderboardId ,(bool data) =>
			                   {
				finaltext = "YOU GOT " + bumperScore.ToString() + " POINTS.\nWANT TO TRY AGAIN?";
				finaltext += data ? "\n\nScore updated" : "\n\nScore upload failed";
				MainUIControler.Instance.FinishSoloMode(SoloGameMode.PinballMode, ModeName, finaltext, data);
			});
			
		}
		else 
		{
			// Signed-out players get the finish screen at once, with false as the result.
			MainUIControler.Instance.FinishSoloMode(SoloGameMode.PinballMode, ModeName, finaltext, false);
		}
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
		_initialised = false;
	}
}
