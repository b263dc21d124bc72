using UnityEngine;
using System.Collections;

/// <summary>
/// Star mode synced by Photon RPCs. The local player's collections are counted and published as
/// its score in CollectCoin, all collections in Update, and sounds and effects are played in
/// LateUpdate.
/// </summary>
public class PunStarMode : MonoBehaviour, ISinglePlayerGameMode {

	public GameObject starPrefab;

	public GameObject coinEffect;

	public AudioClip coinSound1;

	public AudioClip coinSound2;

	public Transform[] coinPositions;

	public GameObject[] coins;

	public Cube[] cubeArea;

	public ColourData[] coinColours;

	public GameObject[] currentCoin;//the current coin

	public int myCoinsCollected;//how many coins this local player has

	int coinNumber = -1;
	int prevCoinNumber = -1;
	bool gotSecondCoin;
	int totalCoins;
	bool spawnEffect;//use this for spawning the effect ONCE
	bool playSound;
	
	// Update is called once per frame
	void Update () {
		// CollectCoin is the only writer of coinNumber, so a change here means a collection since
		// the last frame. Collecting the same index twice in a row leaves the value unchanged and
		// is not counted.
		if (prevCoinNumber != coinNumber)
		{
			//new coin was collected
			prevCoinNumber = coinNumber;
			totalCoins++;
			gotSecondCoin = false;
		} else if (totalCoins == 3)
		{
			//every land has had a star collected
			gotSecondCoin = false;
		}
	}

	/// <summary>
	/// After five seconds the current coin is shown again. It checks totalCoins a frame later, once
	/// Update has counted the collection that started it, and ends there once the count is 3.
	/// </summary>
	public IEnumerator WaitForNextCoin()
	{
		yield return null;
		if(totalCoins != 3)
		{
			yield return new WaitForSeconds(5);
			currentCoin[0].SetActive(true);
			spawnEffect = true;
		}
	}

	//spawn a coin with the properties passed to function
	[PunRPC]
	public void SpawnCoin(int coinNumber, int _position)
	{
		// Both arguments index arrays directly, so an out-of-range value throws before the coin is
		// shown.
		coins[coinNumber].transform.position = coinPositions[_position].position;
		coins[coinNumber].SetActive(true);
		spawnEffect = true;
	}

	[PunRPC]
	public void CollectCoin(int coinNumber, int playerID)
	{
		// The coin is hidden on every receiving client before the index check, so indices of 3 or
		// more only hide it.
		coins[coinNumber].SetActive(false);

		//don't want any levels having more than two coins
		if(coinNumber < 3)
		{
			//update the coin colours
			for(int i = 0; i < currentCoin.Length; i++)
			{
				// Only entry 0 of coinColours is used, and every current coin gets that colour.
				currentCoin[i].GetComponent<Renderer>().material.color = coinColours[0].colour;
			}
		
			//save the coin we are collecting
			this.coinNumber = coinNumber;

			//player got a star, the coin will reset and the next coin will be used
			if(PhotonNetwork.player.ID == playerID)
			{
				// Only the collecting client hides its current coin and starts the delayed
				// respawn.
				currentCoin[0].SetActive(false);
				myCoinsCollected++;
				PhotonNetwork.player.SetCustomProperties(new ExitGames.Client.Photon.Hashtable { { "score", BaseMode.Score(PhotonNetwork.player) + 1 } });

				StartCoroutine(WaitForNextCoin());
			}
		}

		// The sound waits for LateUpdate, where the right clip is chosen from the count.
		playSound = true;
	}

	void LateUpdate()
	{
		if(spawnEffect)
		{
			currentCoin[0].SetActive(true);
			if(GameObject.FindGameObjectWithTag("LocalPlayer"))
			{
				Instantiate(coinEffect, GameObject.FindGameObjectWithTag("LocalPlayer").transform.position , Quaternion.identity);
			}
			spawnEffect = false;
		}
		if(playSound)
		{
			// The first two coins play coinSound1 and the third plays coinSound2. From the fourth
			// on, no sound plays.
			if(myCoinsCollected < 3)
			{
				if(GameObject.FindGameObjectWithTag("LocalPlayer"))
				{
					Vector3 _localpos = GameObject.FindGameObjectWithTag("LocalPlayer").transform.parent.transform.position;
					AudioSource.PlayClipAtPoint(coinSound1 , _localpos);
				}
			} else if(myCoinsCollected == 3)
			{
				if(GameObject.FindGameObjectWithTag("LocalPlayer"))
				{
					Vector3 _localpos = GameObject.FindGameObjectWithTag("LocalPlayer").transform.parent.transform.position;
					AudioSource.PlayClipAtPoint(coinSound2 ,_localpos);
				}
			}
			playSound = false;
		}
	}

	public void InitialiseMode()
	{
	
	}
	
	public void ModeReset()
	{
	
	}
	
	public void ModeFinish()
	{
	
	}
	
	public void ModeQuit()
	{
	
	}
	
	public void ShowScoreBoard()
	{
	
	}
	
	public bool IsActive()
	{
		return false;	
	}

	public string GetModeDescription()
	{
		return(null);
	}

	public string GetModeScore()
	{
		return(null);
	}

	public string GetModeName()
	{
		return null;
	}
}
