/*
 * Holds a level's placement data and hands it out: random coin and cargo positions drawn from
 * weighted boxes, flag targets, and start transforms for single and multiplayer. When a level
 * loads it builds cumulative weights for the coin boxes, registers itself with the matchmaker and
 * records the map for achievements. Multiplayer spawning orders players by ID so that each client
 * derives its slot from the same ordering.
 */
using UnityEngine;
using System;


public class MapController : MonoBehaviour {
	

	public int spawningCoins = 54;
	public GameObject[] _startPostions;
	public GameObject[] _variedStartPositions;
	public MapSelection thisMap = MapSelection.ClassicMap;
    public int infectionModeTimeLimit = 180;
    public Transform[] Flags;
    public float CargoYPosition = 175;

    public Cube[] CoinBoxes;
    public bool UseBoxCoin = true;
    
    /// <summary>
    /// Turns each box's X–Z footprint area into a cumulative probability, sorted ascending, so
    /// RandomBoxIndex can pick a box in proportion to its area.
    /// </summary>
    void InitialiseCoinSpawnRatios()
    {

       


        float totalVolume = 0;
        float currentTotal = 0;
        for (int i = 0; i < CoinBoxes.Length; i++)
        {           
            // The area is signed; it is positive only when Max lies beyond Min on both X and Z.
            CoinBoxes[i]._distributionRatio = (CoinBoxes[i].Max.position.x - CoinBoxes[i].Min.position.x) * (CoinBoxes[i].Max.position.z - CoinBoxes[i].Min.position.z);
            totalVolume += Math.Abs(CoinBoxes[i]._distributionRatio);
        }

        // For example, areas 10, 30 and 60 (total 100) give cumulative values 0.1, 0.4 and 1.0.
        Array.Sort(CoinBoxes, delegate (Cube cube1, Cube cube2) { return cube1._distributionRatio.CompareTo(cube2 ._distributionRatio); });

        for (int i = 0; i < CoinBoxes.Length; i++)
        {          
            CoinBoxes[i]._distributionRatio = currentTotal + (1/totalVolume)*CoinBoxes[i]._distributionRatio;            
            currentTotal = Math.Abs(CoinBoxes[i]._distributionRatio);
        }

    }

    int RandomBoxIndex()
    {
        // With the example values, a draw of 0.25 lands in the second box; a draw above every
        // cumulative value falls back to index 0.
        float rand = UnityEngine.Random.value;        
        for (int i = 0; i < CoinBoxes.Length; i++)
        {
            if (rand <= CoinBoxes[i]._distributionRatio)
            {
                return i;
            }
        }
        return 0;
    }

    public Vector3 RandomCoinPos()
    {
        Vector3 randPos = new Vector3(0,0,0);
        if (UseBoxCoin)
        {
            int index = RandomBoxIndex();
            randPos = new Vector3(UnityEngine.Random.Range(CoinBoxes[index].Min.position.x, CoinBoxes[index].Max.position.x), UnityEngine.Random.Range(CoinBoxes[index].Min.position.y, CoinBoxes[index].Max.position.y), UnityEngine.Random.Range(CoinBoxes[index].Min.position.z, CoinBoxes[index].Max.position.z));
        }
        else
        {
            // In disc mode the first box describes a disc: Min gives the centre on X and Z, Max's
            // local Z is the radius, and the height is drawn between Min and Max Y.
            UnityEngine.Vector2 randPos2D = UnityEngine.Random.insideUnitCircle * CoinBoxes[0].Max.localPosition.z;
            randPos2D = new Vector2(randPos2D.x + CoinBoxes[0].Min.position.x, randPos2D.y + CoinBoxes[0].Min.position.z);
            randPos = new Vector3(randPos2D.x, UnityEngine.Random.Range(CoinBoxes[0].Min.position.y, CoinBoxes[0].Max.position.y), randPos2D.y);
        }
        return randPos;
    }


    


    /// <summary>
    /// Needs at least one flag. With two or more, it retries until the index differs from
    /// CurrentIndex and writes the new index back.
    /// </summary>
    public Transform GetFlagPos(ref int CurrentIndex)
    {
        if (Flags.Length < 2)
        {
            return Flags[0].transform;
        }

        int i = CurrentIndex;

        // A starting index outside the range, such as -1, is accepted on the first draw.
        while (i == CurrentIndex)
        {
            i = UnityEngine.Random.Range(0, Flags.Length);
        }

        CurrentIndex = i;

        return Flags[i].transform;
    }

