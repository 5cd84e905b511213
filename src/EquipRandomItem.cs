using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Simple example script that equips the player with a random item when clicked.
/// </summary>

[AddComponentMenu("NGUI/Examples/Equip Random Item")]
public class EquipRandomItem : MonoBehaviour
{
	/// <summary>
	/// Left empty, clicks do nothing.
	/// </summary>
	public InvEquipment equipment;

	/// <summary>
	/// Random.Range with ints excludes the upper bound, so index stays within 0 to Count-1 and
	/// quality within 0 to 11.
	/// </summary>
	void OnClick ()
	{
		// Ensure the player has this component
		if (equipment == null) return;

		// This example script expects that you have one database and that you only use one!
		List<InvBaseItem> items = InvDatabase.list[0].items;

		// Can't continue if there are no items
		if (items.Count == 0) return;

		// Highest available item quality
		int maxQuality = 12;

		// Pick a random item from the database
		int index = Random.Range(0, items.Count);
		// The list position, not a database ID, is what gets passed to InvGameItem below.
		InvBaseItem item = items[index];

		// Create a new item using the random item
		InvGameItem gi = new InvGameItem(index, item);

		// Assign a random quality to it
		gi.quality = (InvGameItem.Quality)Random.Range(0, maxQuality);

		// Assign a random item level. Level affects stats because it is considered the strength of the item.
		gi.itemLevel = NGUITools.RandomRange(item.minItemLevel, item.maxItemLevel);
		
		// Add the newly created item to the player's inventory
		equipment.Equip(gi);
	}
}
