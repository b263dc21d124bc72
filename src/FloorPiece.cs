/*
 * A track piece that can act as a gate. The first time something leaves a gate's trigger, it
 * writes its GateID to the shared static gateToRemove, fires the removeMe event and shows its
 * door. OnEnable hides the door and clears the reacted flag, so a piece taken from a pool can fire
 * again.
 */
using UnityEngine;

public class FloorPiece : MonoBehaviour {

	[SerializeField]
	private Transform _connectionPosition;
	[SerializeField]
	private Transform _connectionEndPosition;

	public Pooling myParentPool;
	public bool reacted;
	public int GateID;
	public bool amGate;
	public static int gateToRemove = 0;

	public Transform GetConnectionPosition{get{return _connectionPosition;}private set{_connectionPosition = value;}}

	[SerializeField]
	private GameObject door;
	[SerializeField]
	private GameObject _railings;

	public void SetRailings(bool show)
	{
		if(_railings)
		{
			_railings.SetActive(show);
		}
	}

	void OnEnable()
	{
		if(door)
		{
			door.SetActive(false);
		}
		reacted = false;
	}



	public void SetPosition(Vector3 position)
	{
		transform.localPosition = position;
		if(!_connectionEndPosition)
			return;


		reacted = false;
	}

	void OnTriggerExit(Collider other)
	{
		if(!reacted && amGate)
		{
			reacted = true;
			gateToRemove = GateID;
			Eventmanager.TriggerEvent("removeMe");
			if(door)
			{
				door.SetActive(true);
			}
		}
	}
}
