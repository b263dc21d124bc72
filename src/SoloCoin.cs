/*
 * A spinning pickup that adds 3, 2 or 1 to its SoloCoinMode's coinScore, depending on its type. It
 * pays out only when touched by a collider named frontcol that belongs to a car. After a pickup,
 * the coin moves itself to a new random spot instead of being destroyed.
 */
using UnityEngine;


public class SoloCoin : MonoBehaviour {

	[SerializeField]
	private Mesh lowQualityMesh;

	[SerializeField]
	private Material lowQualityMaterial;

	[SerializeField]
	private BoxCollider boxCollider;

	public SoloCoinType coinType;
	private Vector3 hitPoint = Vector3.zero;
	RaycastHit hit ;
	public SoloCoinMode coinMode;

	// Use this for initialization
	void Start () {
	
	}

	public void SetParentMode(SoloCoinMode cm)
	{
		coinMode = cm;
	}
	
	// Update is called once per frame
	void Update () {
		transform.Rotate(Vector3.forward * 100 * Time.deltaTime);

		// Catches coins that have fallen off the map.
		if(transform.position.y < -50)
		{
			transform.position = coinMode.spManager.mapController.RandomCoinPos();
		}
	}

	void OnTriggerEnter(Collider trigger)
	{
	
		if(trigger.name != "frontcol")
		{
			return;
		}


		// The front collider sits two levels below the car object that carries the EnemyCar tag.
		if(trigger.transform.parent.transform.parent.gameObject.tag != "EnemyCar")
			return;
	


		if(coinType == SoloCoinType.Gold)
		{
			coinMode.coinScore += 3;
			MainUIControler.Instance.playScorePopUp(transform, 3, Color.yellow);
		}
		if(coinType == SoloCoinType.Silver)
		{
			coinMode.coinScore += 2;
			MainUIControler.Instance.playScorePopUp(transform, 2, Color.white);
		}
		if(coinType == SoloCoinType.Bronze)
		{
			coinMode.coinScore += 1;
			MainUIControler.Instance.playScorePopUp(transform, 1, Color.red);
		}

		SoundManager.PlayOnce(Camera.main.GetComponent<AudioSource>(), "CoinSound");

		Reset();
	}
	
	public void Reset()
	{
		// Casts down up to 1000 units from a random point and rests the coin on the surface it
		// hits, raised by half its collider height; a miss retries with another random point.
		if(Physics.Raycast(coinMode.spManager.mapController.RandomCoinPos(), -Vector3.up, out hit, 1000))
		{
			hitPoint = hit.point;
			hitPoint.y +=  collider.bounds.extents.y;
 			transform.position = hitPoint;
		}
		else
		{
			Reset();
		}
	}

}
