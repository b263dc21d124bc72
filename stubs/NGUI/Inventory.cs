// Stand-in for the NGUI UI kit's inventory example: item databases, items with quality and level,
// equipment by slot, storage with a fixed number of slots, and item slots that show an item and
// swap it with the one held by the cursor when clicked. Written from the game's calls.
using System.Collections.Generic;
using UnityEngine;

public class InvBaseItem
{
	public enum Slot { None, Weapon, Boots }

	public int id;
	public string name, iconName;
	public Slot slot;
	public int minItemLevel = 1, maxItemLevel = 50;
}

public class InvGameItem
{
	public enum Quality { Broken, Cursed, Damaged, Worn, Sturdy, Polished, Improved, Crafted, Superior, Enchanted, Epic, Legendary }

	public readonly InvBaseItem baseItem;
	public Quality quality = Quality.Sturdy;
	public int itemLevel = 1;

	/// <summary>The id is the base item's; the item keeps the base item itself.</summary>
	public InvGameItem(int id, InvBaseItem baseItem) { this.baseItem = baseItem; }

	/// <summary>Quality and base name, e.g. "Epic Sword".</summary>
	public string name { get { return baseItem == null ? null : quality + " " + baseItem.name; } }
}

public class InvDatabase : MonoBehaviour
{
	public List<InvBaseItem> items = new List<InvBaseItem>();

	/// <summary>The databases in the scene.</summary>
	public static InvDatabase[] list { get { return FindObjectsOfType<InvDatabase>(); } }

	/// <summary>The base item with this id in any database, or null.</summary>
	public static InvBaseItem FindByID(int id)
	{
		foreach (InvDatabase db in list)
		{
			InvBaseItem item = db.items.Find(i => i.id == id);
			if (item != null) return item;
		}
		return null;
	}
}

/// <summary>What a character wears: one item a slot, and only an item made for that slot.</summary>
public class InvEquipment : MonoBehaviour
{
	InvGameItem[] items = new InvGameItem[8];

	/// <summary>Puts the item in its slot; gives back the item it replaced, or the item itself when it fits no slot.</summary>
	public InvGameItem Equip(InvGameItem item) { return item == null ? null : Replace(item.baseItem.slot, item); }

	/// <summary>Gives back the item that was in the slot; an item made for another slot is refused and given back.</summary>
	public InvGameItem Replace(InvBaseItem.Slot slot, InvGameItem item)
	{
		if (slot == InvBaseItem.Slot.None || item != null && item.baseItem.slot != slot) return item;
		InvGameItem old = items[(int)slot];
		items[(int)slot] = item;
		return old;
	}

	public InvGameItem GetItem(InvBaseItem.Slot slot) { return items[(int)slot]; }
}

/// <summary>Storage of maxItemCount slots.</summary>
public class UIItemStorage : MonoBehaviour
{
	public int maxItemCount = 8;
	List<InvGameItem> items = new List<InvGameItem>();

	public InvGameItem GetItem(int slot) { return slot >= 0 && slot < items.Count ? items[slot] : null; }

	/// <summary>Gives back the item that was in the slot, or the item itself when there is no such slot.</summary>
	public InvGameItem Replace(int slot, InvGameItem item)
	{
		if (slot < 0 || slot >= maxItemCount) return item;
		while (items.Count <= slot) items.Add(null);
		InvGameItem old = items[slot];
		items[slot] = item;
		return old;
	}
}

/// <summary>Shows the item it observes (icon and name); a click swaps it with the item the cursor holds.</summary>
public abstract class UIItemSlot : MonoBehaviour
{
	public UISprite icon;
	public UILabel label;

	/// <summary>The item held by the cursor, shared by every slot.</summary>
	static InvGameItem dragged;

	protected abstract InvGameItem observedItem { get; }

	protected abstract InvGameItem Replace(InvGameItem item);

	void Update()
	{
		InvGameItem item = observedItem;
		if (icon != null)
		{
			icon.spriteName = item?.baseItem.iconName;
			icon.enabled = item != null;
		}
		if (label != null) label.text = item != null ? item.name : "";
	}

	void OnClick() { dragged = Replace(dragged); }
}
