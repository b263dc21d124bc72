/*
 * Runs a timed coin-collecting round. InitialiseMode and ModeReset start the clock. Update counts
 * it down, shows the time left and the star total, and every quarter second spawns at most one
 * more bronze, silver and gold coin until each type reaches its set count. Each coin adds to
 * coinScore itself when picked up. ModeFinish pays out, saves and reports the score, and parks
 * every coin far above the map. ModeReset drops those coins back onto the track, and ModeQuit
 * destroys them so the next round spawns a new set.
 */
using UnityEngine;
using System.Collections.Generic;

public class SoloCoinMode : MonoBehaviour, ISinglePlayerGameMode {

	[SerializeField]
	private SoloCoin bronzeCoin;
	[SerializeField]
	private SoloCoin silverCoin;
	[SerializeField]
	private SoloCoin goldCoin;

	[HideInInspector]
	public SinglePlayerManager spManager;
	private float _randomValue;
	private float _currentRoundTime;
	private bool _intialised;
	private int _coinScore;
	/// <summary>
	/// These count the coins of each type spawned so far; InitialiseMode and ModeQuit set them to
	/// zero, while ModeReset keeps them and reuses the existing coins.
	/// </summary>
	private int _currentBronzeCoins;
	private int _currentSilverCoins;
	private int _currentGoldCoins;

	[SerializeField]
	private float roundTimeInSeconds = 60;
	[SerializeField]
	[TextArea(3,10)]
	private string Description = "This is a mode";
	[SerializeField]
	private string ModeName = "NameMOde";
	private float _coinTimer;
	public int numOfBronzeCoins = 5;
	public int numOfSilverCoins = 5;
	public int numOfGoldCoins = 5;
	private List<SoloCoin> _coins = new List<SoloCoin>();
	public bool IsActive(){return _intialised;}
	private System.TimeSpan timeSpan = new System.TimeSpan();


	/// <summary>
	/// Setting coinScore also writes the new total to the Unity log.
	/// </summary>
	public int coinScore{get{ return _coinScore;}set{_coinScore = value; Debug.Log(_coinScore + " coins"); }}

	// Use this for initialization
	public void InitialiseMode () {
		spManager = GetComponent<SinglePlayerManager>();

		coinScore = 0;
		_currentBronzeCoins = 0;
		_currentSilverCoins = 0;
		_currentGoldCoins = 0;
		_intialised = true;
		_currentRoundTime = roundTimeInSeconds;
		_coins = new List<SoloCoin>();


		MainUIControler.Instance.SetUpSoloGameMode(
			SoloGameMode.CoinMode, 
			ModeName, 
			roundTimeInSeconds,
			SaveGameHandler.instance.GetScore(LeaderboardId)
		);
	}

	const string LeaderboardId = "COIN_MODE_LEADERBOARD_ID";

	
	// Update is called once per frame
	void Update () {
		if(_intialised)
		{
			_currentRoundTime -= Time.deltaTime;
			_coinTimer += Time.deltaTime;

			// Clamping to exactly zero lets the equality test below end the round.
			if(_currentRoundTime <= 0)
				_currentRoundTime =0;


			MainUIControler.Instance.UpdateSoloModeUI(
				SoloGameMode.CoinMode,
				"Stars: ",
				_currentRoundTime,
				coinScore
				);

			

			// ModeFinish clears _intialised, so the round ends only once even though the clock
			// stays at zero.
			if(_currentRoundTime == 0)
				ModeFinish();


			// With the default of 5 per type, one coin per type per tick fills all 15 after five
			// ticks, about 1.25 seconds.
			if(_coinTimer > 0.25f)
			{
				if(_currentBronzeCoins < numOfBronzeCoins)
				{
					_coins.Add(Instantiate(bronzeCoin, spManager.mapController.RandomCoinPos(), Quaternion.Euler(90, 0, 0)) as SoloCoin);
					// Each new coin gets this mode as its parent before Reset, because Reset
					// reaches spManager through it.
					_coins[_coins.Count-1].GetComponent<SoloCoin>().SetParentMode(this);
					_coins[_coins.Count-1].GetComponent<SoloCoin>().Reset();
					_currentBronzeCoins ++;
				}
				if(_currentSilverCoins < numOfSilverCoins)
				{
					_coins.Add(Instantiate(silverCoin, spManager.mapController.RandomCoinPos(), Quaternion.Euler(90, 0, 0)) as SoloCoin);
					_coins[_coins.Count-1].GetComponent<SoloCoin>().SetParentMode(this);
					_coins[_coins.Count-1].GetComponent<SoloCoin>().Reset();
					_currentSilverCoins ++;
				}
				if(_currentGoldCoins < numOfGoldCoins)
				{
					_coins.Add(Instantiate(goldCoin, spManager.mapController.RandomCoinPos(), Quaternion.Euler(90, 0, 0)) as SoloCoin);
					_coins[_coins.Count-1].GetComponent<SoloCoin>().SetParentMode(this);
					_coins[_coins.Count-1].GetComponent<SoloCoin>().Reset();
					_currentGoldCoins ++;
				}

				_coinTimer = 0;
			}
		}
	}

