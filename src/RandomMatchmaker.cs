using UnityEngine;

public class RandomMatchmaker : MonoBehaviour
{
	public static RandomMatchmaker Instance;

	void Awake()
	{
		Instance = this;
		DontDestroyOnLoad(gameObject);
	}

	public BaseMode gameMode;
	public MapController gameMap;

	public void SetMap(MapController map) { }
	public void ChangeServerMode(ModeType mode) { }
	public void JoinRandomGame() { }
	public void JoinExisting(string roomName) { }
}
