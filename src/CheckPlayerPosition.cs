using UnityEngine;

/// <summary>
/// A spawn point, taken while a player is within range of it.
/// </summary>
public class CheckPlayerPosition : MonoBehaviour
{
	public float range = 5f;

	public bool HasPlayer
	{
		get
		{
			foreach (PlayerStatus player in FindObjectsOfType<PlayerStatus>())
			{
				if (Vector3.Distance(player.transform.position, transform.position) < range)
				{
					return true;
				}
			}
			return false;
		}
	}
}
