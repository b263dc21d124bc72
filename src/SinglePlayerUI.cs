/*
 * Menu for choosing a single-player mode and, for free roam, a map. Each Show...Mode button stores
 * its mode in currentmode, copies the clicked icon's sprite into ModeLevel and calls ModeSetUp.
 * ModeSetUp fills the title, description and score from SinglePlayerManager. StartMode starts
 * every other mode on Coliseum, but for free roam it toggles between the mode list and the map
 * list. Each StartFreeRoam... method then starts the game on one particular map.
 */
using UnityEngine;

public class SinglePlayerUI : MonoBehaviour {

    [SerializeField]
    private UILabel ModeTitle;

    [SerializeField]
    private UILabel ModeDisctription;

    [SerializeField]
    private UILabel ScoreLable;

    [SerializeField]
    private UISprite ModeLevel;

    [SerializeField]
    private Transform VehiclePoint;

    [SerializeField]
    private UILabel StartButton;

    [SerializeField]
    private GameObject Modes;

    [SerializeField]
    private GameObject Maps;


    /// <summary>
    /// Open overwrites this with CoinMode, so the initial FreeRoam value never reaches a start
    /// call.
    /// </summary>
    SoloGameMode currentmode = SoloGameMode.FreeRoam;

    public void Open()
    {
        gameObject.SetActive(true);
        currentmode = SoloGameMode.CoinMode;
        ModeLevel.spriteName = "fog arena";
        ModeSetUp();
        // Open always shows the mode list, even if the map list was visible when the menu closed.
        Maps.SetActive(false);
        Modes.SetActive(true);
    }

    public void Close()
    {
        gameObject.SetActive(false);
    }


    void ModeSetUp()
    {
        ModeTitle.text = SinglePlayerManager.Instance.getModeName(currentmode);
        ModeDisctription.text = SinglePlayerManager.Instance.getModeDiscription(currentmode);
        ScoreLable.text = SinglePlayerManager.Instance.getModeScore(currentmode);
        // For free roam, ModeSetUp calls StartMode directly, and because StartMode toggles, each
        // ModeSetUp in free roam swaps the Maps and Modes panels.
        if (currentmode != SoloGameMode.FreeRoam)
        {
            StartButton.text = "Start";
        }
        else
        {
            StartMode();
        }
        
    }
    

    public void StartMode()
    {
        // Every mode other than free roam always uses Coliseum, so the map list matters only in
        // free roam.
        if (currentmode != SoloGameMode.FreeRoam)
            SinglePlayerManager.Instance.StartGame(currentmode, MapSelection.Coliseum);
        else
        {
            if (Maps.activeSelf)
            {
                Maps.SetActive(false);
                Modes.SetActive(true);
                // The label names the next click: "Show maps" while modes are visible, "back"
                // while maps are.
                StartButton.text = "Show maps";
            }
            else
            {
                Maps.SetActive(true);
                Modes.SetActive(false);
                StartButton.text = "back";
            }
        }
            
    }

    public void ShowCoinMode(UISprite icon)
    {
        currentmode = SoloGameMode.CoinMode;
        ModeLevel.spriteName = icon.spriteName;
        ModeSetUp();
    }

    public void ShowPinballMode(UISprite icon)
    {
        currentmode = SoloGameMode.PinballMode;
        ModeLevel.spriteName = icon.spriteName;
        ModeSetUp();
    }
    public void ShowBowlingMode(UISprite icon)
    {
        currentmode = SoloGameMode.Bowling;
        ModeLevel.spriteName = icon.spriteName;
        ModeSetUp();
    }

    public void ShowShootingMode(UISprite icon)
    {
        currentmode = SoloGameMode.ShootingRange;
        ModeLevel.spriteName = icon.spriteName;
        ModeSetUp();
    }

    public void ShowFlagMode(UISprite icon)
    {
        currentmode = SoloGameMode.FlagMode;
        ModeLevel.spriteName = icon.spriteName;
        ModeSetUp();
    }

    public void ShowStuntMode(UISprite icon)
    {
        currentmode = SoloGameMode.StuntMode;
        ModeLevel.spriteName = icon.spriteName;
        ModeSetUp();
    }

    public void ShowFreeMode(UISprite icon)
    {
        currentmode = SoloGameMode.FreeRoam;
        ModeLevel.spriteName = icon.spriteName;
        ModeSetUp();
    }


    /// <summary>
    /// These all pass currentmode, so they start free roam only while free roam is the selected
    /// mode.
    /// </summary>
    public void StartFreeRoamAirport()
    {
        SinglePlayerManager.Instance.StartGame(currentmode, MapSelection.Airport);
    }

    public void StartFreeRoamBlockFortt()
    {
        SinglePlayerManager.Instance.StartGame(currentmode, MapSelection.BlockFort);
    }

    public void StartFreeRoamClassicMap()
    {
        SinglePlayerManager.Instance.StartGame(currentmode, MapSelection.ClassicMap);
    }

    public void StartFreeRoamColiseum()
    {
        SinglePlayerManager.Instance.StartGame(currentmode, MapSelection.Coliseum);
    }

    public void StartFreeRoamRaceTrack()
    {
        SinglePlayerManager.Instance.StartGame(currentmode, MapSelection.RaceTrack);
    }

    public void StartFreeRoamShoppingMall()
    {
        SinglePlayerManager.Instance.StartGame(currentmode, MapSelection.ShoppingMall);
    }

    public void StartFreeRoamPark()
    {
        SinglePlayerManager.Instance.StartGame(currentmode, MapSelection.GreenHillPark);
    }

    public void StartFreeRoamPort()
    {
        SinglePlayerManager.Instance.StartGame(currentmode, MapSelection.Port);
    }

    public void StartFreeRoamAirCraft()
    {
        SinglePlayerManager.Instance.StartGame(currentmode, MapSelection.AircraftCarrier);
    }

    public void StartFreeRoamFarm()
    {
        SinglePlayerManager.Instance.StartGame(currentmode, MapSelection.Farm);
    }

    public void StartFreeRoamTown()
    {
        SinglePlayerManager.Instance.StartGame(currentmode, MapSelection.Town);
    }

    public void Refresh()
    {
        
    }
}
