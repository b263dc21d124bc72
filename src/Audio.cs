using UnityEngine;

/// <summary>
/// The vehicle's sounds, as CarController holds them; nothing plays through it yet.
/// </summary>
public class Audio : MonoBehaviour
{
}
