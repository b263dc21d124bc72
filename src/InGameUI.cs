/*
 * Drives the in-game HUD for solo and networked multiplayer modes: callers push timers, scores,
 * speed and boost, air time, ping and kick countdowns, and each method writes them into the
 * serialized labels, sliders and tweens. Open must run before setSpeed, because it fixes
 * ExtraBoostLimit from the saved boost level, and setSpeed switches on that value. Each SetUp
 * method calls Clear first, so text from a previous mode does not linger. Multiplayer data comes
 * from the passed BaseMode, RandomMatchmaker.Instance and PhotonNetwork.
 */
using UnityEngine;

// parses times
using System;

#pragma warning disable 618,168

public class InGameUI : MonoBehaviour
{
    #region FIELDS
    // mode
    [SerializeField]
    private UILabel ModeNameLabel;
    [SerializeField]
    private UILabel ModeTimerLabel;

    [SerializeField]
    private UILabel PingLable;

    [SerializeField]
    private UILabel PosLable;
    [SerializeField]
    private UILabel PlayerNumberLable;

    [SerializeField]
    private UILabel ScoreLabel;
    [SerializeField]
    private UILabel PlayerListLable;

    [SerializeField]
    private UILabel TitleLable;
    [SerializeField]
    private UILabel SubtitleLable;
    [SerializeField]
    private UILabel CountDownLable;
    [SerializeField]
    private UITweener CountDownTween;
    [SerializeField]
    private UILabel BodyLable;


    // bonus
    [SerializeField]
    private UILabel BonusLable;
    [SerializeField]
    private UITweener BonusTween;

    // Air
    [SerializeField]
    private UILabel AirTimeLable;
    [SerializeField]
    private UITweener AirTimeTween;
    [SerializeField]
    private UILabel AirBonusLable;

    //Joined
    [SerializeField]
    private UILabel JoinedLable;
    [SerializeField]
    private UITweener JoinedTween;

    // fps
    [SerializeField]
    private UILabel FpsLable;

    // Speed
    [SerializeField]
    private UILabel SpeedLable;

    // boost level
    [SerializeField]
    private UISlider BoostLevel;
    [SerializeField]
    private UISlider BoostLevelExtra;
    [SerializeField]
    private UISlider BoostLevelDebug;



    /// <summary>
    /// Open hands this instance to the control script through its gameUI field.
    /// </summary>
    [SerializeField]
    public GameUIControlScript UIControl;
    [SerializeField]
    private UILabel TimeBonusLable;
    [SerializeField]
    private UITweener TimeBonusTween;
    [SerializeField]
    private ScorePopup[] ScorePopupArray;

    /// <summary>
    /// Index of the next popup to reuse in ScorePopupArray; it wraps back to 0 after the last
    /// element.
    /// </summary>
    private int ScorePopupIterator;

    [SerializeField]
    private UILabel ScoreMenuTitleLable;
    [SerializeField]
    private UILabel ScoreMenuPosLable;
    [SerializeField]
    private UILabel ScoreMenuPLayersLable;
    [SerializeField]
    private UILabel ScoreMenuSocreLable;
    [SerializeField]
    private UILabel ScoreMenuScoreType;
    
    [SerializeField]
    private UIWidget ScoreMenuWidget;

    [SerializeField]
    private UIWidget PauseMenuWidget;

    [SerializeField]
    private UILabel KickTimmerLable;
    [SerializeField]
    private GameObject KickTimmerWidget;

    #endregion

    /// <summary>
    /// Share of the extra boost slider unlocked by the saved boost level: 0, 0.25, 0.5, 0.75 or 1.
    /// Set in Open and read by setSpeed as a string key.
    /// </summary>
    private float ExtraBoostLimit;

    public void Open()
    {
        UIControl.gameObject.SetActive(true);
        gameObject.SetActive(true);
        UIControl.gameUI = this;

        // Boost levels 1 to 4 map to quarters of the extra slider; any other value, including 0,
        // unlocks nothing.
        switch(SaveGameHandler.instance.GetBoostLevel() )
        {
            case 1:
                ExtraBoostLimit = 0.25f;
                break;  
            case 2:
                ExtraBoostLimit = 0.5f;
                break;  
            case 3:
                ExtraBoostLimit = 0.75f;
                break;  
            case 4:
                ExtraBoostLimit = 1f;
                break;
            default:
                ExtraBoostLimit = 0f;
                break;
        }

        // The extra slider starts filled to its cap until setSpeed writes a boost above its
        // threshold.
        BoostLevelExtra.value = ExtraBoostLimit;
    }

