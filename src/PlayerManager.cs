using UnityEngine;
using System.Collections;

/// <summary>
/// Places players, AI and paired teleporters at the first free point in each list.
/// </summary>
public class PlayerManager : MonoBehaviour {

	public Transform[] ZombiePositions;
	public Transform[] SurvivorPositions;
	public Transform[] CheckpointPositions;
	public GameObject[] spawnedObjects;
	public float resetTimerZombie;
	public float resetTimerSurvivor;

	float tempresetZombie;
	float tempresetSurvivor;
	float timerIncrement;

	/// <summary>
	/// Each timer counts up until a reset coroutine sets it back to 0, and a reset value of 0
	/// disables it. Both timers write timerIncrement, 0 once past the reset value, and the survivor
	/// value wins when both run. For example, a reset of 10 s after 4 s gives 0.4.
	/// </summary>
	void Update()
	{

		if(resetTimerZombie != 0)
		{
			tempresetZombie += Time.deltaTime;
			timerIncrement = (tempresetZombie / resetTimerZombie);
			if( tempresetZombie >= resetTimerZombie)
			{
				timerIncrement = 0;
			}
		}

		if(resetTimerSurvivor != 0)
		{
			tempresetSurvivor += Time.deltaTime;
			timerIncrement = (tempresetSurvivor / resetTimerSurvivor);
			if(tempresetSurvivor >= resetTimerSurvivor)
			{
				timerIncrement = 0;
			}
		}

	}

	public void SpawnPlayer(Transform _prefab)
	{
		//the GO is spawned by type
		Transform _player = null;
		// Zombie and HostZombie share ZombiePositions. SuicideZombie and None match neither
		// branch, so nothing is spawned.
		if(_prefab.GetComponent<PlayerStatus>().state == PlayerState.Zombie || _prefab.GetComponent<PlayerStatus>().state == PlayerState.HostZombie)
		{
			//spawn putting the go at position defined by _spawnInt
			for(int i = 0; i < ZombiePositions.Length; i++)
			{
				//if the objects in the array does not have a player within a certain range
				if(ZombiePositions[i].GetComponent<CheckPlayerPosition>().HasPlayer == false)
				{
					 // The first point whose CheckPlayerPosition reports no player is used. If
					 // every point is taken, _player stays null.
					 _player = (Transform)Instantiate(_prefab, ZombiePositions[i].position, Quaternion.identity);
					//enter into the loop to see if there is a free position,  this code says that the game mode will handle the AI spawning, this will happen if the value is set above 0
					if(tempresetZombie != 0)
					{
						// This starts only when the running zombie count is nonzero at spawn time.
						// Right after a reset the count is 0 and no coroutine starts.
						StartCoroutine(ZombieResetPosition(_player));
						break;
					}
					else
						break;
				}
			}
			// This call is made even when no free point was found, in which case it receives null.
			GetComponent<SpawnClass>().SpawnPlayer( _player, _prefab.GetComponent<PlayerStatus>().state);
		}
		else if(_prefab.GetComponent<PlayerStatus>().state == PlayerState.Survivor)
		{
			//spawn putting the go at position defined by _spawnInt
			for(int i = 0; i < SurvivorPositions.Length; i++)
			{
				//if the objects in the array does not have a player within a certain range
				if(SurvivorPositions[i].GetComponent<CheckPlayerPosition>().HasPlayer == false)
				{
					 _player = (Transform)Instantiate(_prefab, SurvivorPositions[i].position, Quaternion.identity);
					//enter into the loop to see if there is a free position,  this code says that the game mode will handle the AI spawning, this will happen if the value is set above 0
					if(tempresetSurvivor != 0)
					{
						StartCoroutine(SurvivorResetPosition(_player));
						break;
					}
					else
						break;
				}
			}
			GetComponent<SpawnClass>().SpawnPlayer(_player, _prefab.GetComponent<PlayerStatus>().state);
		}
			
		
	}

	/// <summary>
	/// Returns the new instance at the first free point. Returns null when every point is taken or
	/// the state is neither zombie nor survivor.
	/// </summary>
	public Transform SpawnAI(Transform _prefab , PlayerState _state)
	{
		if(_state == PlayerState.Zombie || _state == PlayerState.HostZombie)
		{
			//spawn putting the go at position defined by _spawnInt
			for(int i = 0; i < ZombiePositions.Length; i++)
			{
				//if the objects in the array does not have a player within a certain range
				if(ZombiePositions[i].GetComponent<CheckPlayerPosition>().HasPlayer == false)
				{
					return (Transform)Instantiate(_prefab, ZombiePositions[i].position, Quaternion.identity);
				}
			}
		}
		else if(_state == PlayerState.Survivor)
		{
			//spawn putting the go at position defined by _spawnInt
			for(int i = 0; i < SurvivorPositions.Length; i++)
			{
				//if the objects in the array does not have a player within a certain range
				if(SurvivorPositions[i].GetComponent<CheckPlayerPosition>().HasPlayer == false)
				{
					return (Transform)Instantiate(_prefab, SurvivorPositions[i].position, Quaternion.identity);
				}
			}
		}
		return null;
	}

