/*
 * Spins a pickup. When it is spawnable, DisablePickup hides it and it reappears after respawnTime
 * seconds. Pickups tagged Repair Pickup toggle their child objects, and others toggle their
 * MeshRenderer or, lacking one, the meshes array. Non-spawnable pickups only spin.
 */
using UnityEngine;

public class EvtenoPickup : MonoBehaviour
{
	
	public bool capsule;
	public bool coin;
	public bool wheel;
    public bool spawnable;
	
	[SerializeField]
	private float respawnTime = 10.0F;
	bool _disabled;
	MeshRenderer _mesh;
	float _timeLeft = 0.0F;
	
	// Pickup meshes.
	public GameObject[] meshes;

	
	// Use this for initialization
	void Start ()
	{
		if(spawnable)
		{
		  if(gameObject.GetComponent<MeshRenderer>())
		  {
			_mesh = gameObject.GetComponent<MeshRenderer>();
		  }
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Capsules and spawnables spin about world up, and coins and the default about local up,
		// at 50 degrees a second. Wheels spin about local z at 450.
		if(capsule || spawnable)
		{
			transform.Rotate (Vector3.up * 50 * Time.deltaTime, Space.World);
		}
		else if(coin)
		{
			transform.Rotate (Vector3.up * 50 * Time.deltaTime);
		}
		else if(wheel)
		{
			transform.Rotate (Vector3.forward * 450 * Time.deltaTime, Space.Self);
		}
		else
		{
			transform.Rotate (Vector3.up * 50 * Time.deltaTime);
		}
		
		if(_disabled && spawnable)
		{
			_timeLeft += Time.deltaTime;
			
			// With respawnTime 10, the pickup reappears on the first frame where the accumulated
			// time exceeds 10 seconds.
			if(_timeLeft > respawnTime)
			{
				_timeLeft = 0;
			    EnablePickup();
			}
		}
	}
	
	public void DisablePickup ()
	{
			if(spawnable)
			{
				if(gameObject.tag != "Repair Pickup")
				{
				  _disabled = true;
				
				  if(_mesh)
				  {
				    _mesh.enabled = false;
				  }
				  else
				  {
					foreach(GameObject currentMesh in meshes)
					{
						if(currentMesh)
						{
						  currentMesh.SetActive(false);
						}
					}
				  }
				}
				else
				{
				  _disabled = true;
				
				  foreach(Transform child in transform)
				  {
	                child.gameObject.SetActive(false);
				  }
				}
			}
	}
	
	void EnablePickup ()
	{
			// A WeaponPickup on this object is re-enabled on every respawn, whatever the tag.
			if(GetComponent<WeaponPickup>())
			{
				GetComponent<WeaponPickup>().enabled = true;
			}
		
			if(spawnable)
			{
				if(gameObject.tag != "Repair Pickup")
				{
				  _disabled = false;
				
				  if(_mesh)
				  {
				    _mesh.enabled = true;
				  }
				  else
				  {
					foreach(GameObject currentMesh in meshes)
					{
						if(currentMesh)
						{
						  currentMesh.SetActive(true);
						}
					}
				  }
				}
				else
				{
				  _disabled = false;
				
				  foreach(Transform child in transform)
				  {
	                child.gameObject.SetActive(true);
				  }
				}
			}
	}
}
