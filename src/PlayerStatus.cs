using UnityEngine;

public class PlayerStatus : MonoBehaviour
{
	public PlayerState state;
}