    public void MultiplayerSetup(bool startnew)
	{
        UnityEngine.Debug.Log("Start " + startnew + (ControlScript.Instance.newVehicle == null));
        // The car is spawned only on a fresh start with no existing vehicle, so repeated calls
        // don't add a second car.
        if (startnew && ControlScript.Instance.newVehicle == null)
        {
            UnityEngine.Debug.Log("Start");
			ControlScript.Instance.startMultiPlayer ();
            PhotonPlayer[] Players = PlayersSortedByID();

            for(int i = 0; i < Players.Length; i++)
            {
                if (Players[i].isLocal)
                {
                    int whatIndex = i;

                    // Players beyond the number of varied start positions get a random one, so two
                    // cars can share a spot.
                    if (whatIndex >= _variedStartPositions.Length)
                        whatIndex = UnityEngine.Random.Range(0, _variedStartPositions.Length );

                    PhotonController.Instance.SpawnCar(_variedStartPositions[whatIndex].transform);
                }
            }
        }
	}

	public void SinglePlayerSetup(GameObject vehicle)
	{
		vehicle.transform.position = _startPostions [0].transform.position;
		vehicle.transform.rotation = _startPostions [0].transform.rotation;

	}


    /// <summary>
    /// Keeps the coin position's X and Z and replaces the height with the fixed cargo drop height.
    /// </summary>
    public Vector3 GetCargoDropZone()
    {
        Vector3 DropZone = RandomCoinPos();
        DropZone.y = CargoYPosition;
        return DropZone;
    }

	void OnLevelWasLoaded(int level) {
        InitialiseCoinSpawnRatios();
		if (PhotonNetwork.inRoom)
        {
            RandomMatchmaker.Instance.SetMap(this);
        }
		else
        {
            RandomMatchmaker.Instance.gameMap = this;
        }
        AchievementTriggerManager.Instance.CurrentMap = this.thisMap;


    }

    /// <summary>
    /// Insertion sort by player ID, highest first. Each new player goes before the first sorted
    /// entry with a lower ID, and the rest shift down one slot from the snapshot in LockedPlayers.
    /// Example: IDs 2, 5, 3 become 5, 3, 2.
    /// </summary>
    protected PhotonPlayer[] PlayersSortedByID()
    {

        PhotonPlayer[] UnsortedPlayers = new PhotonPlayer[PhotonNetwork.playerList.Length];
        System.Array.Copy(PhotonNetwork.playerList, UnsortedPlayers, PhotonNetwork.playerList.Length);
        PhotonPlayer[] SortedPlayers = new PhotonPlayer[PhotonNetwork.playerList.Length];
        System.Array.Copy(UnsortedPlayers, SortedPlayers, PhotonNetwork.playerList.Length);
        PhotonPlayer[] LockedPlayers = new PhotonPlayer[PhotonNetwork.playerList.Length];


        int StepsBack = 0;

        for (int i = 0; i < UnsortedPlayers.Length; i++)
        {
            if(i == 0)
            {
                SortedPlayers[0] = UnsortedPlayers[0];
            }
            else
            {
                for (int j = 0; j <= StepsBack; j++)
                {
                    if (UnsortedPlayers[i].ID > SortedPlayers[j].ID)
                    {
                        System.Array.Copy(SortedPlayers, LockedPlayers, PhotonNetwork.playerList.Length);

                        SortedPlayers[j] = UnsortedPlayers[i];

                        for (int x = j; x <= StepsBack; x++)
                        {
                            SortedPlayers[x + 1] = LockedPlayers[x];
                        }
                        // Pushing j past StepsBack ends the inner loop once the player is placed.
                        j = StepsBack + 1;
                    }
                    else
                    {

                        // If the last sorted entry is reached without finding a lower ID, the
                        // player goes at the end, so equal IDs keep arrival order.
                        if (j == StepsBack)
                        {
                            SortedPlayers[j + 1] = UnsortedPlayers[i];
                            UnityEngine.Debug.Log(SortedPlayers[j + 1].name + " moved to bottom");
                        }

                    }
                }

                StepsBack++;
            }
        }

        return SortedPlayers;
    }

	private GameObject CurrentStunt;

	public GameObject StuntModePrefab;
	public void SpawnStuntCoins(){
		// Replaces any previous stunt set so that sets don't accumulate; the new one sits at this
		// object's origin.
		if (CurrentStunt != null)
			Destroy (CurrentStunt);

		CurrentStunt = Instantiate (StuntModePrefab) as GameObject;
        CurrentStunt.transform.parent = this.transform;
		CurrentStunt.transform.localPosition = new Vector3 (0, 0, 0);
	}
}