	/// <summary>
	/// Only RESET objects spawn. They come as a networked pair at one free checkpoint, cross-linked
	/// to each other.
	/// </summary>
	public void SpawnWorldObject(Transform _prefab)
	{
		//the GO is spawned by type
		GameObject _gO1;
		GameObject _gO2;
		if(_prefab.GetComponent<World_Object_Status>().type == ObjectType.RESET)
		{
			//spawn putting the go at position defined by _spawnInt
			for(int i = 0; i < CheckpointPositions.Length; i++)
			{
				//if the objects in the array does not have a player within a certain range
				if(CheckpointPositions[i].GetComponent<CheckDistanceFromPlayers>().HasPlayer == false)
				{
					_gO1 = PhotonNetwork.Instantiate(_prefab.name, CheckpointPositions[i].position, Quaternion.identity,0);
					_gO2 = PhotonNetwork.Instantiate(_prefab.name, CheckpointPositions[i].position, Quaternion.identity,0);
					
					_gO1.GetComponent<World_Object_Status>().spawned = true;
					_gO2.GetComponent<World_Object_Status>().spawned = true;
					
					// Each object stores its partner's viewID as linkID.
					_gO1.GetComponent<World_Object_Status>().linkID = _gO2.GetComponent<PhotonView>().viewID;
					_gO2.GetComponent<World_Object_Status>().linkID = _gO1.GetComponent<PhotonView>().viewID;
					
					//have them move
					_gO1.GetComponent<OC_Object_Move_Around>().SetMove();
					_gO2.GetComponent<OC_Object_Move_Around>().SetMove();
					
					//right we have spawned the portals we need to link them together
					_gO1.transform.GetChild(1).GetComponent<OC_Teleporter>().linkedObject = _gO2.transform.GetChild(0).transform;
					_gO2.transform.GetChild(1).GetComponent<OC_Teleporter>().linkedObject = _gO1.transform.GetChild(0).transform;
					
					_gO1.transform.GetChild(0).GetComponent<OC_Teleporter>().linkedObject = _gO2.transform.GetChild(1).transform;
					_gO2.transform.GetChild(0).GetComponent<OC_Teleporter>().linkedObject = _gO1.transform.GetChild(1).transform;

					
					//set the prefabs owner assigned VIEW_ID and OWNERID
					_gO2.transform.GetChild(0).GetComponent<OC_Teleporter>().ownerID = PhotonNetwork.player.ID;
					_gO1.transform.GetChild(0).GetComponent<OC_Teleporter>().ownerID = PhotonNetwork.player.ID;
					
					// Stopping here makes exactly one pair, at the first free checkpoint.
					break;
				}
				else
				{
					Debug.Log(CheckpointPositions[i].GetComponent<CheckDistanceFromPlayers>().HasPlayer);
				}
			}
		}
	}

		/// <summary>
		/// Runs for as long as this component lives. While the count is below the reset value it
		/// sleeps for the remainder, e.g. a reset of 10 with a count of 7 waits 3 s.
		/// </summary>
		IEnumerator ZombieResetPosition(Transform player)
	{
	
		while(true)
		{
			if(resetTimerZombie < tempresetZombie)
			{
		
				//spawn putting the go at position defined by _spawnInt
				for(int i = 0; i < ZombiePositions.Length; i++)
				{
					//if the objects in the array does not have a player within a certain range
					if(ZombiePositions[i].GetComponent<CheckPlayerPosition>().HasPlayer == false)
					{
						player.transform.position = ZombiePositions[i].position;
						tempresetZombie = 0;
						break;
					}
				}
				// After a move, or when no point is free, it waits one frame before checking
				// again.
				yield return null;
			} else {
				yield return new WaitForSeconds(resetTimerZombie - tempresetZombie);
			}
		}
	}

	IEnumerator SurvivorResetPosition(Transform player)
	{

		while(true)
		{
			if(resetTimerSurvivor < tempresetSurvivor)
			{
				//spawn putting the go at position defined by _spawnInt
				for(int i = 0; i < SurvivorPositions.Length; i++)
				{
					//if the objects in the array does not have a player within a certain range
					if(SurvivorPositions[i].GetComponent<CheckPlayerPosition>().HasPlayer == false)
					{
						player.transform.position = SurvivorPositions[i].position;
						tempresetSurvivor = 0;
						break;
					}
				}
				yield return null;
			} else {
				yield return new WaitForSeconds(resetTimerSurvivor - tempresetSurvivor);
			}
		}
	}
}
