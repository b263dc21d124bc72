using UnityEngine;

public class CheckDistanceFromPlayers : MonoBehaviour
{
	public bool HasPlayer { get { return false; } }
}
