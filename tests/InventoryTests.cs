/*
 * Exercises the inventory scripts by building an inactive scene from the Device helpers, adding
 * components to its children, then activating it and driving it with Host.Frame or sent messages.
 * Each test begins with Device.Install, which clears the log, so log assertions only see that
 * test's output. The asserts cover equipping from a database, slot widgets that swap items with a
 * shared held item, models placed on attachment points, and the grid stepper.
 */
using UnityEngine;
using Xunit;

public class InventoryTests
{
	/// <summary>
	/// The database hangs under the scene so it activates with it, and it keeps the given order, so
	/// db.items[0] is the first item passed.
	/// </summary>
	static InvDatabase Database(GameObject scene, params InvBaseItem[] items)
	{
		InvDatabase db = Device.Child(scene, "db").AddComponent<InvDatabase>();
		db.items.AddRange(items);
		return db;
	}

	[Fact]
	public void EquipItemsEquipsTheGivenIdsOnceAtStart()
	{
		Device.Install();
		GameObject scene = Device.Scene(), player = Device.Child(scene, "player");
		InvDatabase db = Database(scene,
			new InvBaseItem { id = 1, name = "Sword", slot = InvBaseItem.Slot.Weapon, minItemLevel = 5, maxItemLevel = 7 },
			new InvBaseItem { id = 2, name = "Shield", slot = InvBaseItem.Slot.Shield });
		// No item in the database has id 99, so the test expects a log line naming it while ids 1
		// and 2 are still equipped.
		player.AddComponent<EquipItems>().itemIDs = new[] { 1, 99, 2 };
		scene.SetActive(true);
		// One frame runs the start of EquipItems. Afterwards the player has an InvEquipment
		// holding the database's own items, the sword's level lies within its min 5 and max 7, and
		// EquipItems is gone.
		Host.Frame();
		InvEquipment eq = player.GetComponent<InvEquipment>();
		InvGameItem sword = eq.GetItem(InvBaseItem.Slot.Weapon);
		Assert.Same(db.items[0], sword.baseItem);
		Assert.InRange(sword.itemLevel, 5, 7);
		Assert.InRange((int)sword.quality, 0, 11);
		Assert.Same(db.items[1], eq.GetItem(InvBaseItem.Slot.Shield).baseItem);
		Assert.Contains("Can't resolve the item ID of 99", Device.log);
		Assert.Null(player.GetComponent<EquipItems>());
	}

	[Fact]
	public void EquipRandomItemEquipsAnItemOfTheFirstDatabaseOnClick()
	{
		Device.Install();
		GameObject scene = Device.Scene(), player = Device.Child(scene, "player"), button = Device.Child(scene, "button");
		InvDatabase db = Database(scene);
		InvEquipment eq = player.AddComponent<InvEquipment>();
		button.AddComponent<EquipRandomItem>().equipment = eq;
		GameObject unset = Device.Child(scene, "unset");
		unset.AddComponent<EquipRandomItem>();
		scene.SetActive(true);
		// The database is still empty on this first click, so nothing may be equipped and no
		// exception may be logged, which Failed checks at the end.
		button.Send("OnClick");
		// Min and max level are both 3, so the helm can only be equipped at level 3.
		db.items.Add(new InvBaseItem { id = 1, name = "Helm", slot = InvBaseItem.Slot.Head, minItemLevel = 3, maxItemLevel = 3 });
		// This button has no equipment set, and its click must leave the head slot empty.
		unset.Send("OnClick");
		Assert.Null(eq.GetItem(InvBaseItem.Slot.Head));
		button.Send("OnClick");
		Assert.Same(db.items[0], eq.GetItem(InvBaseItem.Slot.Head).baseItem);
		Assert.Equal(3, eq.GetItem(InvBaseItem.Slot.Head).itemLevel);
		Assert.False(Device.Failed());
	}

