/*
 * Publishes itself as a static instance in Awake and hides the game-over screen's IASBG child at
 * start.
 */
using UnityEngine;

public class MainMenuManager : MonoBehaviour {

    public static MainMenuManager Instance;

    public GameObject FlatUI;
    public GameObject GameOverScreen;


    void Awake()
    {
        Instance = this;
    }

	// Use this for initialization
	void Start () {

        GameOverScreen.transform.Find("IASBG").gameObject.SetActive(false);

	}	
}
