using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The infection round's players as PlayerManager spawns them, each of the side it was spawned as.
/// </summary>
public class SpawnClass : MonoBehaviour
{
	public List<Transform> Zombies = new List<Transform>();
	public List<Transform> Survivors = new List<Transform>();

	/// <summary>
	/// Null when every point was taken: nobody joins.
	/// </summary>
	public void SpawnPlayer(Transform spawned, PlayerState state)
	{
		if (spawned == null)
		{
			return;
		}
		spawned.GetComponent<PlayerStatus>().state = state;
		(state == PlayerState.Survivor ? Survivors : Zombies).Add(spawned);
	}
}