    public void Close()
    {
        // Labels are cleared before deactivating, and the score and pause widgets are hidden too,
        // so neither is open when the HUD is next shown.
        Clear();

        UIControl.Close();
        gameObject.SetActive(false);

        ScoreMenuWidget.gameObject.SetActive(false);

        PauseMenuWidget.gameObject.SetActive(false);
    }

    /// <summary>
    /// Empties the mode, score, message, air, joined and bonus labels and hides the kick timer and
    /// score menu; FPS, speed, boost sliders and the pause menu are left as they are.
    /// </summary>
    public void Clear()
    {
        ModeNameLabel.text = string.Empty;
        ModeTimerLabel.text = string.Empty;

        PingLable.text = string.Empty;

        PosLable.text = string.Empty;
        PlayerNumberLable.text = string.Empty;
        ScoreLabel.text = string.Empty;
        PlayerListLable.text = string.Empty;

        TitleLable.text = string.Empty;
        SubtitleLable.text = string.Empty;
        CountDownLable.text = string.Empty;
        BodyLable.text = string.Empty;

        BonusLable.text = string.Empty;

        AirTimeLable.text = string.Empty;
        AirBonusLable.text = string.Empty;

        JoinedLable.text = string.Empty;

        TimeBonusLable.text = string.Empty;

        KickTimmerWidget.SetActive(false);

        ScoreMenuWidget.gameObject.SetActive(false);
    }

    #region SINGLE PLAYER GAME MODES

    /// <summary>
    /// In PinballMode, timeLimit carries the number of tries rather than seconds; HighScore
    /// defaults to -1 and is printed as given for timed modes.
    /// </summary>
    public void SetUpSinglePlayerMode(SoloGameMode gameMode, string ModeName, float timeLimit = 60f, int HighScore = -1)
    {
        Clear();
        // show our feedback for singke player 'modes'
        ModeNameLabel.text = ModeName;
        // The selction of mode we are playing
        if (gameMode != SoloGameMode.FreeRoam && gameMode != SoloGameMode.PinballMode)
        {
            // Timed modes show minutes, seconds and hundredths.
            SetTime(timeLimit, true);

            // show our highscore
            ScoreLabel.text = "High Score: " + HighScore;
        }
        else if (gameMode == SoloGameMode.PinballMode)
        {
            ModeTimerLabel.text = "Tries left: " + timeLimit;
        }
        else
        {
            // Free roam shows neither a timer nor time bonus text.
            TimeBonusLable.text = string.Empty;
            ModeTimerLabel.text = string.Empty;
        }

        UIControl.Activate();
    }

    /// <summary>
    /// time is the remaining time, or the tries left in PinballMode. PlayerNumberLable is reused
    /// here for the score, prefixed by ScoreType.
    /// </summary>
    public void UpdateSoloModeUI(SoloGameMode soloGameMode, string ScoreType, float time, int Score)
    {
        if (soloGameMode != SoloGameMode.PinballMode)
        {
            SetTime(time, true);
        }
        else
        {
            ModeTimerLabel.text = "Tries left: " + time;
        }

        PlayerNumberLable.text = ScoreType + Score.ToString();

        
    }

    /// <summary>
    /// The tween is rewound on every call, so a second award replays the animation from the start.
    /// </summary>
    public void TimeAwarded(float time)
    {
        TimeBonusLable.text = "+" + time + "s";
        TimeBonusTween.ResetToBeginning();
        TimeBonusTween.PlayForward();
    }
    #endregion
#region Score Popups
    public void playScorePopUp(Transform positon, int score, Color col)
    {
        // Formats e.g. 50 as "+ 50" and forwards to the string overload.
        playScorePopUp(positon, "+ " + score, col);
    }

