using UnityEngine;

/// <summary>
/// This script is a specialization of UIItemSlot that links it to the Equipment component.
/// </summary>

[AddComponentMenu("NGUI/Examples/UI Equipment Slot")]
public class UIEquipmentSlot : UIItemSlot
{
	/// <summary>
	/// Without equipment the slot shows nothing, and Replace hands the offered item straight back,
	/// so nothing is swapped.
	/// </summary>
	public InvEquipment equipment;	// Target equipment
	public InvBaseItem.Slot slot;	// Slot this item will be placed into

	/// <summary>
	/// Item in the specified slot is what we want to display.
	/// </summary>

	protected override InvGameItem observedItem { get { return (equipment != null) ? equipment.GetItem(slot) : null; } }

	/// <summary>
	/// Replace the item in the equipment.
	/// </summary>

	protected override InvGameItem Replace (InvGameItem item) { return (equipment != null) ? equipment.Replace(slot, item) : item; }
}
