using UnityEngine;

/// <summary>
/// Simple helper script that will randomly equip the player with items specified in the inspector.
/// </summary>

[AddComponentMenu("NGUI/Examples/Equip Items")]
public class EquipItems : MonoBehaviour
{
	/// <summary>
	/// Item ID to use to lookup the item that should be equipped at the start.
	/// </summary>

	public int[] itemIDs;

	void Start ()
	{
		// With no IDs nothing is equipped, but the script still removes itself below.
		if (itemIDs != null && itemIDs.Length > 0)
		{
			// Equipment is required for this to work
			InvEquipment eq = GetComponent<InvEquipment>();

			// If the equipment component is missing, add it
			if (eq == null) eq = gameObject.AddComponent<InvEquipment>();

			// Highest available item quality
			int maxQuality = 12;

			// Each ID is looked up on its own. Unknown IDs are only logged, and the rest are still
			// equipped. Random.Range with ints excludes the upper bound, so quality runs from 0 to
			// 11.
			for (int i = 0, imax = itemIDs.Length; i < imax; ++i)
			{
				int id = itemIDs[i];

				// Find the initial item using the specified ID.
				InvBaseItem item = InvDatabase.FindByID(id);

				// Ensure that the item is valid
				if (item != null)
				{
					// Create a new item
					InvGameItem gi = new InvGameItem(id, item);

					// Pick a random quality
					gi.quality = (InvGameItem.Quality)Random.Range(0, maxQuality);

					// Pick a random level
					gi.itemLevel = NGUITools.RandomRange(item.minItemLevel, item.maxItemLevel);

					// Equip a copy of the item. The returned item is what the character was already carrying, if anything.
					eq.Equip(gi);
				}
				else Debug.LogWarning("Can't resolve the item ID of " + id);
			}
		}
		// The component removes itself after one run, so the items are equipped only once.
		Destroy(this);
	}
}
