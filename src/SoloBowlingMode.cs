/*
 * Runs a timed solo bowling round. InitialiseMode or ModeReset starts the clock at
 * maxTimeInSeconds. Update counts the clock down, refreshes the UI, and ends the round when time
 * runs out or the car falls off. Knocked pins arrive through the static IncrementScore, which adds
 * to both the score and the remaining time, so score, time and the cached vehicle are shared
 * statics. ModeFinish turns the score into coins, saves it and shows the finish screen; when the
 * player is signed in, that screen appears only after the leaderboard upload.
 */
using UnityEngine;

public class SoloBowlingMode : MonoBehaviour, ISinglePlayerGameMode {

	[SerializeField]
	private float maxTimeInSeconds = 90;

	[SerializeField]
	[TextArea(3,10)]
	private string Description = "This is a mode";

	[SerializeField]
	private string ModeName = "NameMOde";

	private SinglePlayerManager spManager;
	private bool _initialised;
	private static float _timeRemaining = 0;
	private static float _notifierTimer;

	private BowlingController bc;
	private static int _score;

	public static VehicleParent vp;

	public static int GetScore {get{return _score;}}

	public bool IsActive() {return _initialised;}

	const string LeaderboardId = "BOWLING_LEADERBOARD_ID";

	/// <summary>
	/// Each pin scores one point and buys one extra second. For example, 4 pins add 4 to both score
	/// and time and show "4 PINS", while all 10 show "STRIKE!".
	/// </summary>
	public static void IncrementScore(int score)
	{
		_notifierTimer += 2;



	
		_timeRemaining += score;
		_score += score;

		MainUIControler.Instance.TimeAwarded(score);

		// The vehicle is looked up once and cached in the static vp; InitialiseMode clears it so
		// that a new round looks it up again.
		if(!vp)
			vp = FindObjectOfType<SinglePlayerManager>().vehicle.GetComponent<VehicleParent>();


			// Because score / 10 is integer division, only a 10-pin strike adds 1, which fills
			// boost after the clamp to 0..1; fewer pins add nothing.
			vp.boost = Mathf.Clamp(vp.boost + score / 10, 0, 1);

		if(score == 10)
		{
			MainUIControler.Instance.SendUIMessage("STRIKE!", 4);
		}
		else
		{
			MainUIControler.Instance.SendUIMessage(score + " PINS", 4);
		}

	}

	public static void ResetScore()
	{
		_score = 0;
	}
	
	// Use this for initialization
	public void InitialiseMode () {
		vp = null;
		bc = FindObjectOfType<BowlingController>();
		spManager = GetComponent<SinglePlayerManager>();
		_notifierTimer = 0;
		_score = 0;
		MainUIControler.Instance.SetUpSoloGameMode(
			SoloGameMode.Bowling, 
			ModeName, 
			maxTimeInSeconds, 
			SaveGameHandler.instance.GetScore(LeaderboardId)
			);
		_timeRemaining = maxTimeInSeconds;
		_initialised = true;
	}

	// Update is called once per frame
	void Update () {
		if(_initialised)
		{
			_timeRemaining -= Time.deltaTime;
			_notifierTimer -= Time.deltaTime;
			if(_notifierTimer < 0)
				_notifierTimer = 0;

			// The finish fires once the clock reaches or passes zero, and ModeFinish clears
			// _initialised so later frames skip this block.
			if(! (_timeRemaining > 0))
			{
				_timeRemaining = 0;
				ModeFinish();
			}

			MainUIControler.Instance.UpdateSoloModeUI(
				SoloGameMode.Bowling,
				"Score: ",
				_timeRemaining,
				_score
				);



			// The round also ends when the car falls 100 units below the lowest track piece, unless
			// the clock has just ended it.
			if(_initialised && spManager.vehicle.transform.position.y < bc.lowestPiece - 100)
			{
				ModeFinish();
			}
		}
	}

	public void ModeReset()
	{
		_timeRemaining = maxTimeInSeconds;
		_notifierTimer = 0; 
		_score = 0;
		spManager.mapController.SinglePlayerSetup(spManager.vehicle);
		MainUIControler.Instance.SetUpSoloGameMode(SoloGameMode.Bowling, ModeName, maxTimeInSeconds, SaveGameHandler.instance.GetScore(LeaderboardId));
		_initialised = true;
		_score = 0;
		bc.ResetMode();
	}

	public void ModeFinish()
	{
		// Coins are the score divided by ten, rounded down, so 57 points earn 5.
		SaveGameHandler.instance.IncrementMoney(_score / 10);
		SaveGameHandler.instance.SetScore(LeaderboardId, _score, true, false);
		SaveGameHandler.instance.SaveLocal(true);


		string finaltext = "YOU SCORED " + _score.ToString() + "\n COINS EARNED: " + _score / 10 + ".\nWANT TO TRY AGAIN?";


		if(!ControlScript.Instance.amazonVersion)
		{
			finaltext += Social.Active.localUser.authenticated
				?
				"\n\nUploading score..."
				:
				"\n\nSign into Google Play Games to submit your score!";
		}



		if(Social.Active.localUser.authenticated)
		{
			// The uploaded value is the score held by SaveGameHandler after SetScore, and the
			// finish screen waits for the upload result.
			Social.ReportScore(SaveGameHandler.instance.GetScore(LeaderboardId), LeaderboardId,
			                              delegate(bool data) {
				MainUIControler.Instance.FinishSoloMode(
					SoloGameMode.Bowling, 
					ModeName,
					finaltext,
					data
					);
			});
		}
		else
		{
			MainUIControler.Instance.FinishSoloMode(
				SoloGameMode.Bowling, 
				ModeName,
				finaltext,
				false
				);
		}
		_initialised = false;
	}

	public void ShowScoreBoard()
	{
		GooglePlayManager.OpenLeaderBoard(LeaderboardId);
	}

	public string GetModeDescription() {return Description;}
	public string GetModeScore(){ return "High Score: " + SaveGameHandler.instance.GetScore(LeaderboardId); }
	public string GetModeName() {return ModeName;}

	public void ModeQuit()
	{
		_initialised = false;
	}
}
