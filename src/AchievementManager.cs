/*
 * Builds the game's full set of achievements once at startup and routes progress checks to them.
 * AchievementSetup constructs every Achievement into one of three name-keyed dictionaries, and
 * each constructor loads its saved state, so SaveGameHandler.instance must be available when Start
 * runs. After that, CheckAllProgress recalculates locked statistic achievements from saved scores.
 * CheckAchievement finds one achievement by name and either recalculates it or unlocks it,
 * depending on its unlock type. One instance is kept through the static Instance field.
 */
using UnityEngine;
using System.Collections.Generic;

public class AchievementManager : MonoBehaviour
{
    /// <summary>
    /// Holds the first AchievementManager to wake. Later copies are destroyed in Awake rather than
    /// assigned, so this field does not switch to them while the first one exists.
    /// </summary>
    public static AchievementManager Instance;

    private int achievementsCreated;
    private int totalAchievements;
    private int yDist = 130;

    /// <summary>
    /// Each key repeats the Achievement's name argument, and that name is what CheckAchievement
    /// receives. All three dictionaries stay null until Start calls AchievementSetup, so calling
    /// CheckAllProgress or CheckAchievement earlier throws NullReferenceException.
    /// </summary>
    public Dictionary<string, Achievement> GeneralAchievements { get; protected internal set; }
    public Dictionary<string, Achievement> VehicleAchievements { get; protected internal set; }
    public Dictionary<string, Achievement> ModeAchievements { get; protected internal set; }

	
    void Awake()
    {
        // A Unity Object tests as false once destroyed, so a new instance can take over after the
        // old one is gone. Otherwise the duplicate's whole GameObject is removed at once with
        // DestroyImmediate, before its Start can build a second set of achievements and load the
        // saves again.
        if (Instance)
            DestroyImmediate(gameObject);
        else
            Instance = this;
    }

    void Start()
    {
        // Setup runs in Start, after every Awake in the scene. The Achievement constructors read
        // SaveGameHandler.instance, which must be set by then.
        AchievementSetup();
    }

