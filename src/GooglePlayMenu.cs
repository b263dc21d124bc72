/*
 * Shows the signed-in Google Play user's picture and name, and sends upload, download and log-out
 * through a MainUIControler confirmation dialog. Each public action only opens that dialog. The
 * private callback passed to it does the actual work. Upload and download first show a loading
 * message and then hand off to SaveGameHandler.
 */
using UnityEngine;

public class GooglePlayMenu : MonoBehaviour
{

    [SerializeField]
    UITexture PlayerIcon;
    [SerializeField]
    UILabel PlayerLable;

    public void Open()
    {
        // If the local user is not authenticated, the panel is not activated and its icon and name
        // keep whatever they held.
        if (Social.localUser.authenticated)
        {
            gameObject.SetActive(true);
            PlayerIcon.mainTexture = Social.localUser.image;
            PlayerLable.text = Social.localUser.userName;
        }
    }

    public void Close()
    {
        gameObject.SetActive(false);
    }

    public void UploadCloudSave()
    {
        MainUIControler.Instance.OpenConformation("This will Overwrite the current cloud save. THIS IS IRREVERSIBLE", UploadConfimed);
    }

    void UploadConfimed()
    {
        MainUIControler.Instance.OpenLoadingMessage("Uploading", "please wait");
        SaveGameHandler.instance.SaveToCloud(true);
    }

    public void DownloadCloudSave()
    {
        MainUIControler.Instance.OpenConformation("This will Overwrite your current save with the cloud version. THIS IS IRREVERSIBLE", DownloadConfimed);
    }

    void DownloadConfimed()
    {
        MainUIControler.Instance.OpenLoadingMessage("Downloading", "please wait");
        SaveGameHandler.instance.LoadFromCloud();
    }

    public void LogOut()
    {
        MainUIControler.Instance.OpenConformation("This will log you out of google play", LogOutConfirmed);
    }

    void LogOutConfirmed()
    {
        // After logout this panel and the confirmation note opened by LogOut are both closed.
        GooglePlayManager.Logout();
        Close();
        MainUIControler.Instance.CloseNote();
    }
}
