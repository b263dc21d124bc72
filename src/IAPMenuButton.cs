using UnityEngine;

/// <summary>
/// One store item in the shop's list: its name, description and price, or "Owned" once bought.
/// </summary>
public class IAPMenuButton : MonoBehaviour
{
	[SerializeField]
	private UILabel Name;
	[SerializeField]
	private UILabel Description;
	[SerializeField]
	private UILabel Price;
	[SerializeField]
	private UIButton Button;

	private PurchasableItem Item;

	public void Set(PurchasableItem item)
	{
		Item = item;
		Refresh();
	}

	public void Own()
	{
		Price.text = "Owned";
		Button.SetState(UIButtonColor.State.Disabled, true);
	}

	/// <summary>
	/// Shows the item as the store has it now, for sale; the shop marks again what is owned.
	/// </summary>
	public void Refresh()
	{
		Name.text = Item.name;
		Description.text = Item.description;
		Price.text = Item.localizedPriceString;
		Button.SetState(UIButtonColor.State.Normal, true);
	}
}