    public void playScorePopUp(Transform positon, string score, Color col)
    {
        // Popups are reused round-robin; with three popups the fourth call uses index 0 again. The
        // array needs at least one element.
        ScorePopupArray[ScorePopupIterator].TriggerScorePopup(positon, score);
        ScorePopupIterator++;
        if (ScorePopupIterator == ScorePopupArray.Length)
            ScorePopupIterator = 0;
    }
#endregion
    #region MULTI PLAYER GAME MODES
    public void SetUpMulti()
    {
        Clear();
        SubtitleLable.text = "Waiting For Players";

        // Unlike the solo setup, UIControl is activated with false here.
        UIControl.Activate(false);
    }

    public void SetUpMultiGameMode(BaseMode gameMode, bool inCountDown = true, float countdown = 10f)
    {
        Clear();

        // clear the player joined stuff
        JoinedTween.ResetToBeginning();  
        JoinedLable.text = string.Empty;
        // check if were cuurentl in the count down
        if (inCountDown)
        {
            ModeNameLabel.text = gameMode.ModeName;
            // Shown in whole seconds, so 9.6 displays "10".
            CountDownLable.text = countdown.ToString("0");
            TitleLable.text = "[FFFF00]Next Mode " + gameMode.ModeName + "[-]";
            SubtitleLable.text = "Starting in...";
            BodyLable.text = gameMode.GetGameTip();

            ModeTimerLabel.text = string.Empty;
        }
        else
            SubtitleLable.text = string.Empty;

        UIControl.ShowFireButton(gameMode.DeathMAtchMode,gameMode.ThisMode == ModeType.DeathmatchMode);

        // Invoked by method name with a 2 s delay; renaming StartMultiModeUI would stop "Go" from
        // appearing.
        if (gameMode.ModeActive)
        {
            //start
            Invoke("StartMultiModeUI", 2f);
        }
    }

    /// <summary>
    /// conferation that the game mode hsa began
    /// </summary>
    public void StartMultiModeUI()
    {
        TitleLable.text = string.Empty;
        SubtitleLable.text = string.Empty;
        BodyLable.text = string.Empty;

        //show goo
        CountDownLable.text = "Go";
        // ResetCountdown later rewinds this tween and clears the "Go" text.
        CountDownTween.PlayForward();
    }

    public void ResetCountdown()
    {
        // This matters because UpdateMultiModeUI will not write countdown numbers while the label
        // reads "Go".
        CountDownLable.text = string.Empty;
        CountDownTween.ResetToBeginning();
    }

    public void UpdateMultiModeUI(BaseMode gameMode, float time = 60)
    {
        if (gameMode.ModeActive)
        {
            // remove the subtitle
            SubtitleLable.text = string.Empty;

            SetTime(time, false);

            ModeNameLabel.text = gameMode.ModeName;

            PosLable.text = gameMode.GetLocalPosition();

            // Appends the room's player count, e.g. "/4" with four players.
            PlayerNumberLable.text = "/" + PhotonNetwork.playerList.Length;

            ScoreLabel.text = gameMode.GetPlayerScore();

            PlayerListLable.text = gameMode.GetTopScores();

            // Below 5.5 s the remaining whole seconds are shown as a countdown, and -1 leaves the
            // label unchanged; 4.6 shows "5", while 6.0 clears the label.
            if (time < 5.5f)
            {
                if (time != -1f)
                {
                    CountDownLable.text = time.ToString("0");
                }
            }
            else
            {
                CountDownLable.text = string.Empty;
            }
        }
        else
        {
            // just clamp the lowwst time
            if (time < 0f)
                time = 0f;

            // because of the way the powerups is ordered we can't say that its in the count down based on mode
            if (CountDownLable.text != "Go")
            {
                CountDownLable.text = time.ToString("0");
            }
        }
    }

    #endregion
    #region SHARED MODE METHODS
    /// <summary>
    /// Opens our Menu
    /// </summary>
    public void OpenQuit()
    {
        // ClickedQuit is passed as the confirm callback and forwards to UIControl.
        MainUIControler.Instance.OpenQuit(ClickedQuit);
    }

    public void ClickedQuit()
    {
        UIControl.ClickedQuit();
    }

