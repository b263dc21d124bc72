using UnityEngine;

/// <summary>
/// The vehicle's sound set, held by CarController in carSounds; no script plays it.
/// </summary>
public class Audio : MonoBehaviour
{
}
