using UnityEngine;

public class PhotonController : MonoBehaviour
{
	public static PhotonController Instance;

	public bool shutdown;
	public bool ShowingAdvert;

	public void SpawnCar(Transform spawn) { }
	public void KickPlayer() { }
}
