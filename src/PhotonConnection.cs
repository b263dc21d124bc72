using UnityEngine;

public class PhotonConnection : MonoBehaviour
{
	public static PhotonConnection Instance;

	public void RefreshServer() { }
}
