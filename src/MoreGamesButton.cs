/*
 * Two button handlers open external pages: OpenStore opens a Windows Store publisher listing and
 * OpenSite opens a mobile website.
 */
using UnityEngine;

public class MoreGamesButton : MonoBehaviour
{
    public enum Platforms { GooglePlay, Amazon, iTunes, WebPlayer, WindowsPhone};

    public Platforms Platform;

    public void OpenStore()
    {
        Application.OpenURL("ms-windows-store:Publisher?name=Sample%20Publisher");
    }

    public void OpenSite()
    {
        Application.OpenURL("http://m.studio.example");
    }

}
