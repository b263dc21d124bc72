using UnityEngine;

/// <summary>
/// An infection player's side: PlayerManager spawns it at the zombies' or the survivors' points.
/// </summary>
public class PlayerStatus : MonoBehaviour
{
	public PlayerState state;
}
