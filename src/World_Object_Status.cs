using UnityEngine;

/// <summary>
/// A world object PlayerManager spawns: its type, and the viewID of the object it is linked to.
/// </summary>
public class World_Object_Status : MonoBehaviour
{
	public ObjectType type;
	public bool spawned;
	public int linkID;
}
