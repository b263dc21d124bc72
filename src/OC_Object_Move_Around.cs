using UnityEngine;

public class OC_Object_Move_Around : MonoBehaviour
{
	public void SetMove() { }
}
