using UnityEngine;

public class Audio : MonoBehaviour
{
}
