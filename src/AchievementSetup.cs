/*
 * Fills the shared static title and description tables for general achievements when Start runs,
 * and publishes this component as Instance. The two arrays pair by index, so index 9 holds Max
 * Level with Reach Level 100. Readers see null until Start has run, and a second instance rebuilds
 * the same contents.
 */
using UnityEngine;

public class AchievementSetup : MonoBehaviour
{
    public static AchievementSetup Instance;
    
    // General Achievements
    public static string[] GeneralAchievementTitle;
    public static string[] GeneralAchievementDescription;
    public static string[] GeneralAchievementProgress;
    public static string[] GeneralAchievementReward;
	
	// Use this for initialization
	void Start ()
    {
        Instance = this;
        
		// There are 25 titles. The first ten are level milestones in steps of ten, ending at Max
		// Level.
		GeneralAchievementTitle = new string[]
		{
			"Level 10",
		    "Level 20",
		    "Level 30",
		    "Level 40",
		    "Level 50",
		    "Level 60",
		    "Level 70",
		    "Level 80",
		    "Level 90",
		    "Max Level",
			"Special Delivery",
			"Priority Mail",
			"Welcome To Stunt Car Arena",
			"Getting Dizzy Now",
			"Look Ma', No Hands!",
			"Two Games For The Price Of One",
			"This Isn't A Football Game?",
			"The Power Of 64-bit",
			"Getting A Bit Cliché Now",
			"Gladiator",
			"Ground Control",
			"On Home Turf",
			"Thanks For All The Fish",
			"Who Left This Here?",
			"Top of the Podium"
		};
		
		// Uses the same 25-entry order as the titles, so the description at each index belongs to
		// the title at that index.
		GeneralAchievementDescription = new string[]
		{
			"Reach Level 10",
			"Reach Level 20",
			"Reach Level 30",
			"Reach Level 40",
		    "Reach Level 50",
		    "Reach Level 60",
		    "Reach Level 70",
		    "Reach Level 80",
		    "Reach Level 90",
		    "Reach Level 100",
			"Collect your first Cargo Drop",
			"Collect 250 Cargo Drops",
			"Won a game on Classic Map",
			"On Classic Map, fall through the prize slots of the car drop machine",
			"Trigger the slow-mo jump camera on Classic Map",
			"Drive through the LiteBike tunnel on Classic Map without hitting an obstacle",
			"Get the football into the back of the net on Classic Map",
			"Won a Coin game on Block Fort",
			"Won an Infected game on Shopping Mall",
			"Won a game on the Coliseum",
			"Won a game on Airport",
			"Collect a Cargo Drop on Airport",
			"Jump into the sea using the runway ramp on Airport",
			"???",
			"Won a game on Race Track"
		};
	}
}
