using UnityEngine;

public class World_Object_Status : MonoBehaviour
{
	public ObjectType type;
	public bool spawned;
	public int linkID;
}
