using UnityEngine;

public class BaseMode : MonoBehaviour
{
	public string ModeName;
	public string ModeDiscription;
	public ModeType ThisMode;
	public string ScoreType;
	public bool DeathMAtchMode;
	public bool ModeActive;

	public string GetGameTip() { return null; }
	public string GetStats() { return null; }
	public string GetLocalPosition() { return null; }
	public string GetPlayerScore() { return null; }
	public string GetTopScores() { return null; }
	public void OpenScore(UILabel positions, UILabel players, UILabel scores) { }
}
