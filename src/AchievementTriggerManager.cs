/*
 * Holds per-match achievement state and turns it into unlock checks for AchievementManager. Other
 * scripts set the public flags, timers and counters during play, and FixedUpdate advances the bus
 * and tyre timers. At match end, GameModeEnded runs CheckAllProgress and a fixed list of
 * CheckTrigger calls, each testing one named achievement against that state. HitTrigger forwards a
 * name with no conditions, DodgemHitPlayerID counts distinct players hit, and ResetTrackers clears
 * timers and counters. Instance is overwritten by whichever component wakes last.
 */
using UnityEngine;

public class AchievementTriggerManager : MonoBehaviour
{
	public static AchievementTriggerManager Instance;
	
	/// <summary>
	/// Read by AchievementPopupManager, which holds back popups while this is true unless the
	/// premium version is unlocked.
	/// </summary>
	public bool ResultsScreen;
	public bool GameWon;
	public bool PodiumFinish;
	
	public Vehicles CurrentVehicle;
	public string CurrentColour = "Not Set";
	
	public MapSelection CurrentMap;
	public ModeType CurrentMode;
	
	/// <summary>
	/// These are per-tier coin counts for the match. The StarMode achievements test combinations of
	/// them, and ResetTrackers zeroes all three.
	/// </summary>
	public int goldCoinsCollected = 0;
	public int silverCoinsCollected = 0;
	public int bronzeCoinsCollected = 0;
	
	public bool SurvivorWin;
	
	/// <summary>
	/// Seconds of bus time, counted while BusTimerActive is set. It stops growing once
	/// BusTimerFailed is set.
	/// </summary>
	public float BusTimer;
	public bool BusTimerActive = false;
	public bool BusTimerFailed;
	
	public bool BoostChain;
	
	public float TyreTimer;
	public bool TyreTimerActive;
	
	/// <summary>
	/// Distinct player IDs hit, filled from index 0 up to UniquePlayersHit. Only indices 0 to 5 are
	/// ever written.
	/// </summary>
	public int[] UniquePlayersHitID = new int[7];
	public int UniquePlayersHit;
	
	public int ZombieTags;
	
	public int PlayerCount;
	
	public bool TookLastFlag;
	public bool ClutchFlagFinish = false;
	
	public bool MidPointLiteBikeTunnel;
	public bool HitObjectLiteBikeTunnel;
	
	public bool GoLaps;
	
	/// <summary>
	/// Gives CheckTrigger a defined vehicle, map and mode before anything else sets them.
	/// </summary>
	void Awake ()
	{
		Instance = this;
		
		CurrentVehicle = Vehicles.RWDCar;
		CurrentMap = MapSelection.ClassicMap;
		CurrentMode = ModeType.FreeRoam;
	}
	
	/// <summary>
	/// In FixedUpdate, Time.deltaTime returns the fixed step, so each timer grows by the physics
	/// interval per call.
	/// </summary>
	void FixedUpdate ()
	{
		if(BusTimerActive && !BusTimerFailed)
		{
			BusTimer += Time.deltaTime;
		}
		
		if(TyreTimerActive)
		{
			TyreTimer += Time.deltaTime;
		}
	}
	