    /// <summary>
    /// Splits the boost value across two sliders. Below a threshold tied to ExtraBoostLimit, the
    /// main slider fills as boost divided by that threshold. Above it the main slider is full and
    /// the extra slider gets boost * limit - (1 - boost). With no extra limit the main slider shows
    /// boost directly.
    /// </summary>
    public void setSpeed(string Speed,float boost)
    {
        SpeedLable.text = Speed;

        // The limit is matched as an invariant-culture string, so 0.25f gives "0.25" and 1f gives
        // "1"; 0 falls to the default case.
        switch(ExtraBoostLimit.ToString(System.Globalization.CultureInfo.InvariantCulture))
        {
            case "0.25":
                // how much it is on
                if(boost > 0.8f)
                {
                    // At limit 0.25, boost 0.9 gives 0.225 - 0.1 = 0.125, and boost 1 gives
                    // exactly 0.25, matching the cap set in Open.
                    BoostLevelExtra.value = boost*0.25f - (1f - boost);
                    BoostLevel.value = 1f;
                }
                else
                {
                    // boost - (boost - 0.8) reduces to 0.8, so this is boost / 0.8: boost 0.4
                    // fills half the main slider.
                    BoostLevel.value =boost/(boost - (boost-0.8f));
                }
                break; 
            case "0.5":
                if (boost > 0.66f)
                {
                    BoostLevelExtra.value = boost * 0.5f - (1f - boost);
                    BoostLevel.value = 1f;
                }
                else
                {
                    // Reduces to boost / 0.66, following the same pattern as the other cases.
                    BoostLevel.value = boost / (boost - (boost - 0.66f));
                }
                break;  
            case "0.75":
                if (boost > 0.57f)
                {
                    BoostLevelExtra.value = boost * 0.75f - (1f - boost);
                    BoostLevel.value = 1f;
                }
                else
                {
                    BoostLevel.value = boost / (boost - (boost - 0.57f));
                }
                break; 
            case "1":
                if (boost > 0.5f)
                {
                    // At limit 1, boost 0.75 gives 0.75 - 0.25 = 0.5 on the extra slider.
                    BoostLevelExtra.value = boost * 1f - (1f - boost);
                    BoostLevel.value = 1f;
                }
                else
                {
                    BoostLevel.value = boost / (boost - (boost - 0.5f));
                }
                break;
            default:
                BoostLevel.value = boost;
                break;
        }
            

    }

    public void SetTime(float time, bool showMill = false)
    {
        // translate the time to min:sec:miLsec
        if (showMill)
        {
            // Two-digit minutes and seconds, then hundredths, joined by tab-padded colons: 75.5 s
            // gives 01, 15 and 50. TimeSpan.Minutes drops whole hours, so 3700 s shows minutes 01.
            ModeTimerLabel.text =
              System.TimeSpan.FromSeconds(time).Minutes.ToString("D2") + "\t\t:" +
              System.TimeSpan.FromSeconds(time).Seconds.ToString("D2") + "\t\t:" +
              Mathf.Floor(System.TimeSpan.FromSeconds(time).Milliseconds * .1f).ToString("F0");
        }
        else
        {
            // updte our clock to go down
            if (time > 0)
            {
                // 125.7 s gives 2 minutes and floor(5.7) = 5 seconds, shown as "2:05".
                int minutes = Mathf.FloorToInt(time / 60F);
                int seconds = Mathf.FloorToInt(time - minutes * 60);
                ModeTimerLabel.text = string.Format("{0:0}:{1:00}", minutes, seconds);
            }
        }
    }

    public void OpenPauseMenu()
    {
        PauseMenuWidget.gameObject.SetActive(true);
    }

    /// <summary>
    /// Shows the call to the score menu button
    /// </summary>
    public void OpenScoreMenu()
    {
        // Labels are emptied first, so a menu opened while waiting shows no results from an
        // earlier round.
        ScoreMenuTitleLable.text = string.Empty;
        ScoreMenuPosLable.text = string.Empty;
        ScoreMenuPLayersLable.text = string.Empty;
        ScoreMenuSocreLable.text = string.Empty;

        ScoreMenuWidget.gameObject.SetActive(true);

        BaseMode mode = RandomMatchmaker.Instance.gameMode;
        ScoreMenuScoreType.text = mode.ScoreType;
        // play a game
        if (mode.ModeActive)
        {
            ScoreMenuTitleLable.text = mode.ModeName;
            // The mode fills the position, player and score labels itself.
            mode.OpenScore(ScoreMenuPosLable, ScoreMenuPLayersLable, ScoreMenuSocreLable);
        }
        else
        {
            ScoreMenuPLayersLable.text = "Waiting for round to start";
        }
       
    }

