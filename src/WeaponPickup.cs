using UnityEngine;

public class WeaponPickup : MonoBehaviour
{
}
