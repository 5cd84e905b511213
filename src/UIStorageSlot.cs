using UnityEngine;

/// <summary>
/// This script is a specialization of UIItemSlot that links it to a inventory storage slot.
/// </summary>

[AddComponentMenu("NGUI/Examples/UI Storage Slot")]
public class UIStorageSlot : UIItemSlot
{
	/// <summary>
	/// Without storage the slot shows nothing, and Replace returns the offered item unchanged.
	/// </summary>
	public UIItemStorage storage;	// Target storage
	/// <summary>
	/// Index into the storage; defaults to the first slot.
	/// </summary>
	public int slot = 0;			// Slot this item will be placed into

	/// <summary>
	/// Item in the specified slot is what we want to display.
	/// </summary>

	protected override InvGameItem observedItem { get { return (storage != null) ? storage.GetItem(slot) : null; } }

	/// <summary>
	/// Replace the item in the storage.
	/// </summary>

	protected override InvGameItem Replace (InvGameItem item) { return (storage != null) ? storage.Replace(slot, item) : item; }
}
