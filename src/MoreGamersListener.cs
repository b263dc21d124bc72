/*
 * Keeps one persistent listener for MoreGamers banners: the first instance survives scene loads
 * and any later copy destroys its own object. While enabled it subscribes to the banner events. A
 * received banner's image and click URL are stored and passed to the IASHolder last assigned to
 * the static hold field.
 */
using UnityEngine;

using System;

using MG;
using MG.Events;
using MG.Utils;

public class MoreGamersListener : MonoBehaviour
{
    [SerializeField]
    private bool m_debug  = false;
    
    private string m_URLToOpen;
	private Texture2D m_bannerTexture;
    public static IASHolder hold;

    private static bool instanceCreated = false;

    void Awake( )
    {
        // The static flag is never cleared here, so only the first instance is kept.
        if ( instanceCreated )
        {
            Destroy ( this.gameObject );
		
            return;
        }

        DontDestroyOnLoad ( this.gameObject );
		
        instanceCreated = true;
		
		m_URLToOpen = null;
		m_bannerTexture = null;
    }

    void OnEnable( )
    {
        MoreGamers.OnBannerReceived += OnBannerReceivedHandler;
        MoreGamers.OnBannerFailedToLoad += OnBannerFailedToLoadHandler;
    }

    /// <summary>
    /// Unsubscribing mirrors OnEnable, so a disabled or destroyed listener receives no events.
    /// </summary>
    void OnDisable( )
    {
        MoreGamers.OnBannerReceived -= OnBannerReceivedHandler;
        MoreGamers.OnBannerFailedToLoad -= OnBannerFailedToLoadHandler;
    }

    void OnGUI( )
    {
    }

    // Receives banners including banner information and banner image
    // Sets m_URLToOpen to banner URL and m_bannerTexture to banner image
    void OnBannerReceivedHandler( System.Object sender, EventBannerArgs args )
    {
        if ( m_debug )
        {
            Debug.Log( "Banner received: " + args.ClickURL );
        }
        
        m_URLToOpen = args.ClickURL;
		m_bannerTexture = args.Image;
        // Unity's object check also treats a destroyed IASHolder as absent.
        if (hold)
            hold.GiveAd(m_bannerTexture, m_URLToOpen);
    }
    void OnBannerFailedToLoadHandler(System.Object sender, EventArgs args)
    {
        if (m_debug)
        {
            Debug.Log("Banner failed to load");
        }
    }
}
