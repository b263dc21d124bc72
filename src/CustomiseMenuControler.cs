using UnityEngine;

public class CustomiseMenuControler : MonoBehaviour
{
	public void UseColour(Color colour, bool apply) { }
}
