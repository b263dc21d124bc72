using UnityEngine;

/// <summary>
/// One vehicle as the save keeps it: bought or not, its paint and how often it was driven.
/// </summary>
[System.Serializable]
public class CarInfo
{
	public string name;
	public bool unlocked;
	public string currentColour;
	public PaintType paintType;
	public colour customColour;
	public int timesUsed;

	public Color GetColour()
	{
		return new Color(customColour.r, customColour.g, customColour.b);
	}
}
