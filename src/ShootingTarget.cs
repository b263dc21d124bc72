using UnityEngine;

public class ShootingTarget : MonoBehaviour
{
	public void TargetHit(int points, string message) { }
	public void Reset() { }
}
