using UnityEngine;

/// <summary>
/// A target of the shooting range: a hit scores and hides it until the range resets it.
/// </summary>
public class ShootingTarget : MonoBehaviour
{
	public void TargetHit(int points, string message)
	{
		SinglePlayerManager.Instance.GetComponent<ShootingRangeMode>().TargetHit(points, transform, message);
		gameObject.SetActive(false);
	}

	public void Reset()
	{
		gameObject.SetActive(true);
	}
}
