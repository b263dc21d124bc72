using UnityEngine;

public class CheckPlayerPosition : MonoBehaviour
{
	public bool HasPlayer { get { return false; } }
}
