using UnityEngine;

public class SpawnClass : MonoBehaviour
{
	public void SpawnPlayer(Transform spawned, PlayerState state) { }
}