	public void ModeFinish()
	{


		_intialised = false;

		// Stars turn into coins at half rate, rounded down, so 7 stars pay 3.
		SaveGameHandler.instance.IncrementMoney((int)(coinScore *0.5f));
		SaveGameHandler.instance.SetScore(LeaderboardId, coinScore, true, false);

		SaveGameHandler.instance.SaveLocal(true);


		foreach(SoloCoin sc in _coins)
		{
			// The coins are moved far out of reach rather than destroyed, so that ModeReset can
			// place the same objects again.
			sc.transform.position = new Vector3(0, 99999, 0);
		}

		string finaltext = "YOU GOT " + coinScore.ToString() + " STARS.\nWANT TO TRY AGAIN?";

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
			// The finish screen waits for this callback when signed in, and says whether the upload
			// worked.
			Social.ReportScore(SaveGameHandler.instance.GetScore(LeaderboardId), LeaderboardId,
			                              delegate(bool data) {
				finaltext += data ? "\n\nScore updated" : "\n\nScore upload failed";
				MainUIControler.Instance.FinishSoloMode(
					SoloGameMode.CoinMode, 
					ModeName,
					finaltext,
					data
					);
			});
		}
		else
		{
			MainUIControler.Instance.FinishSoloMode(
				SoloGameMode.CoinMode, 
				ModeName,
				finaltext,
				false
				);
		}
	}
	
	public void ModeExit()
	{
		
	}
	
	public void ModeReset()
	{

		MainUIControler.Instance.SetUpSoloGameMode(
			SoloGameMode.CoinMode, 
			ModeName, 
			roundTimeInSeconds,
			SaveGameHandler.instance.GetScore(LeaderboardId)
		);

		// Unlike the first start, a reset also switches the UI back to the in-game view.
		MainUIControler.Instance.GoToIngame(false, SoloGameMode.CoinMode);
		_intialised = true;

		_coinTimer = 0;
		coinScore = 0;
		_currentRoundTime = roundTimeInSeconds;


		// The map controller sets the vehicle up again before the coins are scattered.
		spManager.mapController.SinglePlayerSetup(spManager.vehicle);

		foreach(SoloCoin sc in _coins)
		{

			sc.Reset();
		}
	}
	
	public void UpdateMode(){}

	public void ShowScoreBoard()
	{
		GooglePlayManager.OpenLeaderBoard(LeaderboardId);
	}
	
	public string GetModeDescription() {return Description;}
	public string GetModeScore(){ return "High Score: " + SaveGameHandler.instance.GetScore(LeaderboardId); }
	public string GetModeName() {return ModeName;}
	
	public void ModeQuit()
	{

		_intialised = false;
		foreach(SoloCoin sc in _coins)
		{
			// Destroying the coins and zeroing the counts makes the next active Update spawn a
			// full new set.
			Destroy(sc.gameObject);
		}
		_coins = new List<SoloCoin>();
		_currentGoldCoins = 0;
		_currentSilverCoins = 0;
		_currentBronzeCoins = 0;
	}
}
