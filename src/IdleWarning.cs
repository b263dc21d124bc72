/*
 * Counts down ten seconds while enabled and shows the whole seconds left on the main UI. Any key
 * press cancels the countdown and reports -1, and running out kicks the player through the Photon
 * controller.
 */
using UnityEngine;

public class IdleWarning : MonoBehaviour {

    float countdownTimer = 10;

    void OnEnable()
    {
        countdownTimer = 10;
    }

    public void StartCoundown()
    {
        countdownTimer = 10;
        this.enabled = true;
        MainUIControler.Instance.UpdateKickTimmer((int)countdownTimer);
    }

	// Update is called once per frame
	void Update () {
        countdownTimer -= Time.deltaTime;
        MainUIControler.Instance.UpdateKickTimmer((int)countdownTimer);

        // The int cast truncates, so the display shows 0 during the last second before the kick.
        if(countdownTimer < 0)
        {
            KickPlayer();
        }

        if(Input.anyKeyDown)
        {
            CancelCountdown();
        }
	}

    public void CancelCountdown()
    {
        this.enabled = false;
        MainUIControler.Instance.UpdateKickTimmer(-1);
    }


    public void KickPlayer()
    {
        CancelCountdown();
        PhotonController.Instance.KickPlayer();
    }

   

}
