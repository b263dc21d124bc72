using UnityEngine;

public class SoundManager : MonoBehaviour
{
	public static void PlayOnce(AudioSource source, string clipName) { }
}
