/*
 * Plays an unlock notice for queued achievements as a fixed-step sequence of fades and slider
 * moves. The queue methods add an achievement by name and call playNext, which fills the labels
 * from the first queued entry and starts the Trophy phase. FixedUpdate then advances one phase at
 * a time until Done removes that entry and starts the next. When the queue is empty, ClearUp
 * destroys the popup and notifies the notification panel.
 */
using UnityEngine;
using System.Collections.Generic;

public class AchievementPopupAnimation : MonoBehaviour {

    enum Phase
    {
        Trophy,
        Stretch,
        AchievementUnlocked,
        ShowDescription,
        StretchBack,
        FadeOut,
        Done,
        Wait,
    }

    [SerializeField] private UISprite Trophy;

    [SerializeField] private UILabel AchievementUnlockedLabel;
    [SerializeField] private UILabel Title;
    [SerializeField] private UILabel Description;
	[SerializeField] private UISlider MainSlider;
	[SerializeField] private UISprite CoinTexture;
	[SerializeField] private UILabel Reward;

    /// <summary>
    /// Wait has no case in FixedUpdate, so the popup stays still until playNext sets Trophy.
    /// </summary>
    private Phase CurrentPhase = Phase.Wait;
	private float timer;
	private Color tempColor = new Color();

    /// <summary>
    /// Used as a queue keyed by achievement name. Add throws ArgumentException if an achievement
    /// with the same name is queued while it is still present.
    /// </summary>
    private Dictionary<string, Achievement> AchievementQueue = new Dictionary<string, Achievement>();

    private NotificationPannel Pannel;




    // Use this for initialization
    void Start () {}

    /// <summary>
    /// Stores the panel that ClearUp notifies. ClearUp relies on this being set before the queue
    /// empties.
    /// </summary>
    public void QueueNewAchievement(Achievement achievement, NotificationPannel pan)
    {
        Pannel = pan;
        QueueNewAchievement(achievement, true);
    }

    public void QueueNewAchievement(Achievement achievement, bool playnow = true)
    {
        if(AchievementQueue == null)
        {
            AchievementQueue = new Dictionary<string, Achievement>();
        }
        // Achievements with an empty name are not queued, but playNext still runs.
        if (achievement.Name != string.Empty)
            AchievementQueue.Add(achievement.Name, achievement);

        playNext(playnow);
    }  

    void RemoveAchievement(string achievementName)
    {
        AchievementQueue.Remove(achievementName);
        playNext(true);
    }

    void ClearUp()
    {
        if (AchievementQueue.Count == 0)
        {
            Destroy(gameObject);
            // Destroy takes effect at the end of the frame, so the panel is still notified during
            // this call.
            Pannel.AchievementDone();
        }
        else
        {
            playNext(true);
        }
    }
    /// <summary>
    /// Restarts the phase sequence on the first entry the dictionary enumerates, unless playnow is
    /// false: that notice waits for the one playing. An empty queue waits and schedules ClearUp
    /// after half a second.
    /// </summary>
    public void playNext(bool playnow = true)
    {
		if(AchievementQueue.Count == 0)
		{
			CurrentPhase = Phase.Wait;
			Invoke("ClearUp", 0.5f);
			return;
		}
        if (!playnow) return;
        CurrentPhase = Phase.Trophy;

        foreach(KeyValuePair<string, Achievement> entry in AchievementQueue)
        {
            SetupPopupInfo(entry.Value);
            break;
        }
    }

    public void SetupPopupInfo(Achievement achievement)
    {
        Title.text = achievement.Name;
        Description.text = achievement.Description;

		// A reward of 25 shows as 25 with cr on a second line.
		Reward.text = "" + achievement.Reward + "\ncr";
    }

    public void SetupPopupInfo(string title, string description, string reward)
    {        
    }


    /// <summary>
    /// Runs on Unity's fixed timestep, where Time.deltaTime returns the fixed step, so the rates
    /// below are per second. Fades at 1.5 take about 0.67 s and slider moves at 4 take about 0.25
    /// s.
    /// </summary>
    void FixedUpdate()
    {
        switch (CurrentPhase)
        {
            case Phase.Trophy:
                if (Trophy.color.a < 1)
                {
                    tempColor = Trophy.color;
					tempColor.a +=  1.5f * Time.deltaTime; 
                    Trophy.color = tempColor;
                }
                else
                {
                    CurrentPhase = Phase.Stretch;
					
					// Pauses 0.5 s before the slider stretches.
					timer = 0.5f;
                }
                break;

            case Phase.Stretch:
                if(timer > 0)
                {
                    timer -= Time.deltaTime;
                }
				else if(MainSlider.value < 1)
                {
                    MainSlider.value += 4.0f * Time.deltaTime;
                }
                else
                {
                    CurrentPhase = Phase.AchievementUnlocked;
                    // A zero timer lets the label start fading in on the next step with no pause.
                    timer = 0;
                }
                break;

            case Phase.AchievementUnlocked:
                if(timer > 0)
                {
                    timer -= Time.deltaTime;
                }
                else if(AchievementUnlockedLabel.alpha < 1)
                {
                    AchievementUnlockedLabel.alpha += 1.5f * Time.deltaTime;
                }
                else
                {
                    CurrentPhase = Phase.ShowDescription;
                    // The label holds for 1.5 s, then fades out before the title fades in.
                    timer = 1.5f;
                }
                break;

            case Phase.ShowDescription:
                if(timer > 0)
                {
                    timer -= Time.deltaTime;
                }
                else if(AchievementUnlockedLabel.alpha > 0)
                {
                    AchievementUnlockedLabel.alpha -= 1.5f * Time.deltaTime;
                }
				else if(Title.alpha < 1)
				{
					Title.alpha += 1.5f * Time.deltaTime;
					// Description, reward and coin copy the title's alpha so all four fade as one.
					Description.alpha = Title.alpha;
					Reward.alpha = Title.alpha;
					
					tempColor = CoinTexture.color;
					tempColor.a = Title.alpha;
					CoinTexture.color = tempColor;
				}
                else
                {
                    CurrentPhase = Phase.StretchBack;
                    // The details stay fully visible for 4 s before fading.
                    timer = 4.0f;
                }
                break;

            case Phase.StretchBack:
				if(timer > 0)
				{
				    timer -= Time.deltaTime;
				}
                else if (Title.alpha > 0)
                {
                    Title.alpha -= 1.5f * Time.deltaTime;
                    Description.alpha = Title.alpha;
					Reward.alpha = Title.alpha;
					
					tempColor = CoinTexture.color;
					tempColor.a = Title.alpha;
					CoinTexture.color = tempColor;
                }
               
                else if (MainSlider.value > 0)
                {
                    MainSlider.value -= 4.0f * Time.deltaTime;
                }
                
                else
                {
					CurrentPhase = Phase.FadeOut;
					timer = 0.5f;
                }
                break;

            case Phase.FadeOut:
				if(timer > 0)
				{
					timer -= Time.deltaTime;
				}
				else if(Trophy.color.a > 0)
                {
                    tempColor = Trophy.color;
                    // This fade runs faster, at 2 per second. It ends at or below zero alpha, the
                    // value the next Trophy phase fades up from.
                    tempColor.a -= 2 * Time.deltaTime;
                    Trophy.color = tempColor;
                }
                else
                {
                    CurrentPhase = Phase.Done;
                }
                break;

            case Phase.Done:
                // Title.text holds the achievement name set by SetupPopupInfo, which matches its
                // queue key. RemoveAchievement calls playNext, which moves the phase off Done, so
                // this runs once per notice.
                RemoveAchievement(Title.text);
                break;
        }
    }
}