    /// <summary>
    /// Constructs every achievement and loads its saved state. Nothing unlocks here, even when
    /// saved scores already exceed a target, until CheckAllProgress or CheckAchievement runs.
    /// Constructor arguments are name, description, target, reward, unlock type, Google identifier
    /// and an optional criteria: "Priority Mail" needs 250 cargo drops and deposits 50 when it
    /// unlocks. The collection initializers call Add, so a repeated key within one dictionary
    /// throws ArgumentException and stops setup part way. Each key must match the name argument for
    /// lookups by name to work.
    /// </summary>
    void AchievementSetup()
    {
        // Short local aliases keep the long initializer rows readable. Trigger rows omit the
        // criteria argument, so the constructor's default NA applies to them.
        Achievement.UnlockType trigger = Achievement.UnlockType.Trigger;
        Achievement.UnlockType stat = Achievement.UnlockType.Statistic;

        // Each criteria value selects the saved score that CheckProgress compares with the row's
        // target. EnduranceWins and EnduranceBest are written out in full in their rows instead of
        // through an alias.
        Achievement.UnlockCriteria cargoDrops = Achievement.UnlockCriteria.CargoDrops;
        Achievement.UnlockCriteria playerLevel = Achievement.UnlockCriteria.PlayerLevel;
        Achievement.UnlockCriteria zombieTags = Achievement.UnlockCriteria.ZombieTags;
		Achievement.UnlockCriteria coinWins = Achievement.UnlockCriteria.CoinWins;
		Achievement.UnlockCriteria flagWins = Achievement.UnlockCriteria.FlagWins;
		Achievement.UnlockCriteria coinBest = Achievement.UnlockCriteria.CoinBest;
		Achievement.UnlockCriteria flagBest = Achievement.UnlockCriteria.FlagBest;
		Achievement.UnlockCriteria zombieWins = Achievement.UnlockCriteria.ZombieWins;
		Achievement.UnlockCriteria survivorWins = Achievement.UnlockCriteria.SurvivorWins;

        // Full Level Achievements
        GeneralAchievements = new Dictionary<string, Achievement>()
        {
            {"Level 10", new Achievement("Level 10", "Reach Level 10", 10, 10, stat, "YOUR_GPG_ACHIEVEMENT_ID_01", playerLevel)},
            {"Level 20", new Achievement("Level 20", "Reach Level 20", 20, 20, stat, "YOUR_GPG_ACHIEVEMENT_ID_02", playerLevel)},
            {"Level 30", new Achievement("Level 30", "Reach Level 30", 30, 30, stat, "YOUR_GPG_ACHIEVEMENT_ID_03", playerLevel)},
            {"Level 40", new Achievement("Level 40", "Reach Level 40", 40, 40, stat, "YOUR_GPG_ACHIEVEMENT_ID_04", playerLevel)},
            {"Level 50", new Achievement("Level 50", "Reach Level 50", 50, 50, stat, "YOUR_GPG_ACHIEVEMENT_ID_05", playerLevel)},
            {"Level 60", new Achievement("Level 60", "Reach Level 60", 60, 60, stat, "YOUR_GPG_ACHIEVEMENT_ID_06", playerLevel)},
            {"Level 70", new Achievement("Level 70", "Reach Level 70", 70, 70, stat, "YOUR_GPG_ACHIEVEMENT_ID_07", playerLevel)},
            {"Level 80", new Achievement("Level 80", "Reach Level 80", 80, 80, stat, "YOUR_GPG_ACHIEVEMENT_ID_08", playerLevel)},
            {"Level 90", new Achievement("Level 90", "Reach Level 90", 90, 90, stat, "YOUR_GPG_ACHIEVEMENT_ID_09", playerLevel)},
            {"Max Level", new Achievement("Max Level", "Reach Level 100", 100, 100, stat, "YOUR_GPG_ACHIEVEMENT_ID_10", playerLevel)},

            {"Special Delivery", new Achievement("Special Delivery", "Collect your first Cargo Drop", 1, 10, stat, "YOUR_GPG_ACHIEVEMENT_ID_11", cargoDrops)},
            {"Priority Mail", new Achievement("Priority Mail", "Collect 250 Cargo Drops", 250, 50, stat, "YOUR_GPG_ACHIEVEMENT_ID_12", cargoDrops)},
            {"Welcome To Stunt Car Arena", new Achievement("Welcome To Stunt Car Arena", "Won a game on Classic Map", 1, 10, trigger, "YOUR_GPG_ACHIEVEMENT_ID_13")},
            {"Getting Dizzy Now", new Achievement("Getting Dizzy Now", "On Classic Map fall through the prize slots of the car drop machine", 1, 10, trigger, "YOUR_GPG_ACHIEVEMENT_ID_14")},
            {"Look Ma’, No Hands!", new Achievement("Look Ma’, No Hands!", "Trigger the slow-mo jump camera on Classic Map", 1, 10, trigger, "YOUR_GPG_ACHIEVEMENT_ID_15")},
            {"Two Games In One", new Achievement("Two Games In One", "Drive through the LiteBike tunnel on Classic Map without hitting an obstacle", 1, 10, trigger, "YOUR_GPG_ACHIEVEMENT_ID_16")},
            {"This Isn’t A Football Game?", new Achievement("This Isn’t A Football Game?", "Get the football into the back of the net on Classic Map", 1, 10, trigger, "YOUR_GPG_ACHIEVEMENT_ID_17")},
            {"The Power Of 64-bit", new Achievement("The Power Of 64-bit", "Won a Star game on Block Fort", 1, 10, trigger, "YOUR_GPG_ACHIEVEMENT_ID_18")},
            {"Getting A Bit Cliché Now", new Achievement("Getting A Bit Cliché Now", "Won an Infected game on Shopping Mall", 1, 10, trigger, "YOUR_GPG_ACHIEVEMENT_ID_19")},
            {"On My First Whistle", new Achievement("On My First Whistle", "Won a game on the Coliseum", 1, 10, trigger, "YOUR_GPG_ACHIEVEMENT_ID_20")},
            {"On My Second Whistle", new Achievement("On My Second Whistle", "Won a second game on the Coliseum", 1, 10, trigger, "YOUR_GPG_ACHIEVEMENT_ID_21")},
            {"Ground Control", new Achievement("Ground Control", "Won a game on Airport", 1, 10, trigger, "YOUR_GPG_ACHIEVEMENT_ID_22")},
            {"On Home Turf", new Achievement("On Home Turf", "Collect a Cargo Drop on Airport", 1, 10, trigger, "YOUR_GPG_ACHIEVEMENT_ID_23")},
            {"Thanks For All The Fish", new Achievement("Thanks For All The Fish", "Jump into the sea using the runway ramp on Airport", 1, 10, trigger, "YOUR_GPG_ACHIEVEMENT_ID_24")},
			
			{"Top of the Podium", new Achievement("Top of the Podium", "Won a game on Race Track", 1, 10, trigger, "YOUR_GPG_ACHIEVEMENT_ID_25")},
            {"A Drive in the park", new Achievement("A Drive in the park", "Won a game In the park", 1, 10, trigger, "YOUR_GPG_ACHIEVEMENT_ID_26")},
            {"Port Pilot", new Achievement("Port Pilot", "Won a game In the port", 1, 10, trigger, "YOUR_GPG_ACHIEVEMENT_ID_27")},
            {"In the Navy", new Achievement("In the Navy", "Won a game In the Aircraft Carrier", 1, 10, trigger, "YOUR_GPG_ACHIEVEMENT_ID_28")},
            {"Take off", new Achievement("Take off", "Jump off ramp of the Aircraft Carrier ", 1, 10, trigger, "YOUR_GPG_ACHIEVEMENT_ID_29")},
			
			{"Who Left This Here?", new Achievement("Who Left This Here?", "Secret Achievement", 1, 10, trigger, "YOUR_GPG_ACHIEVEMENT_ID_30")},
        };

        // Full Vehicle Achievements
        VehicleAchievements = new Dictionary<string, Achievement>()
        {
            {"This One Is Mine!", new Achievement("This One Is Mine!", "Bought your first vehicle", 1, 20, trigger, "YOUR_GPG_ACHIEVEMENT_ID_31")},
            {"Groovy Baby", new Achievement("Groovy Baby", "Won a game whilst using a new paint job", 1, 10, trigger, "YOUR_GPG_ACHIEVEMENT_ID_32")},
            {"Found A Wrench", new Achievement("Found A Wrench", "Bought your first vehicle upgrade", 1, 10, trigger, "YOUR_GPG_ACHIEVEMENT_ID_33")},
            {"Just The Way I Like It", new Achievement("Just The Way I Like It", "Fully upgraded one vehicle", 1, 50, trigger, "YOUR_GPG_ACHIEVEMENT_ID_34")},
            {"Where’s My Rider?", new Achievement("Where’s My Rider?", "Won a game using the Bike", 1, 10, trigger, "YOUR_GPG_ACHIEVEMENT_ID_35")},
            {"Do A Barrel Roll", new Achievement("Do A Barrel Roll", "Won a game using the MonoBike", 1, 10, trigger, "YOUR_GPG_ACHIEVEMENT_ID_36")},
            {"Winning In Luxury", new Achievement("Winning In Luxury", "Won a game using the Limo", 1, 10, trigger, "YOUR_GPG_ACHIEVEMENT_ID_37")},
            {"It's Not The Size That Counts", new Achievement("It's Not The Size That Counts", "Won a game using the Mini", 1, 10, trigger, "YOUR_GPG_ACHIEVEMENT_ID_38")},
            {"A Job In Italy", new Achievement("A Job In Italy", "Using the Mini collect only gold stars during a Star game and get a top 3 finish", 1, 10, trigger, "YOUR_GPG_ACHIEVEMENT_ID_39")},
            {"Aww He Wants To Go Off-Road", new Achievement("Aww He Wants To Go Off-Road", "Won a game using the Monster Truck", 1, 10, trigger, "YOUR_GPG_ACHIEVEMENT_ID_40")},
            {"Panzer Vor!", new Achievement("Panzer Vor!", "Won a game using the Tank", 1, 10, trigger, "YOUR_GPG_ACHIEVEMENT_ID_41")},
            {"Keep It Steady", new Achievement("Keep It Steady", "Won a game using the 3 Wheeler", 1, 10, trigger, "YOUR_GPG_ACHIEVEMENT_ID_42")},
            {"Clarkson Style", new Achievement("Clarkson Style", "Made the 3 Wheeler reset by tipping it over", 1, 10, trigger, "YOUR_GPG_ACHIEVEMENT_ID_43")},
            {"Check Out The Rich Kid", new Achievement("Check Out The Rich Kid", "Won a game using the Racer", 1, 10, trigger, "YOUR_GPG_ACHIEVEMENT_ID_44")},
            {"All-American Muscle", new Achievement("All-American Muscle", "Won a game using the Muscle Car", 1, 10, trigger, "YOUR_GPG_ACHIEVEMENT_ID_45")},
            {"On Her Majesty's Secret Service", new Achievement("On Her Majesty's Secret Service", "Won a game using the Sports Car", 1, 10, trigger, "YOUR_GPG_ACHIEVEMENT_ID_46")},
            {"Copy Blue Leader", new Achievement("Copy Blue Leader", "Won a game using the LiteBike", 1, 10, trigger, "YOUR_GPG_ACHIEVEMENT_ID_47")},
            {"Needs More Flames", new Achievement("Needs More Flames", "Won a game using the Hotrod", 1, 10, trigger, "YOUR_GPG_ACHIEVEMENT_ID_48")},
            {"Which Way Is London?", new Achievement("Which Way Is London?", "Won a game using the Bus painted red", 1, 10, trigger, "YOUR_GPG_ACHIEVEMENT_ID_49")},
            {"How Did They Miss This?", new Achievement("How Did They Miss This?", "Won an Infected game as a Survivor using the Bus", 1, 10, trigger, "YOUR_GPG_ACHIEVEMENT_ID_50")},
            {"Bomb On The Bus!", new Achievement("Bomb On The Bus!", "Don’t let the bus fall under 50mph in one game (minimum 60 seconds)", 1, 10, trigger, "YOUR_GPG_ACHIEVEMENT_ID_51")},
            {"Pretty Fly For A Stunt Guy", new Achievement("Pretty Fly For A Stunt Guy", "Won a game using a Gold or Chrome skin on any vehicle", 1, 10, trigger, "YOUR_GPG_ACHIEVEMENT_ID_52")},
            {"Powaaaaaaaaah", new Achievement("Powaaaaaaaaah", "Drained a full tank of boost in one go", 1, 10, trigger, "YOUR_GPG_ACHIEVEMENT_ID_53")},
            {"Didn’t Need Them Anyway", new Achievement("Didn’t Need Them Anyway", "Won a game having had no tyres for at least 30 seconds", 1, 20, trigger, "YOUR_GPG_ACHIEVEMENT_ID_54")},
            {"I Believe I Can Fly", new Achievement("I Believe I Can Fly", "Get air time of 10 seconds or more using the Duck", 1, 10, trigger, "YOUR_GPG_ACHIEVEMENT_ID_55")},
            {"Shaken Not Stirred", new Achievement("Shaken Not Stirred", "Stay on a spinner and shake the Can up", 1, 10, trigger, "YOUR_GPG_ACHIEVEMENT_ID_56")},
            {"Head On", new Achievement("Head On", "Bounce off at least 7 different players in one game with the Dodgem", 1, 10, trigger, "YOUR_GPG_ACHIEVEMENT_ID_57")},
			{"I like this", new Achievement("I like this", "Won a game using the FaceBook ", 1, 10, trigger, "YOUR_GPG_ACHIEVEMENT_ID_58")},
			{"I'm just a teanage dirtbike, baby", new Achievement("I'm just a teanage dirtbike, baby", "Won a game using the DirtBike ", 1, 10, trigger, "YOUR_GPG_ACHIEVEMENT_ID_59")},
			{"Is it a Bird...", new Achievement("Is it a Bird...", "Won a game using the Super Bike ", 1, 10, trigger, "YOUR_GPG_ACHIEVEMENT_ID_60")},
			{"Taking out the trash", new Achievement("Taking out the trash", "Won a game using the DumpTruck", 1, 10, trigger, "YOUR_GPG_ACHIEVEMENT_ID_61")},
        };

        // Full Mode Achievements
        ModeAchievements = new Dictionary<string, Achievement>()
        {
            {"Zombie Training Wheels", new Achievement("Zombie Training Wheels", "Tag 50 Players as an Infected", 50, 10, stat, "YOUR_GPG_ACHIEVEMENT_ID_62", zombieTags)},
            {"Zombie School Graduate", new Achievement("Zombie School Graduate", "Tag 200 Players as an Infected", 200, 25, stat, "YOUR_GPG_ACHIEVEMENT_ID_63", zombieTags)},
            {"Art Of The Zombie", new Achievement("Art Of The Zombie", "Tag 500 Players as an Infected", 500, 50, stat, "YOUR_GPG_ACHIEVEMENT_ID_64", zombieTags)},
            {"You’ve Got Green On You", new Achievement("You’ve Got Green On You", "Tag 1000 Players as an Infected", 1000, 100, stat, "YOUR_GPG_ACHIEVEMENT_ID_65", zombieTags)},
            {"Are You Guys Even Trying?", new Achievement("Are You Guys Even Trying?", "As Host Zombie tag 7 Survivors in one Infected game", 1, 50, trigger, "YOUR_GPG_ACHIEVEMENT_ID_66")},
            {"Braaaaaiiiiins", new Achievement("Braaaaaiiiiins", "Win your first Infected game as a Zombie", 1, 10, stat, "YOUR_GPG_ACHIEVEMENT_ID_67", zombieWins)},
            {"Zombie Tamer", new Achievement("Zombie Tamer", "Win your first Infected game as a Survivor", 1, 10, stat, "YOUR_GPG_ACHIEVEMENT_ID_68", survivorWins)},
            {"Can't Touch This", new Achievement("Can't Touch This", "Win a game of Infected as the only Survivor left against 7 Zombies", 1, 50, trigger, "YOUR_GPG_ACHIEVEMENT_ID_69")},
            {"Not Gone According To Plan", new Achievement("Not Gone According To Plan", "Zombify yourself through suicide", 1, 10, trigger, "YOUR_GPG_ACHIEVEMENT_ID_70")},
            {"Pocket Money", new Achievement("Pocket Money", "Won your first Star game", 1, 10, stat, "YOUR_GPG_ACHIEVEMENT_ID_71", coinWins)},
            {"Bank Job Newbie", new Achievement("Bank Job Newbie", "Won 20 Star games", 20, 25, stat, "YOUR_GPG_ACHIEVEMENT_ID_72", coinWins)},
            {"Gonna Need A Bigger Vault", new Achievement("Gonna Need A Bigger Vault", "Won 100 Star games", 100, 50, stat, "YOUR_GPG_ACHIEVEMENT_ID_73", coinWins)},
            {"Time To Buy An Island", new Achievement("Time To Buy An Island", "Won 250 Star games", 250, 100, stat, "YOUR_GPG_ACHIEVEMENT_ID_74", coinWins)},
            {"Penny Pincher", new Achievement("Penny Pincher", "Top 3 finish in a Star game by only collecting bronze Star (5+ players)", 1, 25, trigger, "YOUR_GPG_ACHIEVEMENT_ID_75")},
            {"Scrooge", new Achievement("Scrooge", "In a Star game score over 50 Star", 50, 10, stat, "YOUR_GPG_ACHIEVEMENT_ID_76", coinBest)},
            {"I Like Flags", new Achievement("I Like Flags", "Won your first Flag game", 1, 10, stat, "YOUR_GPG_ACHIEVEMENT_ID_77", flagWins)},
            {"All These Flags Belong To Me", new Achievement("All These Flags Belong To Me", "Won 20 Flag games", 20, 25, stat, "YOUR_GPG_ACHIEVEMENT_ID_78", flagWins)},
            {"The Flag Emperor", new Achievement("The Flag Emperor", "Won 100 Flag games", 100, 50, stat, "YOUR_GPG_ACHIEVEMENT_ID_79", flagWins)},
            {"The Flag Conqueror", new Achievement("The Flag Conqueror", "Won 250 Flag games", 250, 100, stat, "YOUR_GPG_ACHIEVEMENT_ID_80", flagWins)},
            {"Clutch Finish", new Achievement("Clutch Finish", "Took the last flag to win a Flag game (won by 1 point or tie)", 1, 10, trigger, "YOUR_GPG_ACHIEVEMENT_ID_81")},
            {"Flag Hoarder", new Achievement("Flag Hoarder", "In a Flag game score 8 or more flags", 8, 10, stat, "YOUR_GPG_ACHIEVEMENT_ID_82", flagBest)},
	        {"I Could Race All day", new Achievement("I Could Race All day", "Won An Endurance Match", 1, 10, stat, "YOUR_GPG_ACHIEVEMENT_ID_83", Achievement.UnlockCriteria.EnduranceWins)},
			{"I Can Race All Night", new Achievement("I Can Race All Night", "Got Over 20 Checkpoints In Endurance Mode", 20, 10, stat, "YOUR_GPG_ACHIEVEMENT_ID_84", Achievement.UnlockCriteria.EnduranceBest)},
        };

        // This is a count taken once, after all three dictionaries exist. Entries added to the
        // dictionaries afterwards are not reflected in it.
        totalAchievements = GeneralAchievements.Count + VehicleAchievements.Count + ModeAchievements.Count;
    }

