/*
 * Joins the room named by the child GameName label, through the matchmaker on the object tagged
 * Photon.
 */
using UnityEngine;

public class JoinExistingGame : MonoBehaviour {

	private RandomMatchmaker Matchmaker;
	private UILabel gameName;

	void Start () {

		Matchmaker = GameObject.FindGameObjectWithTag("Photon").GetComponent<RandomMatchmaker>();
	}

	public void JoinGame(){
		gameName = transform.Find("GameName").GetComponent<UILabel>();		
		Matchmaker.JoinExisting(gameName.text);
	}
}
