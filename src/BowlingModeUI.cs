/*
 * Holds Inspector-set references to the bowling mode's in-game panels, finish screen, GUI camera
 * and score labels.
 */
using UnityEngine;

public class BowlingModeUI : MonoBehaviour {

	public GameObject inGameUI;
	public GameObject finishScreenUI;
	public GameObject guiCam;
	public GameObject scoreboardButton;
	public GameObject InGamePanel;

	public UILabel timerText, timeMod, score, finalScore, highScore, pinScore;

}
