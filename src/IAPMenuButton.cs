using UnityEngine;

public class IAPMenuButton : MonoBehaviour
{
	public void Set(PurchasableItem item) { }
	public void Own() { }
	public void Refresh() { }
}
