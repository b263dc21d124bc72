/*
 * Fills the statistics screen from saved data. SetUp reads the most-used car's name and a set of
 * named score counters from SaveGameHandler, then writes each into its label after a fixed
 * caption. It needs SaveGameHandler.instance to exist, and the labels show new values only after
 * SetUp is called again.
 */
using UnityEngine;

public class Stats : MonoBehaviour
{

    [SerializeField]
    private UILabel faveLabel;

    [SerializeField]
    private UILabel dropsLabel;


    /// <summary>
    /// Label pairs per game mode, wins first and best score second; the infection mode has three
    /// counters instead.
    /// </summary>
    [SerializeField]
    private UILabel CoinWins;
    [SerializeField]
    private UILabel CoinBest;


    [SerializeField]
    private UILabel FalgWins;
    [SerializeField]
    private UILabel FlagBest;


    [SerializeField]
    private UILabel ZombieWins;
    [SerializeField]
    private UILabel SurvivorWins;
    [SerializeField]
    private UILabel ZombieTags;


    [SerializeField]
    private UILabel EndWins;
    [SerializeField]
    private UILabel EndBest;


    [SerializeField]
    private UILabel DeathWins;
    [SerializeField]
    private UILabel DeathBest;


    [SerializeField]
    private UILabel StuntWins;
    [SerializeField]
    private UILabel StuntBest;


    public void SetUp()
    {
        faveLabel.text = SaveGameHandler.instance.GetPopularCar().name;
        // Each value is appended straight after its caption; only the air-drop caption ends in a
        // newline, which puts its value on a second line.
        dropsLabel.text = "Air Drops Collected:\n" + SaveGameHandler.instance.GetScore("BonusDropsCollected");


        // Keys are passed to GetScore exactly as written, one per label, e.g. "CoinWins" fills the
        // label reading "1st Place Wins:" followed by the value.
        CoinWins.text = "1st Place Wins:" + SaveGameHandler.instance.GetScore("CoinWins");
        CoinBest.text = "Best Star Score:" + SaveGameHandler.instance.GetScore("CoinBest");

        FalgWins.text = "1st Place Wins:" + SaveGameHandler.instance.GetScore("FlagWins");
        FlagBest.text = "Best Flag Score:" + SaveGameHandler.instance.GetScore("FlagBest");

        ZombieWins.text = "Wins as Zombie:" + SaveGameHandler.instance.GetScore("InfectionZombieWins");
        SurvivorWins.text = "Wins as Survivor:" + SaveGameHandler.instance.GetScore("InfectionSurvivorWins");
        ZombieTags.text = "Players Tagged:" + SaveGameHandler.instance.GetScore("InfectionZombieTags");

        EndWins.text = "1st Place Wins:" + SaveGameHandler.instance.GetScore("EnduranceWins");
        EndBest.text = "Best CheckPoints:" + SaveGameHandler.instance.GetScore("EnduranceBest");

        DeathWins.text = "Battle Mode Wins:" + SaveGameHandler.instance.GetScore("DeathmatchWins");
        DeathBest.text = "Highest Frags:" + SaveGameHandler.instance.GetScore("DeathmatchBest");

        StuntWins.text = "Stunt Wins:" + SaveGameHandler.instance.GetScore("StuntWins");
        StuntBest.text = "Best Stunt Score:" + SaveGameHandler.instance.GetScore("SuntBest"); ;
        
    }
}
