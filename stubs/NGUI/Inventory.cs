// Stand-in for NGUI's inventory example: item databases, items, equipment, storage and the item
// slot base. Small working replacements written from their callers.
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class InvBaseItem
{
	public enum Slot { None, Weapon, Shield, Head }

	public int id;
	public string name;
	public Slot slot;
	public int minItemLevel = 1;
	public int maxItemLevel = 50;
	/// <summary>
	/// The model (a prefab) that shows the item on an attachment point.
	/// </summary>
	public GameObject attachment;
}

[System.Serializable]
public class InvGameItem
{
	public enum Quality { Broken, Poor, Worn, Plain, Sturdy, Fine, Polished, Superior, Rare, Enchanted, Epic, Legendary }

	public int id;
	public InvBaseItem baseItem;
	public Quality quality = Quality.Sturdy;
	public int itemLevel = 1;

	public InvGameItem (int id, InvBaseItem bi) { this.id = id; baseItem = bi; }
	public string name { get { return quality + " " + baseItem.name; } }
}

/// <summary>
/// Items by id; list holds the databases in the scene.
/// </summary>
public class InvDatabase : MonoBehaviour
{
	public static List<InvDatabase> list = new List<InvDatabase>();
	public List<InvBaseItem> items = new List<InvBaseItem>();

	void OnEnable () { list.Add(this); }
	void OnDisable () { list.Remove(this); }

	public static InvBaseItem FindByID (int id)
	{
		foreach (InvDatabase db in list)
			foreach (InvBaseItem item in db.items)
				if (item.id == id) return item;
		return null;
	}
}

/// <summary>
/// One item a slot; replacing one shows its model on each attachment point of that slot under this
/// object.
/// </summary>
public class InvEquipment : MonoBehaviour
{
	InvGameItem[] mItems = new InvGameItem[System.Enum.GetValues(typeof(InvBaseItem.Slot)).Length];

	public InvGameItem Equip (InvGameItem item) { return Replace(item.baseItem.slot, item); }

	public InvGameItem Replace (InvBaseItem.Slot slot, InvGameItem item)
	{
		if (slot == InvBaseItem.Slot.None) return item;
		InvGameItem prev = mItems[(int)slot];
		mItems[(int)slot] = item;
		Attach(transform, slot, (item != null) ? item.baseItem.attachment : null);
		return prev;
	}

	public InvGameItem GetItem (InvBaseItem.Slot slot) { return mItems[(int)slot]; }

	static void Attach (Transform t, InvBaseItem.Slot slot, GameObject model)
	{
		InvAttachmentPoint ap = t.GetComponent<InvAttachmentPoint>();
		if (ap != null && ap.slot == slot) ap.Attach(model);
		for (int i = 0; i < t.childCount; ++i) Attach(t.GetChild(i), slot, model);
	}
}

/// <summary>
/// A number of item slots.
/// </summary>
public class UIItemStorage : MonoBehaviour
{
	public int maxItemCount = 8;
	InvGameItem[] mItems;

	InvGameItem[] items { get { return mItems ?? (mItems = new InvGameItem[maxItemCount]); } }

	public InvGameItem GetItem (int slot) { return (slot >= 0 && slot < items.Length) ? items[slot] : null; }

	public InvGameItem Replace (int slot, InvGameItem item)
	{
		if (slot < 0 || slot >= items.Length) return item;
		InvGameItem prev = items[slot];
		items[slot] = item;
		return prev;
	}
}

/// <summary>
/// Shows the name of its observed item on a label; a click swaps the item the player holds with
/// the slot's.
/// </summary>
public abstract class UIItemSlot : MonoBehaviour
{
	public UILabel label;
	public static InvGameItem heldItem;

	abstract protected InvGameItem observedItem { get; }
	abstract protected InvGameItem Replace (InvGameItem item);

	void OnClick () { heldItem = Replace(heldItem); }

	void Update ()
	{
		InvGameItem item = observedItem;
		if (label != null) label.text = (item != null) ? item.name : "";
	}
}