	/// <summary>
	/// Calls CheckAchievement only when every condition for the named achievement holds. Each block
	/// is an independent exact string comparison, so an unknown name does nothing. Typographic
	/// apostrophes, as in Where’s My Rider?, must match callers character for character. Most
	/// blocks need GameWon plus a map, mode, vehicle or colour. On Home Turf, This One Is Mine! and
	/// Clarkson Style need no win.
	/// </summary>
	public void CheckTrigger (string achievementName)
	{
		if(achievementName == "Welcome To Stunt Car Arena")
		{
			if(CurrentMap == MapSelection.ClassicMap)
			{
				if(GameWon)
				{
					AchievementManager.Instance.CheckAchievement(achievementName);
				}
			}
		}
		
		if(achievementName == "The Power Of 64-bit")
		{
			if(CurrentMap == MapSelection.BlockFort)
			{
				if(GameWon)
				{
					if(CurrentMode == ModeType.StarMode)
					{
						AchievementManager.Instance.CheckAchievement(achievementName);
					}
				}
			}
		}
		
		if(achievementName == "Getting A Bit Cliché Now")
		{
			if(CurrentMap == MapSelection.ShoppingMall)
			{
				if(GameWon)
				{
					if(CurrentMode == ModeType.InfectionMode)
					{
						AchievementManager.Instance.CheckAchievement(achievementName);
					}
				}
			}
		}
		
		if(achievementName == "On My Second Whistle")
		{
			if(CurrentMap == MapSelection.Coliseum)
			{
				if(GameWon)
				{
					// Depends on the saved unlock of On My First Whistle. GameModeEnded runs this
					// block before On My First Whistle, so it sees the unlock state from before
					// that check.
					if(SaveGameHandler.instance.GetAchievement("On My First Whistle").unlocked == true)
					{
						AchievementManager.Instance.CheckAchievement(achievementName);
					}
				}
			}
		}
		
		if(achievementName == "On My First Whistle")
		{
			if(CurrentMap == MapSelection.Coliseum)
			{
				if(GameWon)
				{
					AchievementManager.Instance.CheckAchievement(achievementName);
				}
			}
		}
		
		if(achievementName == "Ground Control")
		{
			if(CurrentMap == MapSelection.Airport)
			{
				if(GameWon)
				{
					AchievementManager.Instance.CheckAchievement(achievementName);
				}
			}
		}
		
		if(achievementName == "On Home Turf")
		{
			// CollectedBonusCrate calls this as soon as a crate is taken, so any crate on Airport
			// qualifies.
			if(CurrentMap == MapSelection.Airport)
			{
					AchievementManager.Instance.CheckAchievement(achievementName);
			}
		}
		
		if(achievementName == "Top of the Podium")
		{
			if(CurrentMap == MapSelection.RaceTrack)
			{
				if(GameWon)
				{
					AchievementManager.Instance.CheckAchievement(achievementName);
				}
			}
		}
		
		if(achievementName == "A Drive in the park")
		{
			if(CurrentMap == MapSelection.GreenHillPark)
			{
				if(GameWon)
				{
					AchievementManager.Instance.CheckAchievement(achievementName);
				}
			}
		}
		
		if(achievementName == "Port Pilot")
		{
			if(CurrentMap == MapSelection.Port)
			{
				if(GameWon)
				{
					AchievementManager.Instance.CheckAchievement(achievementName);
				}
			}
		}
		
		if(achievementName == "In the Navy")
		{
			if(CurrentMap == MapSelection.AircraftCarrier)
			{
				if(GameWon)
				{
					AchievementManager.Instance.CheckAchievement(achievementName);
				}
			}
		}
		
		if(achievementName == "This One Is Mine!")
		{
			if(CurrentVehicle != Vehicles.RWDCar)
			{
				AchievementManager.Instance.CheckAchievement(achievementName);
			}
		}
		
		if(achievementName == "Groovy Baby")
		{
			if(CurrentColour != "White")
			{
				if(GameWon)
				{
					AchievementManager.Instance.CheckAchievement(achievementName);
				}
			}
		}
		
		if(achievementName == "Where’s My Rider?")
		{
			if(CurrentVehicle == Vehicles.Bike)
			{
				if(GameWon)
				{
					AchievementManager.Instance.CheckAchievement(achievementName);
				}
			}
		}
		
		if(achievementName == "Do A Barrel Roll")
		{
			if(CurrentVehicle == Vehicles.MonoBike)
			{
				if(GameWon)
				{
					AchievementManager.Instance.CheckAchievement(achievementName);
				}
			}
		}
		
		if(achievementName == "Winning In Luxury")
		{
			if(CurrentVehicle == Vehicles.Limo)
			{
				if(GameWon)
				{
					AchievementManager.Instance.CheckAchievement(achievementName);
				}
			}
		}
		
		if(achievementName == "It's Not The Size That Counts")
		{
			if(CurrentVehicle == Vehicles.Mini)
			{
				if(GameWon)
				{
					AchievementManager.Instance.CheckAchievement(achievementName);
				}
			}
		}
		
		// Only gold coins may be collected. For example, gold 2, silver 0 and bronze 0 passes,
		// while gold 2 and silver 1 fails.
		if(achievementName == "A Job In Italy")
		{
			if(CurrentMode == ModeType.StarMode)
			{
				if(CurrentVehicle == Vehicles.Mini)
				{
					if(PodiumFinish)
					{
						if(bronzeCoinsCollected == 0)
						{
							if(silverCoinsCollected == 0)
							{
								if(goldCoinsCollected >= 1)
								{
									AchievementManager.Instance.CheckAchievement(achievementName);
								}
							}
						}
					}
				}
			}
		}
		
		
		if(achievementName == "Aww He Wants To Go Off-Road")
		{
			if(CurrentVehicle == Vehicles.MonsterTruck)
			{
				if(GameWon)
				{
					AchievementManager.Instance.CheckAchievement(achievementName);
				}
			}
		}
		
		if(achievementName == "Panzer Vor!")
		{
			if(CurrentVehicle == Vehicles.Tank)
			{
				if(GameWon)
				{
					AchievementManager.Instance.CheckAchievement(achievementName);
				}
			}
		}
		
		if(achievementName == "Keep It Steady")
		{
			if(CurrentVehicle == Vehicles.ThreeWheeler)
			{
				if(GameWon)
				{
					AchievementManager.Instance.CheckAchievement(achievementName);
				}
			}
		}
		
		if(achievementName == "Clarkson Style")
		{
			if(CurrentVehicle == Vehicles.ThreeWheeler)
			{
					AchievementManager.Instance.CheckAchievement(achievementName);
			}
		}
		
		if(achievementName == "Check Out The Rich Kid")
		{
			if(CurrentVehicle == Vehicles.Racer)
			{
				if(GameWon)
				{
					AchievementManager.Instance.CheckAchievement(achievementName);
				}
			}
		}
		
		if(achievementName == "All-American Muscle")
		{
			if(CurrentVehicle == Vehicles.MuscleCar)
			{
				if(GameWon)
				{
					AchievementManager.Instance.CheckAchievement(achievementName);
				}
			}
		}
		
		if(achievementName == "On Her Majesty's Secret Service")
		{
			if(CurrentVehicle == Vehicles.SportsCar)
			{
				if(GameWon)
				{
					AchievementManager.Instance.CheckAchievement(achievementName);
				}
			}
		}
		
		if(achievementName == "Copy Blue Leader")
		{
			if(CurrentVehicle == Vehicles.LiteBike)
			{
				if(GameWon)
				{
					AchievementManager.Instance.CheckAchievement(achievementName);
				}
			}
		}
		
		if(achievementName == "Needs More Flames")
		{
			if(CurrentVehicle == Vehicles.Hotrod)
			{
				if(GameWon)
				{
					AchievementManager.Instance.CheckAchievement(achievementName);
				}
			}
		}
		
		if(achievementName == "I like this")
		{
			if(CurrentVehicle == Vehicles.FaceBookThumb)
			{
				if(GameWon)
				{
					AchievementManager.Instance.CheckAchievement(achievementName);
				}
			}
		}
		
		if(achievementName == "I'm just a teanage dirtbike, baby")
		{
			if(CurrentVehicle == Vehicles.Dirtbike)
			{
				if(GameWon)
				{
					AchievementManager.Instance.CheckAchievement(achievementName);
				}
			}
		}
		
		if(achievementName == "Is it a Bird...")
		{
			if(CurrentVehicle == Vehicles.Superbike)
			{
				if(GameWon)
				{
					AchievementManager.Instance.CheckAchievement(achievementName);
				}
			}
		}
		
		if(achievementName == "Taking out the trash")
		{
			if(CurrentVehicle == Vehicles.DumpTruck)
			{
				if(GameWon)
				{
					AchievementManager.Instance.CheckAchievement(achievementName);
				}
			}
		}
		
		if(achievementName == "Which Way Is London?")
		{
			if(CurrentVehicle == Vehicles.Bus)
			{
				if(GameWon)
				{
					if(CurrentColour == "Red")
					{
						AchievementManager.Instance.CheckAchievement(achievementName);
					}
				}
			}
		}
		
		if(achievementName == "How Did They Miss This?")
		{
			if(CurrentVehicle == Vehicles.Bus)
			{
				if(GameWon)
				{
					if(SurvivorWin)
					{
						AchievementManager.Instance.CheckAchievement(achievementName);
					}
				}
			}
		}
		
		// Does not look at GameWon. About 60 seconds of active bus time with BusTimerFailed never
		// set passes. Once the bus timer fails, it stops and only ResetTrackers clears it.
		if(achievementName == "Bomb On The Bus!")
		{
			if(CurrentVehicle == Vehicles.Bus)
			{
				if(BusTimerFailed == false)
				{
					if(BusTimer >= 60.0f)
					{
						AchievementManager.Instance.CheckAchievement(achievementName);
					}
				}
			}
		}
		
		if(achievementName == "Pretty Fly For A Stunt Guy")
		{
			if(CurrentColour == "Gold" || CurrentColour == "Silver")
			{
				AchievementManager.Instance.CheckAchievement(achievementName);
			}
		}
		
		if(achievementName == "Didn’t Need Them Anyway")
		{
			if(GameWon)
			{
				if(TyreTimer >= 30.0f)
				{
					AchievementManager.Instance.CheckAchievement(achievementName);
				}
			}
		}
		
		if(achievementName == "Are You Guys Even Trying?")
		{
			// Exact equality, so a count above 7 fails.
			if(ZombieTags == 7)
			{
				AchievementManager.Instance.CheckAchievement(achievementName);
			}
		}
		
		// Mirrors A Job In Italy for bronze: at least 5 players, and at least one bronze with no
		// silver or gold.
		if(achievementName == "Penny Pincher")
		{
			if(CurrentMode == ModeType.StarMode)
			{
				if(PodiumFinish)
				{
					if(PlayerCount >= 5)
					{
						if(bronzeCoinsCollected >= 1)
						{
							if(silverCoinsCollected == 0)
							{
								if(goldCoinsCollected == 0)
								{
									AchievementManager.Instance.CheckAchievement(achievementName);
								}
							}
						}
					}
				}
			}
		}
		
		if(achievementName == "Clutch Finish")
		{
			if(CurrentMode == ModeType.FlagMode)
			{
				if(ClutchFlagFinish)
				{
					if(TookLastFlag)
					{
						AchievementManager.Instance.CheckAchievement(achievementName);
					}
				}
			}
		}
		
		if(achievementName == "I Could Race All day")
		{
			if(CurrentMode == ModeType.EnduranceRaceMode)
			{
				if(GameWon)
				{
					AchievementManager.Instance.CheckAchievement(achievementName);
				}
			}
		}
		
		if(achievementName == "I Can Race All Night")
		{
			if(CurrentMode == ModeType.EnduranceRaceMode)
			{
				if(GoLaps)
				{
					AchievementManager.Instance.CheckAchievement(achievementName);
				}
			}
		}
		
		// Passes when the tunnel midpoint was reached without a hit. ResetTrackers clears neither
		// flag.
		if(achievementName == "Two Games In One")
		{
			if(HitObjectLiteBikeTunnel == false)
			{
				if(MidPointLiteBikeTunnel == true)
				{
					AchievementManager.Instance.CheckAchievement(achievementName);
				}
			}
		}
		
		if(achievementName == "I Believe I Can Fly")
		{
			if(CurrentVehicle == Vehicles.DuckKart)
			{
				AchievementManager.Instance.CheckAchievement(achievementName);
			}
		}
		
		if(achievementName == "Shaken Not Stirred")
		{
			if(CurrentVehicle == Vehicles.CanVan)
			{
				AchievementManager.Instance.CheckAchievement(achievementName);
			}
		}
	}
	
