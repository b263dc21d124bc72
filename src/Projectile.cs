using UnityEngine;

/// <summary>
/// A networked rocket that arms after 2.5 s and explodes on the first "Shooters" collider owned by
/// another client.
/// </summary>
public class Projectile : MonoBehaviour {

	public AudioClip ExplosionSound;
	public RocketData rocketData;
	public Transform ExlposionEffect;
	public GameObject target;
	public int ObjectID;

	//we keep track of how much time passes so we can spawn a collider after a time
	float time;
	
	// Update is called once per frame
	void Update () {
		//record how much time has passed
		time += Time.deltaTime;
		//after 2.5 seconds spawn the collider
		if(!GetComponent<SphereCollider>() && time > 2.5f)
		{
			// The GetComponent check above allows only one collider. As a trigger, it raises
			// OnTriggerEnter instead of a physical collision.
			gameObject.AddComponent<SphereCollider>();
			gameObject.GetComponent<SphereCollider>().isTrigger = true;
		}
	}

	void OnTriggerEnter(Collider other)
	{
		//if we don't have to search for the target then we want to explode when we hit 
		if(target == null)
		{
			// Hits on colliders whose parent view belongs to this client are ignored. The parent
			// must carry a PhotonView.
			if(other.tag == "Shooters" && other.transform.parent.GetComponent<PhotonView>().isMine == false)
			{
				Vector3 hitPoint = other.ClosestPointOnBounds(transform.position);
		 		Instantiate(ExlposionEffect, hitPoint, Quaternion.identity);
				AudioSource.PlayClipAtPoint(ExplosionSound,hitPoint);
		
				if(other.tag == "Shooters")
				{
					other.GetComponent<Health>().TakeDamage(rocketData);
					Debug.Log("HIT SOMETHING");
				}
				
				//and destroy the rocket
				gameObject.GetComponent<PhotonView>().RPC("DestroyProjectile",PhotonTargets.AllBuffered);
			}
		}
	}
	
	[PunRPC]
	void DestroyProjectile()
	{
		// Only the owner sends DestroyObject, so one buffered destroy goes out. Buffering lets
		// clients that join later receive it too.
		if(GetComponent<PhotonView>().isMine)
		{
			GetComponent<PhotonView>().RPC("DestroyObject",PhotonTargets.AllBuffered, PhotonNetwork.player.ID, ObjectID);
		}
	}
	
	[PunRPC]
	void DestroyObject(int ownerID, int viewID)
	{
		Destroy(gameObject);
	}
}
