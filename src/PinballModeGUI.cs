/*
 * Holds the pinball UI references and cycles through a pool of score popups.
 */
using UnityEngine;

public class PinballModeGUI : MonoBehaviour 
{
	public GameObject inGameUI;
	public GameObject roundEndUI;
	public GameObject guiCam;
	public GameObject scoreboardButton;
	
	public UILabel turnsLeft;
	public UILabel bumpersHit;
	public UILabel finalScore;
	public UILabel highScore;
	
	
	public ScorePopup[] bumperValues;
	private int 		_scoreNotifier;

	private void Start ()
	{	
	}
	
	private void Update()
	{	
	}
	public void InitScoreNotifier(Transform pos, string value)
	{
		// Uses the popups in turn and wraps the index, so with three popups calls go 0, 1, 2, 0;
		// the array needs at least one entry.
		bumperValues[_scoreNotifier].TriggerScorePopup(pos, value);
		_scoreNotifier++;
		if(_scoreNotifier == bumperValues.Length)
		{
			_scoreNotifier = 0;
		}
	}
}