	/// <summary>
	/// Unconditional path used by AchievementTrigger and EvtenoGoal. None of CheckTrigger's
	/// conditions apply.
	/// </summary>
	public void HitTrigger (string achievementName)
	{
		AchievementManager.Instance.CheckAchievement(achievementName);
	}
	
	/// <summary>
	/// Runs progress checks first, then the end-of-match conditions below. On Home Turf, This One
	/// Is Mine!, Clarkson Style, the endurance, tunnel and kart/van checks are not in this list.
	/// Timers and coin counts are left as they are, and only the dodgem hit record is cleared.
	/// </summary>
	public void GameModeEnded ()
	{
		AchievementManager.Instance.CheckAllProgress();
		
		CheckTrigger("Welcome To Stunt Car Arena");
		CheckTrigger("The Power Of 64-bit");
		CheckTrigger("Getting A Bit Cliché Now");
		CheckTrigger("On My Second Whistle");
		CheckTrigger("On My First Whistle");
		CheckTrigger("Ground Control");
		CheckTrigger("Top of the Podium");
		CheckTrigger("A Drive in the park");
		CheckTrigger("Port Pilot");
		CheckTrigger("In the Navy");
		CheckTrigger("Groovy Baby");
		CheckTrigger("Where’s My Rider?");
		CheckTrigger("Do A Barrel Roll");
		CheckTrigger("Winning In Luxury");
		CheckTrigger("It's Not The Size That Counts");
		CheckTrigger("A Job In Italy");
		CheckTrigger("Aww He Wants To Go Off-Road");
		CheckTrigger("Panzer Vor!");
		CheckTrigger("Keep It Steady");
		CheckTrigger("Check Out The Rich Kid");
		CheckTrigger("All-American Muscle");
		CheckTrigger("On Her Majesty's Secret Service");
		CheckTrigger("Copy Blue Leader");
		CheckTrigger("Needs More Flames");
		CheckTrigger("Which Way Is London?");
		CheckTrigger("How Did They Miss This?");
		CheckTrigger("Bomb On The Bus!");
		CheckTrigger("Pretty Fly For A Stunt Guy");
		CheckTrigger("Didn’t Need Them Anyway");
		CheckTrigger("Are You Guys Even Trying?");
		CheckTrigger("Penny Pincher");
		CheckTrigger("Clutch Finish");
		CheckTrigger("I like this");
		CheckTrigger("I'm just a teanage dirtbike, baby");
		CheckTrigger("Is it a Bird...");
		CheckTrigger("Taking out the trash");
		
		UniquePlayersHit = 0;
		UniquePlayersHitID = new int[7];
	}
	
