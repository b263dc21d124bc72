using UnityEngine;

/// <summary>
/// A star of a multiplayer Stars round: the local player's car reaching it tells every client that
/// this player collected it.
/// </summary>
public class PunStarCoin : MonoBehaviour
{
	void OnTriggerEnter(Collider trigger)
	{
		// Only the front collider of the local player's car counts, as SoloCoin checks in solo play.
		if (trigger.name != "frontcol" || trigger.transform.parent.parent.tag != "PlayerCar")
		{
			return;
		}
		PunStarMode mode = FindObjectOfType<PunStarMode>();
		mode.GetComponent<PhotonView>().RPC("CollectCoin", PhotonTargets.All, System.Array.IndexOf(mode.coins, gameObject), PhotonNetwork.player.ID);
	}
}
