using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Lays the bowling track: pooled floor pieces joined end to connection point, the first ones
/// with railings. A passed gate recycles its piece and lays a new one at the end.
/// </summary>
public class BowlingController : MonoBehaviour
{
	public float lowestPiece;

	[SerializeField]
	private GameObject floorPiece;
	[SerializeField]
	private int trackLength = 5;
	[SerializeField]
	private int railedPieces = 2;

	private Pooling pool;
	private List<FloorPiece> track = new List<FloorPiece>();
	private int laid;

	void Awake()
	{
		pool = gameObject.AddComponent<Pooling>();
		// One spare, so a recycled piece is not laid again at once while its gate closes.
		pool.SetupPool(trackLength + 1, floorPiece, true);
	}

	void Start()
	{
		Eventmanager.StartListening("removeMe", RemoveGate);
		ResetMode();
	}

	public void ResetMode()
	{
		pool.WipePool();
		track.Clear();
		laid = 0;
		lowestPiece = transform.position.y;
		for (int i = 0; i < trackLength; i++)
		{
			LayPiece();
		}
	}

	void LayPiece()
	{
		FloorPiece piece = pool.GetObject().GetComponent<FloorPiece>();
		piece.transform.parent = transform;
		piece.SetPosition(track.Count == 0 ? Vector3.zero : transform.InverseTransformPoint(track[track.Count - 1].GetConnectionPosition.position));
		piece.GateID = laid;
		piece.SetRailings(laid < railedPieces);
		laid++;
		lowestPiece = Mathf.Min(lowestPiece, piece.transform.position.y);
		track.Add(piece);
	}

	void RemoveGate()
	{
		FloorPiece gate = track.Find(p => p.GateID == FloorPiece.gateToRemove);
		track.Remove(gate);
		pool.DeactiveObject(gate.gameObject);
		LayPiece();
	}
}