    //Goes through every achievement and calls its CheckProgress() function on all Statistic achievements
    public void CheckAllProgress()
    {
		
        Dictionary<string, Achievement> achievements;

        // Indices 0, 1 and 2 select the general, vehicle and mode dictionaries in turn, so each
        // call visits every achievement once.
        for (int i = 0; i < 3; i++)
        {
            if (i == 0)
                achievements = GeneralAchievements;
            else if (i == 1)
                achievements = VehicleAchievements;
            else
                achievements = ModeAchievements;

            foreach (KeyValuePair<string, Achievement> kvp in achievements)
            {
                // CheckProgress itself skips trigger achievements and unlocked ones, so only
                // locked statistic achievements read scores. One whose score reaches its target
                // unlocks during this loop, paying its reward and queuing its notice. Unlocking
                // changes only the Achievement's own fields, not the dictionary being enumerated,
                // so the foreach continues without an invalid-enumerator exception.
                kvp.Value.CheckProgress();
            }
        }
    }

    //Checks if an achievement has been completed based on its name
    public void CheckAchievement(string achievementName)
    {
        Achievement achievement;

        // The dictionaries are searched in general, vehicle, mode order, so a name present in more
        // than one resolves to the first match.
        if (GeneralAchievements.ContainsKey(achievementName))
            achievement = GeneralAchievements[achievementName];
        else if (VehicleAchievements.ContainsKey(achievementName))
            achievement = VehicleAchievements[achievementName];
        else if (ModeAchievements.ContainsKey(achievementName))
        {
            achievement = ModeAchievements[achievementName];
        }
		
        else
        {
            // An unknown name only logs an error and returns, leaving every achievement untouched.
            Debug.LogError("Error: Can't find achievement: " + achievementName);
            return;
        }

        // A statistic achievement is not forced open by name. It is recalculated from its saved
        // score and unlocks only if that score reaches the target: calling with "Scrooge" while
        // CoinBest is 40 leaves it locked at progress 40 of 50.
        if (achievement.mUnlockType == Achievement.UnlockType.Statistic)
        {
            achievement.CheckProgress();
            return;
        }
        // Trigger achievements unlock on the first call. This check turns later calls for the same
        // name into no-ops, because UnlockAchievement would otherwise pay the reward, save and
        // queue the notice again.
        if (achievement.Unlocked)
            return;

        // "Panzer Vor!" has target 1 and reward 10, so this deposits 10, sets progress to 1 and
        // saves the achievement as unlocked.
        achievement.UnlockAchievement();
    }
}
