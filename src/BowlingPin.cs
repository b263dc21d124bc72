using UnityEngine;

public class BowlingPin : MonoBehaviour
{
	public BowlingPinManager bm;
	public bool GetUpright { get; set; }
}
