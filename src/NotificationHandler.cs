/*
 * Receives push notifications through OneSignal, credits any bonus they carry, shows them in the
 * main UI, and can schedule a delayed bonus notice for this device. If a notification arrives
 * while a scene other than level 1 is loaded, HandleNotification stores it in static fields and
 * sets ShowOnNextLoad. Start or OnLevelWasLoaded then replays it 0.2 seconds after level 1 loads.
 * Instance is set in Awake so other code can reach the latest component.
 */
using UnityEngine;
using System.Collections.Generic;

public class NotificationHandler : MonoBehaviour{

    public static NotificationHandler Instance = null;
    /// <summary>
    /// These statics outlive scene loads, so a notification cached in one scene can be replayed by
    /// the instance living in level 1.
    /// </summary>
    public static bool ShowOnNextLoad = false;
    public static string messageCached;
    public static Dictionary<string, object> additionalDataCached;

    /// <summary>
    /// Stays "non" until IdsAvailable stores the OneSignal user ID; SendBounusNotice targets
    /// whatever value it holds.
    /// </summary>
    public string NoteID = "non";
    public string pushToken = "non";

    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        if (ShowOnNextLoad)
        {
            // The flag is cleared at once so that Start and OnLevelWasLoaded do not both replay
            // the same cached notification.
            Invoke("InvokeNotification", 0.2f);
            ShowOnNextLoad = false;
        }

        // Registers HandleNotification as the receive callback, then requests the device IDs,
        // which arrive in IdsAvailable.
        OneSignal.Init("YOUR_ONESIGNAL_APP_ID", "YOUR_GOOGLE_PROJECT_NUMBER", HandleNotification);
        OneSignal.GetIdsAvailable(IdsAvailable);
    }


    void OnLevelWasLoaded(int level)
    {
        if (level == 1)
        {
            if (ShowOnNextLoad)
            {
                Invoke("InvokeNotification", 0.2f);
                ShowOnNextLoad = false;
            }
        }
    }

    public void InvokeNotification()
    {
        HandleNotification(messageCached, additionalDataCached, false);
    }


    /// <summary>
    /// The pushToken parameter shadows the field and is not stored, so the field keeps "non".
    /// </summary>
    void IdsAvailable(string userID, string pushToken)
    {
        NoteID = userID;
    }

    /// <summary>
    /// Sends only when the saved "Notifications" preference is exactly "Enabled". send_after is the
    /// current UTC time plus time minutes in the "U" pattern, so the default 60 schedules the
    /// notice one hour ahead.
    /// </summary>
    public void SendBounusNotice(int time = 60, string msg = "Your Bonus Coins are Ready")
    {
        if (PlayerPrefs.GetString("Notifications") == "Enabled")
        {
            var notificationContent = new Dictionary<string, object>();
            notificationContent["contents"] = new Dictionary<string, string>() { { "en", msg } };
            notificationContent["include_player_ids"] = new List<string>() { NoteID };
            notificationContent["send_after"] = System.DateTime.Now.ToUniversalTime().AddMinutes(time).ToString("U");
            OneSignal.PostNotification(notificationContent);
        }
    }




    /// <summary>
    /// With isActive false the note is shown at once, but only for a non-null additionalData; a
    /// null payload shows nothing. With isActive true it recurses with false when level 1 is
    /// loaded, and otherwise caches the note for replay.
    /// </summary>
    public void HandleNotification(string message, Dictionary<string, object> additionalData, bool isActive)
    {
        if (!isActive)
        {
            if (additionalData != null)
            {
                string msg = string.Empty;

                // A "message" entry in the payload takes precedence over the message argument.
                if (additionalData.ContainsKey("message"))
                {
                    msg = additionalData["message"].ToString();
                }
                else
                {
                    msg = message;
                }


                if (additionalData.ContainsKey("bonusCredits"))
                {
                    // A payload value of "50" deposits 50 credits and labels the note "50 bonus
                    // credits"; Convert.ToInt32 throws on a non-numeric value before anything is
                    // shown.
                    CurrencyManager.Instance.Deposit(System.Convert.ToInt32(additionalData["bonusCredits"]));
                    MainUIControler.Instance.ShowPushNote(msg, true, additionalData["bonusCredits"].ToString() + " bonus credits");
                }
                else
                {
                    MainUIControler.Instance.ShowPushNote(msg, false, string.Empty);
                }
            }
        }
        else
        {
            if (Application.loadedLevel == 1)
            {
                HandleNotification(message, additionalData, false);
            }
            else
            {
                ShowOnNextLoad = true;
                messageCached = message;
                additionalDataCached = additionalData;
            }
        }
    }
}
