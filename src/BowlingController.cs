using UnityEngine;

public class BowlingController : MonoBehaviour
{
	public float lowestPiece;

	public void ResetMode() { }
}
