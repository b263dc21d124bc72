using UnityEngine;

public class PhotonController : MonoBehaviour
{
	public static PhotonController Instance;

	void Awake()
	{
		Instance = this;
		DontDestroyOnLoad(gameObject);
	}

	public bool shutdown;
	public bool ShowingAdvert;

	public void SpawnCar(Transform spawn) { }
	public void KickPlayer() { }
}
