/*
 * Declares the API mode levels and the callback delegate types that each hand one result back to a
 * caller: a flag, number, array, JSON object, scores, texture or user.
 */
using UnityEngine;

/// <summary>
/// Values rise from Sandbox at 0 to Live at 4, so ordered comparisons follow this list.
/// </summary>
public enum APIMode {
	Sandbox = 0,
	Dev = 1,
	Alpha = 2,
	Beta = 3,
	Live = 4,
}

public delegate void BoolCallback(bool success);

public delegate void DoubleCallback(double response);

public delegate void IntegerArrayCallback(int[] response);

public delegate void IntegerCallback(int response);

public delegate void JSONCallback(JSONObject data);

public delegate void ScoresCallback(FOGScore[] scores);

public delegate void StringArrayCallback(string[] response);

public delegate void StringCallback(string response);

public delegate void TextureCallback(Texture2D texture);

public delegate void UserCallback(FOGUser user);
