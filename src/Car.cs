using UnityEngine;

/// <summary>
/// One vehicle of the car data: what it is, whether it can be painted, its jump and its first paint.
/// </summary>
[System.Serializable]
public class Car
{
	public string name;
	public Vehicles vehicleType;
	public int oldID;
	public bool isCustomizable = true;
	public RocketData rocketData;
	public ColourData defaultColour;

	public Vehicles GetVehicleType { get { return vehicleType; } }
	public int GetOldID { get { return oldID; } }
	public RocketData GetRocketData { get { return rocketData; } }
	public ColourData GetDefaultColour { get { return defaultColour; } }
}
