using UnityEngine;

/// <summary>
/// Holds the game's sound clips and plays one by name.
/// </summary>
public class SoundManager : MonoBehaviour
{
	private static SoundManager Instance;

	public AudioClip[] clips;

	void Awake()
	{
		Instance = this;
	}

	public static void PlayOnce(AudioSource source, string clipName)
	{
		source.PlayOneShot(System.Array.Find(Instance.clips, c => c.name == clipName));
	}
}
