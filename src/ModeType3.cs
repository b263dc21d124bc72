using UnityEngine;

/// <summary>
/// The match's component on the mode's PhotonView: the view's owner (the master client) starts
/// the round for every client after startDelay seconds, and gameHasStarted turns true.
/// </summary>
public class ModeType3 : Photon.MonoBehaviour
{
	public bool gameHasStarted;
	public float startDelay = 3f;

	void Start()
	{
		if (photonView.isMine)
		{
			Invoke("StartRound", startDelay);
		}
	}

	void StartRound()
	{
		photonView.RPC("RoundStarted", PhotonTargets.AllBuffered);
	}

	[PunRPC]
	void RoundStarted()
	{
		gameHasStarted = true;
	}
}
