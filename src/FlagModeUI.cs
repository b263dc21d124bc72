/*
 * Holds Inspector-set labels and the in-game panel for the flag mode's display.
 */
using UnityEngine;

public class FlagModeUI : MonoBehaviour {

	public UILabel time, flags, finalScoreText;

	public GameObject inGameUI;
}