	/// <summary>
	/// Records playerID if it has not been seen this match, up to six distinct IDs. Head On is
	/// checked only on the call that brings the count to six, because the early return skips every
	/// later call. Example: hits from IDs 3, 3 and 5 leave the count at 2, with 3 and 5 stored.
	/// </summary>
	public void DodgemHitPlayerID (int playerID)
	{
		if(UniquePlayersHit == 6)
		{
			return;
		}
		
		if(UniquePlayersHit == 0)
		{
			UniquePlayersHitID[UniquePlayersHit] = playerID;
			UniquePlayersHit += 1;
		}
		else
		{
			bool AddPlayerID = true;
			
			// Scans only the filled slots, so zeros in unfilled slots never match ID 0.
			for(int u = 0; u < UniquePlayersHit; u++)
			{
				if(UniquePlayersHitID[u] == playerID)
				{
					AddPlayerID = false;
				}
			}
			
			if(AddPlayerID == true && UniquePlayersHit < 6)
			{
				UniquePlayersHitID[UniquePlayersHit] = playerID;
				UniquePlayersHit += 1;
			}
		}
		
		if(UniquePlayersHit == 6)
		{
			AchievementManager.Instance.CheckAchievement("Head On");
		}
	}
	
	public void CollectedBonusCrate ()
	{
		AchievementManager.Instance.CheckAllProgress();
		CheckTrigger("On Home Turf");
	}
	
	public void LevelUp ()
	{
		AchievementManager.Instance.CheckAllProgress();
	}
	
	/// <summary>
	/// GameWon, PodiumFinish, SurvivorWin, the tunnel flags, GoLaps and the dodgem hit record are
	/// left untouched.
	/// </summary>
	public void ResetTrackers ()
	{
		BusTimer = 0.0f;
		BusTimerActive = false;
		BusTimerFailed = false;
		TyreTimer = 0.0f;
		TyreTimerActive = false;
		ZombieTags = 0;
		goldCoinsCollected = 0;
		silverCoinsCollected = 0;
		bronzeCoinsCollected = 0;
		
		TookLastFlag = false;
		ClutchFlagFinish = false;
	}
}