	[Fact]
	public void SlotsShowTheirItemAndSwapItWithTheHeldOne()
	{
		Device.Install();
		GameObject scene = Device.Scene();
		UIItemStorage storage = Device.Child(scene, "bag").AddComponent<UIItemStorage>();
		InvEquipment eq = Device.Child(scene, "player").AddComponent<InvEquipment>();
		UIStorageSlot bagSlot = Device.Child(scene, "bagSlot").AddComponent<UIStorageSlot>();
		bagSlot.storage = storage;
		bagSlot.slot = 2;
		UIEquipmentSlot handSlot = Device.Child(scene, "handSlot").AddComponent<UIEquipmentSlot>();
		handSlot.equipment = eq;
		handSlot.slot = InvBaseItem.Slot.Weapon;
		UIStorageSlot unset = Device.Child(scene, "unset").AddComponent<UIStorageSlot>();
		// Each slot gets a label so its text can be read after each frame.
		foreach (UIItemSlot s in new UIItemSlot[] { bagSlot, handSlot, unset })
			s.label = s.gameObject.AddComponent<UILabel>();
		scene.SetActive(true);
		InvGameItem sword = new InvGameItem(1, new InvBaseItem { name = "Sword", slot = InvBaseItem.Slot.Weapon });

		// Both slot kinds go through the same round trip: a click with a held item stores it,
		// empties the hand and names it on the label, and a second click picks it back up and
		// blanks the label.
		foreach (UIItemSlot s in new UIItemSlot[] { bagSlot, handSlot })
		{
			UIItemSlot.heldItem = sword;
			s.gameObject.Send("OnClick");
			Host.Frame();
			Assert.Null(UIItemSlot.heldItem);
			Assert.Equal("Sturdy Sword", s.label.text);
			s.gameObject.Send("OnClick");
			Host.Frame();
			Assert.Same(sword, UIItemSlot.heldItem);
			Assert.Equal("", s.label.text);
		}
		// The unset slot has neither storage nor slot set, so a click leaves the sword in hand and
		// the label empty.
		unset.gameObject.Send("OnClick");
		Host.Frame();
		Assert.Same(sword, UIItemSlot.heldItem);
		Assert.Equal("", unset.label.text);
	}

	[Fact]
	public void EquippingShowsTheModelOnTheAttachmentPoint()
	{
		Device.Install();
		GameObject scene = Device.Scene(), player = Device.Child(scene, "player"), hand = Device.Child(player, "hand");
		InvEquipment eq = player.AddComponent<InvEquipment>();
		hand.transform.position = new Vector3(1, 2, 3);
		hand.AddComponent<InvAttachmentPoint>().slot = InvBaseItem.Slot.Weapon;
		Device.Child(player, "head").AddComponent<InvAttachmentPoint>().slot = InvBaseItem.Slot.Head;
		InvBaseItem sword = new InvBaseItem { name = "Sword", slot = InvBaseItem.Slot.Weapon, attachment = Device.Child(scene, "model") };
		scene.SetActive(true);

		eq.Equip(new InvGameItem(1, sword));
		Transform model = hand.transform.GetChild(0);
		Assert.Equal(hand.transform.position, model.position);
		// A second item with the same base item must leave exactly one model under the hand, the
		// same transform as before, and the head point stays empty.
		eq.Equip(new InvGameItem(2, sword));
		Assert.Equal(1, hand.transform.childCount);
		Assert.Same(model, hand.transform.GetChild(0));
		// Child 1 is the head object, the second child added to the player.
		Assert.Equal(0, player.transform.GetChild(1).childCount);
		// Clearing the slot removes the model, but the child count is only checked after a frame.
		eq.Replace(InvBaseItem.Slot.Weapon, null);
		Host.Frame();
		Assert.Equal(0, hand.transform.childCount);
	}

	[Fact]
	public void TestScriptStepsTheSelectionThroughTheGrid()
	{
		Device.Install();
		GameObject scene = Device.Scene(), panel = Device.Child(scene, "panel"), grid = Device.Child(panel, "grid");
		UIDraggablePanel drag = panel.AddComponent<UIDraggablePanel>();
		grid.AddComponent<UIGrid>();
		for (int i = 0; i < 3; ++i)
			Device.Child(grid, "item" + i);
		GameObject stepper = Device.Child(scene, "stepper");
		stepper.AddComponent<TestScript>().grid = grid.GetComponent<UIGrid>();
		scene.SetActive(true);
		Host.Frame();
		// Each pair is a message and the expected horizontal drag amount. With three items every
		// step moves half the range: Next goes 0.5, 1 and stays at 1 past the end, and Prev goes
		// 0.5, 0 and stays at 0.
		foreach ((string step, float x) in new[] { ("Next", 0.5f), ("Next", 1f), ("Next", 1f), ("Prev", 0.5f), ("Prev", 0f), ("Prev", 0f) })
		{
			stepper.Send(step);
			Assert.Equal(x, drag.dragAmount.x);
		}
	}
}
