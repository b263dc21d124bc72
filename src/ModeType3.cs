using UnityEngine;

public class ModeType3 : MonoBehaviour
{
	public bool gameHasStarted;
}
