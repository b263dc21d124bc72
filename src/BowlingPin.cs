using UnityEngine;

/// <summary>
/// A pin stands upright until it leans past maxLean; then it tells its manager, once until it is
/// set upright again.
/// </summary>
public class BowlingPin : MonoBehaviour
{
	public BowlingPinManager bm;
	public float maxLean = 45f;

	public bool GetUpright { get; set; } = true;

	void Update()
	{
		if (GetUpright && Vector3.Angle(transform.up, Vector3.up) > maxLean)
		{
			GetUpright = false;
			bm.PinKnockedOver();
		}
	}
}
