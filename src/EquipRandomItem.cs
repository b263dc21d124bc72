/*
 * On click, equips the target with a random entry from the first item database, with random
 * quality and level; nothing happens without a target or when that database is empty.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// This script will equip it with a random item.
/// </summary>

[AddComponentMenu("NGUI/Examples/Equip Random Item")]
public class EquipRandomItem : MonoBehaviour
{
	public InvEquipment equipment;

	void OnClick ()
	{
		if (equipment == null) return;

		InvDatabase database = InvDatabase.list[0];
		List<InvBaseItem> items = database.items;
		if (items.Count == 0) return;

		int maxQuality = 12;
		int ID = Random.Range(0, items.Count);
		InvBaseItem basics = items[ID];
		// The random list index is used as the item's ID.
		InvGameItem item = new InvGameItem(ID, basics);
		item.quality = (InvGameItem.Quality)Random.Range(0, maxQuality);
		item.itemLevel = NGUITools.RandomRange(basics.minItemLevel, basics.maxItemLevel);
		equipment.Equip(item);
	}
}
