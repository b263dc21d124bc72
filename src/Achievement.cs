/*
 * Tracks one achievement's progress and unlocked state. The constructor restores both from
 * SaveGameHandler, and an unlock writes them back. Statistic achievements recompute progress in
 * CheckProgress from a saved score chosen by their criteria. Trigger achievements change only when
 * UnlockAchievement is called directly. Unlocking deposits the reward, saves locally, queues the
 * UI notice, records analytics and, for an authenticated social user, reports the Google
 * identifier to GooglePlayManager.
 */
using UnityEngine;
using GooglePlayGames;
using GooglePlayGames.BasicApi;

public class Achievement
{
    public enum UnlockCriteria
    {
        PlayerLevel,
        CargoDrops,
        ZombieTags,
        CoinWins,
        FlagWins,
        CoinBest,
        FlagBest,
        ZombieWins,
        SurvivorWins,
        EnduranceWins,
        EnduranceBest,
        DeathWins,
        NA,
    }

    public enum UnlockType
    {
        Trigger,
        Statistic,
    }

    private string mName;
    public string Name
    {
        get { return mName; }
    }

    private string mDescription;
    public string Description
    {
        get { return mDescription; }
    }

    private int mTarget;
    public int Target
    {
        get { return mTarget; }
    }

    private int mProgress;
    public int Progress
    {
        get { return mProgress; }
    }

    private int mReward;
    public int Reward
    {
        get { return mReward; }
    }

    private bool mUnlocked;
    public bool Unlocked
    {
        get { return mUnlocked; }
    }

    public UnlockType mUnlockType;
    public UnlockCriteria mUnlockCriteria;
    string _googleID;

    public Achievement(string name, string description, int target, int reward, UnlockType unlockType, string googleID, UnlockCriteria unlockCriteria = UnlockCriteria.NA)
    {
        mName = name;
        mDescription = description;
        mTarget = target;
        mReward = reward;
        mUnlockType = unlockType;
        mUnlockCriteria = unlockCriteria;
        _googleID = googleID;
	
		
		// A saved entry whose name is null means nothing was stored under this name yet, so a
		// fresh locked entry at progress 0 is added. Otherwise the stored unlocked flag and
		// progress replace the defaults: stored progress 120 for a target of 250 gives Progress
		// 120 and Unlocked false.
		Achievements readachievement = SaveGameHandler.instance.GetAchievement(mName); //read the first time 
			
		if(readachievement.name == null)
		{	
			readachievement = new Achievements(); 
			readachievement.name = mName;
			readachievement.unlocked = false;
			readachievement.progress = 0;
			
		
			SaveGameHandler.instance.AddAchievement(readachievement); //add the if new

		}
		else
		{
	
			mName = readachievement.name;
			mUnlocked= readachievement.unlocked;
			mProgress = readachievement.progress; 
		
		}
    }

    public void CheckProgress()
    {
        // Unlocked achievements and trigger achievements return before any score is read, so an
        // unlock here cannot repeat.
        if (mUnlocked)
            return;

        if (mUnlockType != UnlockType.Statistic)
            return;

        // Criteria with no branch below, such as NA and DeathWins, leave mProgress at its last
        // value.
        if (mUnlockCriteria == UnlockCriteria.PlayerLevel)
            mProgress = SaveGameHandler.instance.GetPlayerLevel();
        else if (mUnlockCriteria == UnlockCriteria.CargoDrops)
            mProgress = SaveGameHandler.instance.GetScore("BonusDropsCollected");
        else if(mUnlockCriteria == UnlockCriteria.ZombieTags)
            mProgress =  SaveGameHandler.instance.GetScore("InfectionZombieTags");
		else if(mUnlockCriteria == UnlockCriteria.CoinWins)
            mProgress =  SaveGameHandler.instance.GetScore("CoinWins");
		else if(mUnlockCriteria == UnlockCriteria.FlagWins)
            mProgress =  SaveGameHandler.instance.GetScore("FlagWins");
		else if(mUnlockCriteria == UnlockCriteria.CoinBest)
            mProgress =  SaveGameHandler.instance.GetScore("CoinBest");
		else if(mUnlockCriteria == UnlockCriteria.FlagBest)
            mProgress =  SaveGameHandler.instance.GetScore("FlagBest");
		else if(mUnlockCriteria == UnlockCriteria.ZombieWins)
            mProgress =  SaveGameHandler.instance.GetScore("InfectionZombieWins");
		else if(mUnlockCriteria == UnlockCriteria.SurvivorWins)
            mProgress =  SaveGameHandler.instance.GetScore("InfectionSurvivorWins");
		else if(mUnlockCriteria == UnlockCriteria.EnduranceWins)
            mProgress =  SaveGameHandler.instance.GetScore("EnduranceWins");
		else if(mUnlockCriteria == UnlockCriteria.EnduranceBest)
            mProgress =  SaveGameHandler.instance.GetScore("EnduranceBest");
		
		

        // With a target of 250 and a score of 260 this unlocks, and UnlockAchievement then clamps
        // progress to 250. A target of 0 unlocks on the first check.
        if (mProgress >= mTarget)
        {
            UnlockAchievement();
        }
		else
		{
			Achievements readachievement = SaveGameHandler.instance.GetAchievement(mName);
			if( readachievement.name != string.Empty)
			{ 
				readachievement.progress = mProgress ;
			}
		}
		
		
		
    }

    public void UnlockAchievement()
    {
        // This method does not test mUnlocked itself. Callers check it first, as CheckProgress and
        // AchievementManager.CheckAchievement do, because each call deposits the reward.
        CurrencyManager.Instance.Deposit(mReward);
        mProgress = mTarget;
        mUnlocked = true;
		
		
		// The saved entry is updated whether or not the name is empty. Only the notice and the
		// analytics call depend on the name.
		SaveGameHandler.instance.EditAchievement(mName, mUnlocked, mProgress);

        if (mName != string.Empty)
        {
            MainUIControler.Instance.QueueNewAchievement(this);
            AnalyticsTracker.Instance.UnlockedAchievement(mName);
        }
        else
        {
            Debug.LogError("No Name");
        }
		
		
		
		SaveGameHandler.instance.SaveLocal(false);
		
	    // The Google Play report is skipped when the local user is not signed in. The local save
	    // happens either way.
	    if(Social.localUser.authenticated)
        {
	        GooglePlayManager.GiveAchievement(_googleID);
        }
			SaveGameHandler.instance.SaveLocal(false);
		
    }
}
