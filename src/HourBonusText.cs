/*
 * Keeps labelText showing a minutes:seconds countdown to the hourly bonus, recomputed once per
 * second while enabled. It splits the current time and the saved last-login string into fields and
 * compares them by index. Outside that window the text reads "Collect Hourly Bonus".
 */
using UnityEngine;

public class HourBonusText : MonoBehaviour
{
    public string labelText = "Hour Bonus Available In 00:00";

    void OnEnable()
    {
        updateText();

        // my hacky timmer to continualy update the visual count down over all game modes
        InvokeRepeating("updateText", 0f, 1f);
    }

    void OnDisable()
    {
        // Cancels by method name, so this string must match the one passed to InvokeRepeating.
        CancelInvoke("updateText");
    }

    void updateText()
    {
        string[] Date = System.DateTime.Now.ToString().Split('/', ':', ' ');
        string[] LastLoggedIn = SaveGameHandler.instance.GetLastLoginDate().Split('/', ':', ' ');



        // Fields 0 to 2 must match, then either field 3 is equal or it is one higher with the
        // last-login field 4 not yet reached; e.g. 10:30 and now 11:15 gives 10 + 1 = 11 and 30 >=
        // 15.
        if (LastLoggedIn[0] == Date[0] && LastLoggedIn[1] == Date[1] && LastLoggedIn[2] == Date[2] && (LastLoggedIn[3] == Date[3] || (int.Parse(LastLoggedIn[4]) >= int.Parse(Date[4]) && int.Parse(LastLoggedIn[3]) + 1 == int.Parse(Date[3]))))
        {
            int min = 0;
            if (LastLoggedIn[3] == Date[3])
            {
                // In the same hour 59 is added: last 10:30, now 10:45:20 gives 59 + (30 - 45) = 44
                // and 59 - 20 = 39, so "44:39".
                min = 59;
            }

            if (59 - int.Parse(Date[5]) >= 10)
            {
                labelText = "Hour Bonus Available In " + (min + (int.Parse(LastLoggedIn[4]) - int.Parse(Date[4]))) + ":" + (59 - int.Parse(Date[5]));
            }
            else
            {
                // Seconds under 10 get a leading zero, e.g. 5 becomes ":05"; minutes are never
                // padded.
                labelText = "Hour Bonus Available In " + (min + (int.Parse(LastLoggedIn[4]) - int.Parse(Date[4]))) + ":0" + (59 - int.Parse(Date[5]));
            }
        }
        else
        {
            labelText = "Collect Hourly Bonus";
        }
    }
}
