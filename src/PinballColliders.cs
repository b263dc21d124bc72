/*
 * Handles the pinball table's trigger and collision volumes for the mode on the
 * "SinglePlayerManager" object. Trigger entries start a new turn, and "EnemyCar" hits on a
 * "Bumper" award rising points, swap materials and start a cooldown that Update runs down.
 */
using UnityEngine;

public class PinballColliders : MonoBehaviour 
{
	public float 		maxCooldownInSeconds = 0.5f;
	public PinballMode	pinballMode;
	
	private Transform	transformCache;
	
	public Material defaultMaterial;
	public Material[] hitMaterial;
	
	private int hits;
	[SerializeField]private float cooldown = 0;
	
	
	private void Start()
	{
		transformCache = transform;
		pinballMode = GameObject.Find("SinglePlayerManager").GetComponent<PinballMode>();
	}
	
	
	private void OnTriggerEnter(Collider collider)
	{

		// An object named "Resetter" reacts only to "EnemyCar"; any other object with this script
		// starts a new turn on every trigger entry.
		if(collider.transform.tag != "EnemyCar" && gameObject.name == "Resetter")
		{
			return;
		}
		
		pinballMode.NewTurn();
	}
	
	private void Update()
	{
		if(cooldown > 0)
		{
			cooldown -= Time.deltaTime;
		}
		else
		{
			// Snaps to exactly zero the frame after the countdown ends, which is the value the hit
			// check needs.
			cooldown = 0;
		}
	}
	
	private void OnCollisionEnter (Collision collision)
	{
		
		if(collision.transform.tag != "EnemyCar")
		{
			return;
		}
		
		if(gameObject.name == "Bumper" && cooldown == 0)
		{
			Debug.Log("<b>BUMPER HIT</b>");
			hits ++;
			cooldown = maxCooldownInSeconds;
			
			SoundManager.PlayOnce(Camera.main.GetComponent<AudioSource>(), "PinballPing");
			
			// Hits 1 to 5 pay 25, 50, 75, 100 and 150 using hitMaterial[0] to [4], so the array
			// needs at least five entries; later hits pay 150 and flip between materials 4 and 3.
			switch (hits)
			{
			case 1: 
				pinballMode.TriggerBumperScore(transformCache, 25);
				renderer.material = hitMaterial[0];
				break;
			case 2:
				pinballMode.TriggerBumperScore(transformCache, 50);
				renderer.material = hitMaterial[1];
				break;
			case 3:
				pinballMode.TriggerBumperScore(transformCache, 75);
				renderer.material = hitMaterial[2];
				break;
			case 4:
				pinballMode.TriggerBumperScore(transformCache, 100);
				renderer.material = hitMaterial[3];
				break;
			case 5:
				pinballMode.TriggerBumperScore(transformCache, 150);
				renderer.material = hitMaterial[4];
				break;
			default:
				pinballMode.TriggerBumperScore(transformCache, 150);
				if(renderer.sharedMaterial == hitMaterial[4])
				{
					renderer.material = hitMaterial[3];
				}
				else
				{
					renderer.material = hitMaterial[4];
				}
				break;
				
			}
			
		}
	}
	
	public void ResetBumper()
	{
		if(gameObject.tag == "PinballBumper")
		{
			hits = 0;
			cooldown = 0;
			renderer.material = defaultMaterial;
		}
	}
	
	
}