    public void CloseScoreMenu()
    {
        ScoreMenuWidget.gameObject.SetActive(false);
        // The pause menu is hidden along with the score menu.
        PauseMenuWidget.gameObject.SetActive(false);
    }



    #endregion
    #region Bonuses

    public void SendUIMessage(string Message, float displaytime)
    {
        BonusLable.text = Message;

        // With a positive display time the tween plays once after that delay; otherwise only the
        // text changes and the tween is not restarted.
        if (displaytime > 0f)
        {
            BonusTween.style = UITweener.Style.Once;
            BonusTween.delay = displaytime;
            BonusTween.ResetToBeginning();
            BonusTween.PlayForward();
        }
    }
    #endregion

    #region Player Joined Notification

    public void PlayPlayerJoined(string playerName, bool joined,float time)
    {
        // joined picks the suffix, e.g. "P1" and true give "[b]Player -[-] P1 Joined"; time
        // becomes the tween delay.
        JoinedLable.text = "[b]Player -[-] " + playerName + (joined ? " Joined" : " Left");
        JoinedTween.delay = time;
        JoinedTween.ResetToBeginning();
        JoinedTween.PlayForward();
    }

    #endregion
    public void ShowGameOver()
    {
        CountDownLable.text = "Game Over";
    }

    #region fps updates
    public void UpdateFps(int fps)
    {
        string color = string.Empty;
        // 20 and above is white, 10 to 19 yellow, 9 and below red.
        if (fps > 19)
        {
            color = "[FFFFFF]";
        }
        else if (fps > 9)
        {
            color = "[FFFF00]";
        }
        else
        {
            color = "[FF0000]";
        }
        
        // update our fps for debbuing pourposes
        FpsLable.text = color + "FPS: " + fps.ToString("n0") + "[-]";


        // if we are in a room display our ping
        if (PhotonNetwork.inRoom)
        {
            // Ping under 100 ms is white, 100 to 199 yellow, 200 and over red; outside a room the
            // ping label keeps its last text.
            if (PhotonNetwork.GetPing() < 100)
            {
                color = "[FFFFFF]";
            }
            else if (PhotonNetwork.GetPing() < 200)
            {
                color = "[FFFF00]";
            }
            else
            {
                color = "[FF0000]";
            }
            PingLable.text = color + "Ping: " + PhotonNetwork.GetPing() + "[-]";
        } 
    }
    #endregion

    public void UpdateKickTimmer(int countdownTimer)
    {
        // -1 means no kick is pending and hides the widget; any other value shows it with that
        // number.
        if(countdownTimer != -1)
        {
            if (!KickTimmerWidget.activeSelf)
                KickTimmerWidget.SetActive(true);

            KickTimmerLable.text = countdownTimer.ToString("0");
        }
        else
        {
            KickTimmerWidget.SetActive(false);
        }
        
    }

    public void UpdateAirTimer(float Time, bool Crashed, int Combo, AirPhase CurrentPhase)
    {
        // FadeIn plays the air-time tween in reverse; a time of zero or less with no crash plays
        // it forward.
        if (CurrentPhase == AirPhase.FadeIn)
            AirTimeTween.PlayReverse();



        if( Crashed == true)
        {
            AirTimeLable.text = "Air Time:\nCrashed";
        }
        else if (Time > 0)
        {
            AirTimeLable.text = "Air Time:\n" + Time.ToString("n2") + "s";
            // The combo appears as e.g. "x3!" only above 1, otherwise the bonus label is emptied.
            if (Combo > 1)
            {
                AirBonusLable.text = "x" + Combo + "!";
            }
            else
            {
                AirBonusLable.text = string.Empty;
            }

            
        }
        else
        {
            AirTimeTween.PlayForward();
        }

        

        
    }

    public void UpdateInAirScore(float tempScore, float Multiplier, bool Crashed)
    {
        if (Crashed == true)
        {
            SubtitleLable.text = string.Empty;
        }
        else
        {
            // The score is truncated to an int and the multiplier appended unless it is 1; e.g.
            // 152.8 with multiplier 2 gives "152  x2".
            SubtitleLable.text = string.Empty + (int)tempScore;

            if (Multiplier != 1f)
            {
                SubtitleLable.text += "  x" + Multiplier;
            }
        }
    }
}
#pragma warning restore 618,168
