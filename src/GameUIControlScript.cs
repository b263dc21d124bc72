using UnityEngine;

public class GameUIControlScript : MonoBehaviour
{
	public InGameUI gameUI;

	public void Activate(bool singlePlayer = true) { }
	public void ShowFireButton(bool show, bool deathmatch) { }
	public void Close() { }
	public void ClickedQuit() { }
}
