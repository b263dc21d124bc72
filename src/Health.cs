using UnityEngine;

public class Health : MonoBehaviour
{
	public void TakeDamage(RocketData rocket) { }
}
