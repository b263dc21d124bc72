/*
 * Shows a banner on a UI texture and opens its link when clicked, unless a premium flag is set, in
 * which case the object hides itself. While no banner is held it requests one every three seconds
 * and registers itself as the listener's target. GiveAd stores the received image and link, which
 * stops the requests.
 */
using UnityEngine;

public class IASHolder : MonoBehaviour {
    public UITexture texture;
    public bool haveadd = false;
    float time = 0;
    public bool refresh = false;
    string link = "http://www.studio.example";
	// Use this for initialization
	void Start () {
        if (ControlScript.Instance.premiumVersion || ControlScript.Instance.unlockedPremiumVersion)
        {
            haveadd = true;
            refresh = false;
            gameObject.SetActive(false);
            return;
        }
        else
        {
            // Setting the time 100 seconds back makes the first request fire on the first Update.
            time = Time.time - 100.0f;
        }
	}
	
	// Update is called once per frame
	void Update () {
        if (!haveadd && Time.time > time + 3.0f)
        {
            MoreGamersListener.hold = this;
            try
            {
                MG.Utils.Singleton<MoreGamers>.Instance.banner(MG.Enums.BannerSize.MEDIUM_RECT);
            }
            catch (System.Exception)
            {
                Debug.Log("No instance");
            }
            time = Time.time;
        }
	}
    public void RefreshAdd()
    {
        // Clearing haveadd after the request lets Update resume its periodic requests until a
        // banner arrives.
        if (refresh)
        {
            MoreGamersListener.hold = this;
            MG.Utils.Singleton<MoreGamers>.Instance.banner(MG.Enums.BannerSize.MEDIUM_RECT);
            time = Time.time;
            haveadd = false;
        }
    }
    public void GiveAd(Texture2D addvert, string target)
    {
        texture.mainTexture = addvert;
        link = target;
        haveadd = true;
        time = Time.time;
    }
    public void ToAdd()
    {
        Analytics.gua.sendEventHit("Internal Advertisements", Application.loadedLevelName, link);
        Application.OpenURL(link);
    }
}
