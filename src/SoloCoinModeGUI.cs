/*
 * Holds Inspector-set labels, the scoreboard button, panels and GUI camera for the coin mode's
 * in-game and finish screens.
 */
using UnityEngine;

public class SoloCoinModeGUI : MonoBehaviour {

	public UILabel timerText;
	public UILabel scoreText;
	public UILabel finalScoreText;
	public UILabel timeMod;
	public UILabel highScore;

	public GameObject scoreboardButton;

	public GameObject inGameUI;
	public GameObject finishScreenUI;

	public GameObject guiCam;
}
