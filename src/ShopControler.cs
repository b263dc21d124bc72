/*
 * Builds and shows the in-app purchase list, offers a rewarded video ad and grants an hourly
 * bonus. Open activates the panel, initialises ads for the current platform and starts SetUpIaps.
 * That coroutine fills Iaps with one button per item from getPre or getFree, but only when the
 * list is empty. Close destroys those buttons and empties the list so the next Open rebuilds it,
 * while Refresh updates the existing buttons in place. Item positions are fixed: index 0 is the
 * premium unlock, 2 the current boost tier and 3 the all-boost item, and the ownership marking
 * relies on this.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.Advertisements;

public class ShopControler : MonoBehaviour
{

    /// <summary>
    /// Buttons created by SetUpIaps, kept in the same order as the item array; an empty list means
    /// the shop has not been built since the last Close.
    /// </summary>
    [SerializeField]
    private List<IAPMenuButton> Iaps;

    [SerializeField]
    private IAPMenuButton IapPrefab;

    [SerializeField]
    private UIGrid Grid;

    [SerializeField]
    private UIScrollView View;

    [SerializeField]
    private UILabel AddResult;


    public void Open()
    {
        gameObject.SetActive(true);

        AddResult.text = string.Empty;

        // Only Android, iPhone and the Windows editor initialise ads, and the editor reuses the
        // Android game ID; other platforms skip initialisation.
        if (Advertisement.isSupported)
        {
            if (Application.platform == RuntimePlatform.Android)
            {
                Advertisement.Initialize("YOUR_UNITY_ADS_GAME_ID_A");
            }
            else if (Application.platform == RuntimePlatform.IPhonePlayer)
            {
                Advertisement.Initialize("YOUR_UNITY_ADS_GAME_ID_B");
            }
            else if (Application.platform == RuntimePlatform.WindowsEditor)
            {
                Advertisement.Initialize("YOUR_UNITY_ADS_GAME_ID_A");
            }
        }

        

        StartCoroutine(SetUpIaps());

    }


    public IEnumerator SetUpIaps()
    {

        // Building only when the list is empty stops a second Open without a Close from adding
        // duplicate buttons.
        if (Iaps.Count == 0)
        {
            View.ResetPosition();

            PurchasableItem[] items;

            if (ControlScript.Instance.premiumVersion)
            {
                items = getPre();
            }
            else
            {
                items = getFree();
            }


            foreach (PurchasableItem i in items)
            {
                // Each new button is parented to the grid and its local scale is reset to 1 before
                // the grid lays it out.
                IAPMenuButton button = Instantiate(IapPrefab) as IAPMenuButton;
                button.Set(i);
                button.transform.parent = Grid.transform;
                button.transform.localScale = new Vector3(1, 1, 1);
                
                Iaps.Add(button);
                Grid.Reposition();
                View.ResetPosition();

            }

            // Premium owners see the premium unlock marked owned. Boost level 4 marks both the
            // boost-tier item and the all-boost item owned.
            if (ControlScript.Instance.unlockedPremiumVersion || ControlScript.Instance.premiumVersion)
            {
                Iaps[0].Own();
            }

            if (SaveGameHandler.instance.GetBoostLevel() == 4)
            {
                Iaps[2].Own();
                Iaps[3].Own();
            }
        }
        else
        {
            yield return new WaitForEndOfFrame();
        }
        // Both branches reach this point, so the grid and scroll view are always repositioned one
        // frame later, and the coroutine ends after one more frame.
        yield return new WaitForEndOfFrame();
        Grid.Reposition();
        View.ResetPosition();
        yield return new WaitForEndOfFrame();
    }

    /// <summary>
    /// Does nothing while the shop is unbuilt; otherwise it refreshes every button and then
    /// reapplies the same ownership marks as SetUpIaps.
    /// </summary>
    public void Refresh()
    {
        if (Iaps.Count != 0)
        {
            foreach (IAPMenuButton b in Iaps)
            {
                b.Refresh();
            }


            if (ControlScript.Instance.unlockedPremiumVersion || ControlScript.Instance.premiumVersion)
            {
                Iaps[0].Own();
            }

            if (SaveGameHandler.instance.GetBoostLevel() == 4)
            {
                Iaps[2].Own();
                Iaps[3].Own();
            }
        }
    }


    /// <summary>
    /// Returns seven free-version items. Boost levels 0, 1 and 2 pick the first three boost tiers,
    /// and any other level, including 4 or a negative value, picks the fourth.
    /// </summary>
    PurchasableItem[] getFree()
    {
        PurchasableItem[] temp = new PurchasableItem[5 + 2];
        temp[0] = Unibiller.GetPurchasableItemById("com.fog.unlockpremiumfree");
        temp[1] = Unibiller.GetPurchasableItemById("com.fog.unlockallfree");

        switch (SaveGameHandler.instance.GetBoostLevel())
        {
            case 0:
                temp[2] = Unibiller.GetPurchasableItemById("com.fog.boost1free");
                break;
            case 1:
                temp[2] = Unibiller.GetPurchasableItemById("com.fog.boost2free");
                break;
            case 2:
                temp[2] = Unibiller.GetPurchasableItemById("com.fog.boost3free");
                break;
            default:
                temp[2] = Unibiller.GetPurchasableItemById("com.fog.boost4free");
                break;
        }
        temp[3] = Unibiller.GetPurchasableItemById("com.fog.allboostfree");
        temp[4] = Unibiller.GetPurchasableItemById("com.fog.500creditsfree");
        temp[5] = Unibiller.GetPurchasableItemById("com.fog.2000creditsfree");
        temp[6] = Unibiller.GetPurchasableItemById("com.fog.5000creditsfree");


        return temp;
    }

    /// <summary>
    /// Same seven-slot layout as getFree but with the premium-version IDs; slot 0 uses the same ID
    /// in both lists.
    /// </summary>
    PurchasableItem[] getPre()
    {
        PurchasableItem[] temp = new PurchasableItem[5 + 2];
        temp[0] = Unibiller.GetPurchasableItemById("com.fog.unlockpremiumfree");
        temp[1] = Unibiller.GetPurchasableItemById("com.fog.unlockall");

        switch (SaveGameHandler.instance.GetBoostLevel())
        {
            case 0:
                temp[2] = Unibiller.GetPurchasableItemById("com.fog.boost1");
                break;
            case 1:
                temp[2] = Unibiller.GetPurchasableItemById("com.fog.boost2");
                break;
            case 2:
                temp[2] = Unibiller.GetPurchasableItemById("com.fog.boost3");
                break;
            default:
                temp[2] = Unibiller.GetPurchasableItemById("com.fog.boost4");
                break;
        }
        temp[3] = Unibiller.GetPurchasableItemById("com.fog.allboost");
        temp[4] = Unibiller.GetPurchasableItemById("com.fog.500credits");
        temp[5] = Unibiller.GetPurchasableItemById("com.fog.2000credits");
        temp[6] = Unibiller.GetPurchasableItemById("com.fog.5000credits");

        return temp;
    }


    /// <summary>
    /// Destroys every button's GameObject and replaces the list with a new empty one, which is what
    /// lets the next Open rebuild the shop.
    /// </summary>
    public void Close()
    {
        gameObject.SetActive(false);

        if (Iaps.Count != 0)
        {

            for (int x = 0; x < Iaps.Count; x++)
            {
                Destroy(Iaps[x].gameObject);
            }

            Iaps = null;
            Iaps = new List<IAPMenuButton>();

        }
    }


    /// <summary>
    /// Sets ShowingAdvert while an ad plays, and videoCallback clears it for every result. When no
    /// ad is ready, only the result label changes.
    /// </summary>
    public void ShowVideoAd()
    {

        if (Advertisement.IsReady())
        {
            ShowOptions options = new ShowOptions();
            options.resultCallback += videoCallback;
            PhotonController.Instance.ShowingAdvert = true;
            Advertisement.Show(null, options);
        }
        else
        {
            AddResult.text = "Video Error";
        }

    }

    /// <summary>
    /// Gives 10 via hourBonus at most once per clock hour, by comparing the fetched time with the
    /// saved last-login string. Both strings are split on '/', ':' and ' ', and fields 0 to 2 are
    /// compared as the date, 3 as the hour and 4 as the minute.
    /// </summary>
    public void collectHourBonus()
    {
        string sysTime = CurrencyManager.GetNistTime().ToString();

        // A time string shorter than 15 or longer than 22 characters is treated as a failed fetch,
        // and no bonus is given.
        if (sysTime.Length > 22 || sysTime.Length < 15)
        {
            Debug.LogError("Getting Nist Time Failed, don't give hourly bonus.");
            return;
        }

        string[] systemFields = sysTime.Split(new char[] { '/', ':', ' ' });
        string[] savedFields = SaveGameHandler.instance.GetLastLoginDate().Split(new char[] { '/', ':', ' ' });

        // Blocked on the same date when the hour matches, or when the saved hour is exactly one
        // less and the saved minute is at least the current one. Example: saved 10:30 blocks 11:20
        // and 11:30, while 11:31 and 12:05 are granted.
        if (savedFields[0] == systemFields[0] && savedFields[1] == systemFields[1] && savedFields[2] == systemFields[2] && (savedFields[3] == systemFields[3] || int.Parse(savedFields[4]) >= int.Parse(systemFields[4]) && int.Parse(savedFields[3]) + 1 == int.Parse(systemFields[3])))
        {
            string reason = string.Empty;

            if (savedFields[3] == systemFields[3])
            {
                reason = "Same hour on save and system.";
            }
            else if (int.Parse(savedFields[4]) >= int.Parse(systemFields[4]))
            {
                reason = "Saved minute [" + savedFields[4] + "] >= System Minute [" + systemFields[4] + "]";
            }

            DB.Log(DB.Welvavel, "Hour Bonus Not Available: " + reason);

            return;
        }

        // The new time is saved before crediting, so it becomes the base for the next check.
        SaveGameHandler.instance.SetLastLoginDate(sysTime);
        CurrencyManager.Instance.hourBonus(10);
        DB.Log(DB.Welvavel, "Hour Bonus Collected");
        return;
    }

    /// <summary>
    /// Only Finished deposits anything (15 credits); Failed and Skipped just set the label.
    /// </summary>
    public void videoCallback(ShowResult videoResult)
    {
        if (videoResult == ShowResult.Failed)
        {
            AddResult.text = "Video failed";
        }
        else if (videoResult == ShowResult.Skipped)
        {
            AddResult.text = "Video skipped!";
        }
        else if (videoResult == ShowResult.Finished)
        {
            AddResult.text = "+15 bonus credits!";
            CurrencyManager.Instance.Deposit(15);
        }

        PhotonController.Instance.ShowingAdvert = false;
    }

}
