/// <summary>
/// Two game mode contracts: one with lifecycle, scoreboard and text queries, which PunStarMode
/// implements, and one with setup, reset, begin, update and end steps.
/// </summary>
public interface ISinglePlayerGameMode {
	void InitialiseMode();
	void ModeReset();
	void ModeFinish();
	void ModeQuit();
	void ShowScoreBoard();
	bool IsActive();
	string GetModeDescription();
	string GetModeScore();
	string GetModeName();
}

public interface IVehicleModeInfo {
	void ModeSetup();
	void ResetMode();
	void BeginMode();
	void UpdateMode();
	void EndMode();
}
