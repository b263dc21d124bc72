/*
 * Small serializable data structs for achievements, colours, areas, flags, ownership, paint
 * patterns, rocket forces and rotations.
 */
using System;
using UnityEngine;

/// <summary>
/// Serializable lets Unity save these struct fields and show them in the inspector when used as
/// component fields.
/// </summary>
[Serializable]
public struct Achievements {
	public string name;
	public int progress;
	public bool unlocked;
}

[Serializable]
public struct ColourData {
	public string name;
	public Color colour;
}

[Serializable]
public struct Cube {
	public Transform Min;
	public Transform Max;
	public float _distributionRatio;
}

[Serializable]
public struct Flag {
	public string Name;
	public Vector3 Position;
}

[Serializable]
public struct Owned {
	public string name;
	public bool bought;
}

[Serializable]
public struct PatternData {
	public string name;
	public Material pattern;
	public int price;
	public Vehicles[] applicableVehicles;
}

/// <summary>
/// CarController adds force as an acceleration along the car's forward axis. Projectile passes the
/// whole struct to Health.TakeDamage on a hit.
/// </summary>
[Serializable]
public struct RocketData {
	public int force;
	public float radius;
	public float upwardsModifier;
}

[Serializable]
public struct RotationObject {
	public Transform objectToRotate;
	public float rotationSpeed;
}

/// <summary>
/// Three plain floats with no alpha, separate from Unity's Color used in ColourData.
/// </summary>
[Serializable]
public struct colour {
	public float r;
	public float g;
	public float b;
}

[Serializable]
internal struct scoreData {
	public string key;
	public int value;
}
