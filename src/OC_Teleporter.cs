using UnityEngine;

public class OC_Teleporter : MonoBehaviour
{
	public Transform linkedObject;
	public int ownerID;
}
