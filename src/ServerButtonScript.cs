using UnityEngine;

public class ServerButtonScript : MonoBehaviour
{
	public void ButtonSetUp(RoomInfo room, UIScrollView view) { }
	public void Host() { }
	public void Back() { }
	public void Disconected() { }
}
