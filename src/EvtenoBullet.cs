/*
 * Moves a projectile backward along its local z each frame and destroys it after lifeTimerMax
 * seconds. It sphere-casts one frame's travel to detect rings. A hit on Ring2, Ring4 or Ring8
 * scores 2, 4 or 8 points on the parent ShootingTarget, spawns the explosion and removes the
 * bullet.
 */
using UnityEngine;

public class EvtenoBullet : MonoBehaviour
{
	
	public float lifeTimer;
	public float lifeTimerMax = 2.0F;
	
	[SerializeField]
	float speed;
	
	[SerializeField]
	LayerMask layerMask;
	
	public GameObject explosion;
	
	Transform _transformCache;
	Ray _ray = new Ray();
	RaycastHit _rayHit;
	
	void Start ()
	{
		_transformCache = transform;
		collider.enabled = true;
	}
	
	void Update ()
	{
		_transformCache.Translate(-Vector3.forward * (Time.deltaTime * speed));
		
		_ray.origin = _transformCache.position;
		_ray.direction = Vector3.forward;
		
		if(lifeTimer < lifeTimerMax)
		{
			lifeTimer += Time.deltaTime;
		}
		else
		{
			// Destroy is deferred to the end of the frame, so the cast below still runs once more.
			Destroy(gameObject);
		}
		
		// The cast distance is this frame's travel, speed times deltaTime. The radius is half the
		// renderer's z size.
		if (Physics.SphereCast(_ray, _transformCache.renderer.bounds.extents.z, out _rayHit, Time.deltaTime * speed, layerMask.value))
		{
			int points = 0;
			string message = string.Empty;

	        switch (_rayHit.transform.name)
	        {
	            case "Ring2":
	            points = 2;
	            message = "[287dbf]Barely In!";
	            break;
	
	            case "Ring4":
	            points = 4;
	            message = "[FFFFFF]Close!";
	            break;
	
	            case "Ring8":
	            points = 8;
	            message = "[ff3737]Bullseye!";
	            break;
				
				// Any other collider ends this frame's check without scoring or destroying the
				// bullet.
				default:
				return;
	        }
				
			_rayHit.transform.parent.GetComponent<ShootingTarget>().TargetHit(points, message);
			
			Instantiate(explosion, transform.position, transform.rotation);
			Destroy (gameObject);
		}
	}
}
