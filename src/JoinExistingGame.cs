using UnityEngine;

public class JoinExistingGame : MonoBehaviour {

	private RandomMatchmaker PhotonControl;
	private UILabel gameName;

	void Start () {

		PhotonControl = GameObject.FindGameObjectWithTag("Photon").GetComponent<RandomMatchmaker>() as RandomMatchmaker;
	}

	/// <summary>
	/// The room name is read from the child label "GameName" at click time, so that text must match
	/// the room's name.
	/// </summary>
	public void JoinGame(){
		gameName = transform.Find("GameName").GetComponent<UILabel>();		
		PhotonControl.JoinExisting(gameName.text);
	}
}
