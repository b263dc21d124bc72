using UnityEngine;

/// <summary>
/// Same hit rule and destroy sequence as Projectile, with no arming delay. It reacts to the first
/// trigger contact.
/// </summary>
public class ProjectileScript : MonoBehaviour {

	public AudioClip ExplosionSound;
	public RocketData rocketData;
	public Transform ExlposionEffect;
	public GameObject target;

	void OnTriggerEnter(Collider other)
	{
		//if we don't have to search for the target then we want to explode when we hit 
		if(other.tag == "Shooters" && other.transform.parent.GetComponent<PhotonView>().isMine == false)
		{
			Vector3 hitPoint = other.ClosestPointOnBounds(transform.position);
	 		Instantiate(ExlposionEffect, hitPoint, Quaternion.identity);
			AudioSource.PlayClipAtPoint(ExplosionSound,hitPoint);

			if(other.tag == "Shooters")
			{
				other.GetComponent<Health>().TakeDamage(rocketData);
			}
			
			//and destroy the rocket
			gameObject.GetComponent<PhotonView>().RPC("DestroyProjectile",PhotonTargets.AllBuffered);
		}
	}
	
	[PunRPC]
	void DestroyProjectile()
	{
		if(GetComponent<PhotonView>().isMine)
		{
			// This passes its own viewID where Projectile passes ObjectID. DestroyObject uses
			// neither argument.
			GetComponent<PhotonView>().RPC("DestroyObject",PhotonTargets.AllBuffered, PhotonNetwork.player.ID, GetComponent<PhotonView>().viewID);
		}
	}
	
	[PunRPC]
	void DestroyObject(int ownerID, int viewID)
	{
		Destroy(gameObject);
	}
}
