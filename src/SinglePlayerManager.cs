using UnityEngine;

public class SinglePlayerManager : MonoBehaviour
{
	public static SinglePlayerManager Instance;

	void Awake()
	{
		Instance = this;
		DontDestroyOnLoad(gameObject);
	}

	public GameObject vehicle;
	public MapController mapController;

	public string getModeName(SoloGameMode mode) { return null; }
	public string getModeDiscription(SoloGameMode mode) { return null; }
	public string getModeScore(SoloGameMode mode) { return null; }
	public void StartGame(SoloGameMode mode, MapSelection map) { }
	public ISinglePlayerGameMode GetMode(SoloGameMode mode) { return null; }
	public void QuitGame() { }
}
