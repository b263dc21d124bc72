/*
 * Tracks a rack of child bowling pins, scores the fallen ones and puts them back at their cached
 * start positions each time the object is enabled. The first call to PinKnockedOver schedules a
 * single count 3.5 seconds later. That count passes the number of pins no longer upright to
 * SoloBowlingMode.IncrementScore. No further count can be scheduled until ResetPins runs again.
 */
using UnityEngine;
using System.Collections.Generic;

public class BowlingPinManager : MonoBehaviour {

	[SerializeField]
	private BowlingPin[] _bowlingPins;
	[SerializeField]
	private Vector3[] _bowlingPinPositions;
	[SerializeField]
	private bool _knockedOver;

	private static List<int> points;

	void Start()
	{
		if(points == null)
		{
			points = new List<int>();
		}

		// Every BowlingPin below this object is gathered, its local position is stored as its
		// reset spot, and it gets a back-reference to this manager.
		_bowlingPins = gameObject.GetComponentsInChildren<BowlingPin>();
		_bowlingPinPositions = new Vector3[_bowlingPins.Length];
		for(int i = 0; i < _bowlingPinPositions.Length; i++)
		{
			_bowlingPinPositions[i] = _bowlingPins[i].gameObject.transform.localPosition;
			_bowlingPins[i].bm = this;
		}
	}

	 public void IsKinematic(bool kinematic)
	{
		foreach(BowlingPin bp in _bowlingPins)
		{
			bp.rigidbody.isKinematic = kinematic;
		}
	}

	void Awake()
	{

	}

	void OnEnable()
	{
		ResetPins();
		_knockedOver = false;
		IsKinematic(false);
	}

	public void PinKnockedOver()
	{

		if(!_knockedOver)
		{
			// Invoke finds the method by name, and the flag makes any later falls in the same
			// throw share this one delayed count.
			Invoke("CheckPoints", 3.5f);
			_knockedOver = true;
		}
	}

	public void CheckPoints()
	{
		int pins = 0;
		foreach(BowlingPin bp in _bowlingPins)
		{
			if(!bp.GetUpright)
			{
				pins ++;
			}
		}

		if(pins > 0)
		{
			_knockedOver = true;
			SoloBowlingMode.IncrementScore(pins);
		}
	}

	void ResetPins()
	{
		if(_bowlingPinPositions.Length <= 0)
			return;

		for(int i = 0; i < _bowlingPinPositions.Length; i++)
		{
			// Kinematic bodies are not moved by velocity, so only physics-driven pins need their
			// motion cleared.
			if(!_bowlingPins[i].rigidbody.isKinematic)
			{
				_bowlingPins[i].rigidbody.velocity = Vector3.zero;
				_bowlingPins[i].rigidbody.angularVelocity = Vector3.zero;
			}
			
			_bowlingPins[i].GetUpright = true;
			_bowlingPins[i].gameObject.transform.localPosition = _bowlingPinPositions[i];
			// Rotation is reset in world space, while position is restored in local space.
			_bowlingPins[i].gameObject.transform.rotation = Quaternion.Euler(new Vector3(0,0,0));
		}
		_knockedOver = false;
	}

	
	
}
