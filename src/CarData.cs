using UnityEngine;

/// <summary>
/// The cars, plain colours and patterns the garage offers. A car's ID is its place in the list.
/// </summary>
[System.Serializable]
public class CarData
{
	public Car[] cars;
	public ColourData[] colours;
	public PatternData[] patterns;

	public Car GetCarFromName(string name)
	{
		return System.Array.Find(cars, c => c.name == name);
	}

	public Car GetCarFromID(int id)
	{
		return cars[id];
	}

	/// <summary>
	/// Color.clear when the name is no plain colour, as with a pattern.
	/// </summary>
	public Color GetColour(string name)
	{
		foreach (ColourData data in colours)
		{
			if (data.name == name)
			{
				return data.colour;
			}
		}
		return Color.clear;
	}

	public Material GetPattern(string name)
	{
		foreach (PatternData data in patterns)
		{
			if (data.name == name)
			{
				return data.pattern;
			}
		}
		return null;
	}

	/// <summary>
	/// A pattern replaces mat with a copy of it, a plain colour tints mat and clears its texture,
	/// and an unknown name leaves mat null.
	/// </summary>
	public void GetMaterial(ref Material mat, string name)
	{
		Material pattern = GetPattern(name);
		if (pattern != null)
		{
			mat = new Material(pattern);
			return;
		}
		Color colour = GetColour(name);
		if (colour == Color.clear || mat == null)
		{
			mat = null;
			return;
		}
		mat.mainTexture = null;
		mat.color = colour;
	}

	/// <summary>
	/// The plain colour after the given one, wrapping round; the first when it is none of them.
	/// </summary>
	public Color GetNextColour(Color current)
	{
		for (int i = 0; i < colours.Length; i++)
		{
			if (colours[i].colour == current)
			{
				return colours[(i + 1) % colours.Length].colour;
			}
		}
		return colours[0].colour;
	}

	public string GetColourAsString(Color colour)
	{
		foreach (ColourData data in colours)
		{
			if (data.colour == colour)
			{
				return data.name;
			}
		}
		return null;
	}
}
