using UnityEngine;

public class PhotonConnection : MonoBehaviour
{
	public static PhotonConnection Instance;

	void Awake()
	{
		Instance = this;
		DontDestroyOnLoad(gameObject);
	}

	public void RefreshServer() { }
}
